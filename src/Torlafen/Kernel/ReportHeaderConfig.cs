/*
 * Builds a report header from up to three format lines. A {n} placeholder in a line is replaced by
 * a field of the organizational unit. Numbers outside 1–15 are looked up in the unit's RegInfo XML
 * through the embedded RegInfo control schema. Text between angle brackets is stripped before
 * substitution. MarkupLine wraps the non-empty lines in one aligned paragraph with fonts.
 * FormatedLine1–3 give each line with its placeholders substituted and without the font wrapper.
 * Logo is only stored.
 */
using System;
using System.Drawing;
using System.Text;
using System.Xml;

namespace Torlafen.Kernel
{
    public class ReportHeaderConfig
    {
        private BaseJO mOrgUnit;
        private Image mLogo;
        private string mFormatLine1 = "";
        private string mFormatLine2 = "";
        private string mFormatLine3 = "";
        /// <summary>
        /// 3 maps to "justify" in GetAlign.
        /// </summary>
        private int mHdrAlign = 3;


        public ReportHeaderConfig() : base() { }

        public ReportHeaderConfig(string hrdLine1, string hdrLine2, string hdrLine3, int hdrAlign, BaseJO orgUnit)
        {
            this.mFormatLine1 = hrdLine1;
            this.mFormatLine2 = hdrLine2;
            this.mFormatLine3 = hdrLine3;
            this.mHdrAlign = hdrAlign;
            this.mOrgUnit = orgUnit;
        }

        private string CreateMarkupLine()
        {
            if (mOrgUnit == null) return "";

            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("<p align=\"{0}\">", GetAlign());

            if (mFormatLine1 != "")
            {
                sb.Append("<font face=\"Arial\" size=\"12\"><b>");
                sb.Append(FormatLine(mFormatLine1));
                sb.Append("</b></font>");

                if (mFormatLine2 != "" || mFormatLine3 != "")
                {
                    sb.Append("<br/>");
                }
            }
            if (mFormatLine2 != "")
            {
                sb.Append("<font face=\"Arial\" size=\"10\"><b>");
                sb.Append(FormatLine(mFormatLine2));
                sb.Append("</b></font>");

                if (mFormatLine3 != "")
                {
                    sb.Append("<br/>");
                }
            }
            if (mFormatLine3 != "")
            {
                sb.Append("<font face=\"Arial\" size=\"10\">");
                sb.Append(FormatLine(mFormatLine3));
                sb.Append("</font>");
            }
            sb.Append("</p>");

            return sb.ToString();
        }

        /// <summary>
        /// Values 0–3 map to left, center, right and justify. Any other value falls back to center.
        /// </summary>
        private string GetAlign()
        {
            switch (mHdrAlign)
            {
                case 0:
                    return "left";
                case 1:
                    return "center";
                case 2:
                    return "right";
                case 3:
                    return "justify";
                default:
                    return "center";
            }
        }

