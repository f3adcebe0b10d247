/*
 * Keeps the settings for vehicle protocol forms in one XML document stored as a USER_REPORTS
 * global config record. LoadCfg reads that record and copies its elements into the public fields
 * and lists. SaveCfg does the reverse: MembersToXml builds a new document from the fields, and the
 * record is then added or modified. Element paths and names must match between LoadCfg and
 * MembersToXml, or a saved value will not come back on the next load.
 */
using System;
using System.Collections.Generic;
using Torlafen.Utils;
using Torlafen.Kernel;
using Torlafen.DBTools;
using System.Xml;
using Torlafen.DataTypes;

namespace Torlafen.FleetMgr
{
    /// <summary>
    /// Derives from XMLDocSupport with root name "ProtocolCfg", so the GetValue, GetString and
    /// SelectNodes calls in LoadCfg run against the document that LoadXML loaded into this
    /// instance.
    /// </summary>
    public class ProtocolCfg : XMLDocSupport
    {
        /// <summary>
        /// Stored in XML as its integer value under /OwnerSettings/Type, so the numbers must not be
        /// renumbered or saved configs will map to a different owner type.
        /// </summary>
        public enum OwnerTypes
        {
            FromSupervisor = 1,
            FromWorker = 2,
            FormVehicle = 3,
            Other = 4
        }

        public bool AutoNumber;

        public bool ShowCarSchema;

        /// <summary>
        /// This initial value only lasts until a successful LoadCfg, because a loaded document
        /// without a FormNumber element sets it to "".
        /// </summary>
        public string FormNumber = "F3.2/28";

        public string City = "";

        public OwnerTypes OwnerType = OwnerTypes.FromSupervisor;

        public int IdOwner = -1;

        /// <summary>
        /// Every flag here starts true, but LoadCfg uses its own defaults when an element is
        /// missing, often false. For example, GuaranteeCard is true on a new instance and becomes
        /// false after loading a document that lacks /CarParams/GuaranteeCard.
        /// </summary>
        public bool CarNr = true;
        public bool Mark = true;
        public bool Model = true;
        public bool Vin = true;
        public bool GuaranteeCard = true;
        public bool FuelCard = true;
        public bool Counter = true;
        public bool EngineNr = true;
        public bool Destiny = true;
        public bool Equipment = true;
        public bool NrEvidence = true;
        public bool EngineCapacity = true;
        public bool InsuranceNr = true;
        public bool FuelLevel = true;
        public bool Mpk = true;

        /// <summary>
        /// Each list is cleared and refilled by LoadCfg and written back in its current order by
        /// MembersToXml.
        /// </summary>
        public List<string> OtherListOut = new List<string>();

        public List<string> OtherListIn = new List<string>();

        public List<string> ReceiversList = new List<string>();

        public List<string> DamageList = new List<string>();

        public string PrintTemplate = "FMD_F3228";

        public string WorkerStatement = "";

        /// <summary>
        /// The same config object serves LoadCfg and SaveCfg, so whatever Read leaves in it is the
        /// record that SaveCfg later adds or modifies.
        /// </summary>
        public BaseGlobalConfig mBaseGlobalConfig = new BaseGlobalConfig();

        public ProtocolCfg()
            : base("ProtocolCfg")
        {
        }

        public void LoadCfg()
        {
            // If the read fails or returns empty text, the method returns before any field is
            // assigned, so every field keeps its current value.
            if (mBaseGlobalConfig.Read(GlobalConfigTypes.USER_REPORTS))
            {
                if (mBaseGlobalConfig.Config.Length <= 0)
                {
                    return;
                }
				LoadXML(mBaseGlobalConfig.Config);
            }
            else
            {
                return;
            }
            AutoNumber = GetValue("/AutoNumber", true);
            FormNumber = GetValue("/FormNumber", "");
            City = GetString("/City");
            // The integer is cast without a range check, so a stored number outside 1 to 4 is kept
            // as an OwnerTypes value that matches no named member.
            OwnerType = (OwnerTypes)GetValue("/OwnerSettings/Type", 1);
            IdOwner = GetValue("/OwnerSettings/OwnerId", 0);
            CarNr = GetValue("/CarParams/Nr", true);
            Mark = GetValue("/CarParams/Mark", true);
            Model = GetValue("/CarParams/Model", true);
            Vin = GetValue("/CarParams/Vin", true);
            GuaranteeCard = GetValue("/CarParams/GuaranteeCard", false);
            FuelCard = GetValue("/CarParams/FuelCard", false);
            Counter = GetValue("/CarParams/Counter", false);
            EngineNr = GetValue("/CarParams/EngineNr", false);
            Destiny = GetValue("/CarParams/Destiny", false);
            Equipment = GetValue("/CarParams/Equipment", true);
            EngineCapacity = GetValue("/CarParams/EngineCapacity", false);
            InsuranceNr = GetValue("/CarParams/InsuranceNr", false);
            // The element is named "NrEvidenc" both here and in MembersToXml, and the two must
            // change together to keep the round trip.
            NrEvidence = GetValue("/CarParams/NrEvidenc", false);
            FuelLevel = GetValue("/CarParams/FuelLevel", false);
            Mpk = GetValue("/CarParams/Mpk", false);
            // Only child nodes named TextLine are added. InnerText is taken as it is, so empty
            // lines and duplicates are kept.
            XmlNodeList nodes = SelectNodes("/OtherOut/TextLine");
            OtherListOut.Clear();
            foreach (XmlNode node in nodes)
            {
                if (node.Name.Equals("TextLine"))
                {
                    OtherListOut.Add(node.InnerText);
                }
            }
            XmlNodeList nodes3 = SelectNodes("/Damage/TextLine");
            DamageList.Clear();
            foreach (XmlNode node in nodes3)
            {
                if (node.Name.Equals("TextLine"))
                {
                    DamageList.Add(node.InnerText);
                }
            }
            XmlNodeList nodes2 = SelectNodes("/OtherIn/TextLine");
            OtherListIn.Clear();
            foreach (XmlNode node in nodes2)
            {
                if (node.Name.Equals("TextLine"))
                {
                    OtherListIn.Add(node.InnerText);
                }
            }
            // Receivers use Receiver child elements instead of TextLine, matching the names
            // MembersToXml writes.
            XmlNodeList nodes4 = SelectNodes("/Receivers/Receiver");
            ReceiversList.Clear();
            foreach (XmlNode node in nodes4)
            {
                if (node.Name.Equals("Receiver"))
                {
                    ReceiversList.Add(node.InnerText);
                }
            }
            PrintTemplate = GetString("/PrintTemplate");
            WorkerStatement = GetValue("/WorkerStatement", "");
            ShowCarSchema = GetValue("/ShowCarSchema", false);
        }

