/*
 * Fills a report ListView with VT300 frames, one row per frame. The constructor adds fourteen
 * columns to the list given to FrameViewer, CreateFrame supplies an empty VT300Frame, and AddFrame
 * sends Header frames to AddHeader and every other command to AddRecord. AddRecord writes the
 * frame columns and record time. It then picks a ShowData overload by the numeric command code,
 * casting the frame's Data to the type that code carries. The overloads that find a location hand
 * it to ShowLocation, which fills the remaining columns in order.
 */
using System;
using System.Windows.Forms;
using Torlafen.CommonComp;
using DevComponents.DotNetBar.Controls;
using Torlafen.SharedObj;
using Torlafen.SharedObj.SatDog;
using Torlafen.Kernel;
using Torlafen.Service.Properties;
using System.Xml.XPath;
using DevComponents.DotNetBar;
using System.Xml.Schema;
using Torlafen.SharedObj.VT300;
using System.Security.Cryptography;
using DevComponents.DotNetBar.Layout;


namespace Torlafen.Service
{
    class VTXXViewer : FrameViewer
    {
        public VTXXViewer(ListView lv)
            : base(lv)
        {
            // Columns are added once, at construction, and ShowLocation must add its sub-items in
            // the same order as these headers.
            CreateColumns();
        }


        private void CreateColumns()
        {
            // n is the column index and rises after each header, so CreateTime is 0 and
            // StatusValid is 13; ShowLocation fills indices 4 to 13.
            int n = 0;
            mLvReport.Columns.Add(NewColumnHeader(n++, "CreateTime", 120, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Status", 75, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Type", 75, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(n++, "RecordTime", 120, HorizontalAlignment.Center));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Latitude", 80, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Longitude", 80, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Direction", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Spee", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Inputs", 70, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Outputs", 70, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Analog1", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Analog2", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "DevStatus", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "StatusValid", 60, HorizontalAlignment.Left));
            
        }

        protected override IFrame CreateFrame()
        {
            return new VT300Frame();
        }
        protected override void AddFrame(IFrame frame)
        {
            // The frame must be a VT300Frame, because another type gives null here and the
            // FrameCommand read then throws.
            VT300Frame v = frame as VT300Frame;
            if ((VT300Frame.FrameCmd)v.FrameCommand == VT300Frame.FrameCmd.Header)
                AddHeader(v);
            else
                AddRecord(v);
        }

        private void AddRecord(VT300Frame frm)
        {
            ListViewItem item = mLvReport.Items.Add(frm.CreationTime.ToString());
            // Per-sub-item style is needed so the Inputs and Outputs cells can use their own
            // monospaced font.
            item.UseItemStyleForSubItems = false;
            item.SubItems.Add(frm.Status.ToString());
            item.SubItems.Add(frm.FrameCommand.ToString());
            
            item.Tag = frm;
            // RecordTime is written for every non-header frame, even when no location follows.
            item.SubItems.Add(frm.RecordTime.ToLocalTime().ToString());
            VT300Frame.FrameCmd cmd = (VT300Frame.FrameCmd)frm.FrameCommand;
            // The switch runs on the integer command code; any code not listed adds nothing more,
            // leaving only the first four columns filled.
            switch ( (int) cmd )
            {
                case 0x4101:
                case 0x9016:
                    // Data is cast directly to the type expected for the code, so a Data object of
                    // another type throws InvalidCastException.
                    ShowData(item, (VT300Logger)frm.Data);
                    break;
                case 0x4103:
                case 0x4105:
                case 0x4106:
                case 0x4107:
                case 0x4108:
                case 0x4110:
                case 0x4113:
                case 0x4114:
                case 0x4115:
                case 0x4116:
                case 0x4126:
                case 0x4130:
                case 0x4131:
                case 0x4132:
                case 0x4207:
                case 0x5100:
                case 0x5114:
                    // Flag data has no location columns, and its overload adds nothing.
                    ShowData(item, (VT300Flag)frm.Data);
                    break;
                case 0x9955:
                    ShowData(item, (VT300Report)frm.Data);
                    break;
                case 0x9999:
                    ShowData(item, (VT300Alert)frm.Data);
                    break;
            }

        }

        /// <summary>
        /// A null Location leaves the row at four columns; the same holds in the Report and Logger
        /// overloads.
        /// </summary>
        private void ShowData(ListViewItem item, VT300Alert data)
        {
            if(data.Location != null)
                ShowLocation(item, data.Location);
        }

        private void ShowData(ListViewItem item, VT300Report data)
        {
            if (data.Location != null)
                ShowLocation(item, data.Location);
        }

        private void ShowData(ListViewItem item, VT300Logger data)
        {
            if (data.Location != null)
                ShowLocation(item, data.Location);
        }

        /// <summary>
        /// Left empty, so rows for the listed flag commands end after RecordTime.
        /// </summary>
        private void ShowData(ListViewItem item, VT300Flag data)
        {
        }

        /// <summary>
        /// Always adds exactly ten sub-items, from Latitude to StatusValid, writing a single space
        /// for each absent nullable value to keep the alignment.
        /// </summary>
        private void ShowLocation(ListViewItem item, VT300Location loc)
        {
            // Latitude and Longitude keep six decimals, direction rounds to a whole number, and
            // speed keeps one decimal, e.g. 45.26 becomes "45.3".
            item.SubItems.Add(loc.Latitude.ToString("F6"));
            item.SubItems.Add(loc.Longitude.ToString("F6"));
            item.SubItems.Add(loc.Direction.ToString("F0"));
            item.SubItems.Add(loc.Speed.ToString("F1"));
            // Input and Output are shown as As8Bits text in Courier New 9 so the characters line
            // up between rows.
            if (loc.Input.HasValue)
                item.SubItems.Add(As8Bits(loc.Input.Value)).Font =
                    new System.Drawing.Font("Courier New", 9F);
            else
                item.SubItems.Add(" ");
            if (loc.Output.HasValue)
                item.SubItems.Add(As8Bits(loc.Output.Value)).Font =
                    new System.Drawing.Font("Courier New", 9F);
            else
                item.SubItems.Add(" ");
            
            if (loc.Analog1.HasValue)
                item.SubItems.Add(loc.Analog1.Value.ToString());
            else
                item.SubItems.Add(" ");

            if (loc.Analog2.HasValue)
                item.SubItems.Add(loc.Analog2.Value.ToString());
            else
                item.SubItems.Add(" ");

            // Status goes in the DevStatus column as uppercase hex, e.g. 26 becomes "1A".
            if (loc.Status.HasValue)
                item.SubItems.Add(loc.Status.Value.ToString("X"));
            else
                item.SubItems.Add(" ");

            // StatusValid is not nullable here, so this last column is always filled.
            item.SubItems.Add(loc.StatusValid.ToString());
        }

        /// <summary>
        /// Header rows carry only creation time, status and command code, and keep the default item
        /// style.
        /// </summary>
        private void AddHeader(VT300Frame frm)
        {
            ListViewItem item = mLvReport.Items.Add(frm.CreationTime.ToString());
            item.SubItems.Add(frm.Status.ToString());
            item.SubItems.Add(frm.FrameCommand.ToString());
            item.Tag = frm;
        }

    }
}