        /// <summary>
        /// Each pass first removes the next &lt;...&gt; span found at or after idx and starts over.
        /// It then copies the literal text before the next {n} and appends that number's
        /// organizational unit value. The loop stops when no complete brace pair remains, and the
        /// rest of the line is appended. For example, "Tel. {12}&lt;b&gt;" first loses "&lt;b&gt;"
        /// and then becomes "Tel. " plus the Phone field. A '&lt;' with no later '&gt;' stays in
        /// the text.
        /// </summary>
        private string FormatLine(string lineFrmt)
        {
            StringBuilder sb = new StringBuilder();

            int idx = 0;
            while (true)
            {
                //Najpierw usunięcie znaczników ?
                int xmlS = lineFrmt.IndexOf('<', idx);
                int xmlE = -1;
                if (xmlS != -1)
                {
                    xmlE = lineFrmt.IndexOf('>', xmlS);
                    if (xmlE != -1)
                    {
                        lineFrmt = lineFrmt.Remove(xmlS, xmlE - xmlS + 1);
                        continue;
                    }
                }

                int tagS = lineFrmt.IndexOf('{', idx);
                if (tagS == -1)
                {
                    break;
                }

                int tagE = lineFrmt.IndexOf('}', tagS);
                if (tagE == -1)
                {
                    break;
                }

                if (tagS > idx)
                {
                    sb.Append(lineFrmt.Substring(idx, tagS - idx));
                }

                // Brace contents must be an integer, or Int32.Parse throws. Any placeholder also
                // needs OrgUnit to be set.
                int tagVal = Int32.Parse(lineFrmt.Substring(tagS + 1, tagE - tagS - 1));
                sb.Append(GetOrgUnitData(tagVal));

                idx = tagE + 1;
            }

            if (idx < lineFrmt.Length) 
            {
                sb.Append(lineFrmt.Substring(idx));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Numbers 1–15 read a fixed field of the unit. Every other number is resolved through
        /// GetFromTemplate.
        /// </summary>
        private string GetOrgUnitData(int num)
        {
            switch (num)
            {
                case 1:
                    return mOrgUnit.NameL1;
                case 2:
                    return mOrgUnit.NameL2;
                case 3:
                    return mOrgUnit.CountryCode;
                case 4:
                    return mOrgUnit.Country;
                case 5:
                    return mOrgUnit.State;
                case 6:
                    return mOrgUnit.City;
                case 7:
                    return mOrgUnit.PostCode;
                case 8:
                    return mOrgUnit.Post;
                case 9:
                    return mOrgUnit.Street;
                case 10:
                    return mOrgUnit.Nip;
                case 11:
                    return mOrgUnit.Regon;
                case 12:
                    return mOrgUnit.Phone;
                case 13:
                    return mOrgUnit.Fax;
                case 14:
                    return mOrgUnit.Email;
                case 15:
                    return mOrgUnit.Url;
                default:
                    return GetFromTemplate(num);
            }
        }

        /// <summary>
        /// Returns an empty string whenever a step finds nothing. The unit's RegInfo XML must have
        /// a RegInfo root element with an id attribute. That id selects a schemaType in the
        /// embedded XMLCtrls resource, and within it the Schema named "Info". The control whose
        /// Number equals num supplies a Name. The RegInfo child with the same Name attribute
        /// supplies the returned text. The resource is parsed again on every call.
        /// </summary>
        private string GetFromTemplate(int num)
        {
            if (mOrgUnit.RegInfo == "" || mOrgUnit.RegInfo == null) return "";
            XmlDocument xmlOrgUnit = new XmlDocument();
            xmlOrgUnit.LoadXml(mOrgUnit.RegInfo);
            XmlNode node = xmlOrgUnit["RegInfo"];

            if (node == null) return "";

            //Ładujemy Controlki
            XmlDocument xmlControls = new XmlDocument();
            xmlControls.LoadXml(Torlafen.Kernel.Properties.Resources.RegInfo);

            XmlNode nControls = xmlControls["XMLCtrls"];

            if (node.Attributes["id"] != null && nControls != null)
            {
                string id = node.Attributes["id"].Value;
                XmlNode nSchemaInfo = FindNodeinSchema(nControls, "Info", id);

                if (nSchemaInfo == null) return "";

                foreach (XmlNode nCtrl in nSchemaInfo.ChildNodes)
                {
                    if (nCtrl.Attributes["Number"] != null && Int32.Parse(nCtrl.Attributes["Number"].Value) == num)
                    {
                        foreach (XmlNode nodeItem in node.ChildNodes)
                        {
                            if (nodeItem.Attributes["Name"].Value == nCtrl.Attributes["Name"].Value)
                            {
                                return nodeItem.InnerText;
                            }
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Searches only the direct schemaType children of root whose id equals type, then their
        /// Schema children whose name equals name. Returns the first match, or null when there is
        /// none.
        /// </summary>
        public XmlNode FindNodeinSchema(XmlNode root, string name, string type)
        {
            foreach (XmlNode x in root.ChildNodes)
            {
                if (x.Name == "schemaType" && x.Attributes["id"] != null)
                {
                    if (x.Attributes["id"].Value == type)
                    {
                        foreach (XmlNode y in x)
                        {
                            if (y.Name == "Schema" && y.Attributes["name"] != null)
                            {
                                if (y.Attributes["name"].Value == name)
                                {
                                    return y;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }


        public BaseJO OrgUnit
        {
            get { return mOrgUnit; }
            set { mOrgUnit = value; }
        }

        public string FormatLine1
        {
            get { return mFormatLine1; }
            set { mFormatLine1 = value; }
        }

        public string FormatLine2
        {
            get { return mFormatLine2; }
            set { mFormatLine2 = value; }
        }

        public string FormatLine3
        {
            get { return mFormatLine3; }
            set { mFormatLine3 = value; }
        }

        /// <summary>
        /// Recomputed on each read, with no paragraph or font markup.
        /// </summary>
        public string FormatedLine1
        {
            get { return FormatLine(mFormatLine1); }
        }

        public string FormatedLine2
        {
            get { return FormatLine(mFormatLine2); }
        }

        public string FormatedLine3
        {
            get { return FormatLine(mFormatLine3); }
        }

        public int ParagraphAlign
        {
            get { return mHdrAlign; }
            set { mHdrAlign = value; }
        }

        public string MarkupLine
        {
            get { return CreateMarkupLine(); }
        }

        public System.Drawing.Image Logo
        {
            get { return mLogo; }
            set { mLogo = value; }
        }
    }

}