        /// <summary>
        /// Always rebuilds the whole XML from the current fields, then inserts a new record when
        /// IdGlobalConfig is null and updates the existing one otherwise.
        /// </summary>
        public void SaveCfg()
        {
            mBaseGlobalConfig.Config = MembersToXml();
            if (mBaseGlobalConfig.IdGlobalConfig.IsNull)
            {
                mBaseGlobalConfig.AddGlobalConfig();
            }
            else
            {
                mBaseGlobalConfig.ModGlobalConfig();
            }
        }

        /// <summary>
        /// Builds the document on a separate XMLDocSupport instance, so the document this object
        /// loaded is left untouched. Values are written with ToString: booleans as "True" or
        /// "False", and numbers in their decimal form.
        /// </summary>
        private string MembersToXml()
        {
            XMLDocSupport xMLDocSupport = new XMLDocSupport("ProtocolCfg");
            xMLDocSupport.InitDocument();
            xMLDocSupport.CreateNode(xMLDocSupport.XMLDocument.DocumentElement, XmlNodeType.Element, "AutoNumber", AutoNumber.ToString());
            xMLDocSupport.CreateNode(xMLDocSupport.XMLDocument.DocumentElement, XmlNodeType.Element, "FormNumber", FormNumber);
            xMLDocSupport.CreateNode(xMLDocSupport.XMLDocument.DocumentElement, XmlNodeType.Element, "City", City);
            xMLDocSupport.CreateNode(xMLDocSupport.XMLDocument.DocumentElement, XmlNodeType.Element, "PrintTemplate", PrintTemplate);
            XmlNode xmlNode = xMLDocSupport.CreateNode("/OwnerSettings");
            // OwnerType is written as its number, not its name, which matches the integer read of
            // /OwnerSettings/Type in LoadCfg.
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "Type", ((int)OwnerType).ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "OwnerId", IdOwner.ToString());
            xmlNode = xMLDocSupport.CreateNode("/CarParams");
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "Nr", CarNr.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "Mark", Mark.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "Model", Model.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "Vin", Vin.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "GuaranteeCard", GuaranteeCard.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "FuelCard", FuelCard.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "Counter", Counter.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "EngineNr", EngineNr.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "Destiny", Destiny.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "Equipment", Equipment.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "EngineCapacity", EngineCapacity.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "InsuranceNr", InsuranceNr.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "NrEvidenc", NrEvidence.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "FuelLevel", FuelLevel.ToString());
            xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "Mpk", Mpk.ToString());
            // Each list gets its container element even when empty, so a load after saving an
            // empty list finds no children and clears that list.
            xmlNode = xMLDocSupport.CreateNode("/OtherOut");
            foreach (string item in OtherListOut)
            {
                xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "TextLine", item);
            }
            xmlNode = xMLDocSupport.CreateNode("/OtherIn");
            foreach (string item2 in OtherListIn)
            {
                xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "TextLine", item2);
            }
            xmlNode = xMLDocSupport.CreateNode("/Damage");
            foreach (string item3 in DamageList)
            {
                xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "TextLine", item3);
            }
            xmlNode = xMLDocSupport.CreateNode("/Receivers");
            foreach (string item4 in ReceiversList)
            {
                xMLDocSupport.CreateNode(xmlNode, XmlNodeType.Element, "Receiver", item4);
            }
            xMLDocSupport.CreateNode(xMLDocSupport.XMLDocument.DocumentElement, XmlNodeType.Element, "WorkerStatement", WorkerStatement);
            xMLDocSupport.CreateNode(xMLDocSupport.XMLDocument.DocumentElement, XmlNodeType.Element, "ShowCarSchema", ShowCarSchema.ToString());
            // The XML text of the root is what SaveCfg assigns to the config record.
            return xMLDocSupport.DocumentRootXML;
        }
    }
}
