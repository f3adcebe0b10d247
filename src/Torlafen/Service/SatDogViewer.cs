/*
 * Fills a report ListView with SatDog frames, one row per frame. The constructor adds this
 * viewer's column set to the list handed to FrameViewer. CreateFrame supplies an empty
 * SatDogFrame, and AddFrame routes each frame by its type. Header and Init frames get only the
 * three frame columns, while other frames also get their record's fields in column order. Each
 * row's Tag keeps the frame it was built from.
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
    class SatDogViewer : FrameViewer
    {
        public SatDogViewer(ListView lv)
            : base(lv)
        {
            // Columns are added once, at construction, and the sub-item order written by AddRecord
            // must follow this column order exactly.
            CreateColumns();
        }

        private void CreateColumns()
        {
            // n is the column index passed to NewColumnHeader and rises after each call, so
            // CreateTime is 0 and Temperature is 18, giving 19 columns in all.
            int n = 0;
            mLvReport.Columns.Add(NewColumnHeader(n++, "CreateTime", 120, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Status", 75, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Type", 75, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(n++, "RecordTime", 120, HorizontalAlignment.Center));
            mLvReport.Columns.Add(NewColumnHeader(n++, "GPSTime", 120, HorizontalAlignment.Center));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Latitude", 80, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Longitude", 80, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Direction", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "DistanceGPS", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "SpeedGPS", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Inputs", 70, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Outputs", 70, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Voltage", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Satelites", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "RFID", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "VehSpeed", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Fuel", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "EngSpeed", 65, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(n++, "Temperature", 70, HorizontalAlignment.Left));
        }

        protected override IFrame CreateFrame()
        {
            return new SatDogFrame();
        }
        protected override void AddFrame(IFrame frame)
        {
            // The frame must be a SatDogFrame, because any other type gives null here and the
            // FrType read then throws.
            SatDogFrame v = frame as SatDogFrame;
            if (v.FrType == SatDogFrame.FrameType.Header || v.FrType == SatDogFrame.FrameType.Init)
                AddHeader(v);
            else
                AddRecord(v);
        }

        private void AddRecord(SatDogFrame frm)
        {
            ListViewItem item = mLvReport.Items.Add(frm.CreationTime.ToString());
            // Turning off the shared item style lets single sub-items keep their own Font, which
            // the Courier New Inputs and Outputs cells need.
            item.UseItemStyleForSubItems = false;
            item.SubItems.Add(frm.Status.ToString());
            item.SubItems.Add(frm.FrType.ToString());
            item.Tag = frm;
            SatDogRecord rec = frm.Record;
            // A record-type frame with no record stops after the three frame columns, so its row
            // looks like a header row.
            if (rec == null) return;
            // RTCDate fills RecordTime and GPSDate fills GPSTime, and both are shown in local
            // time.
            item.SubItems.Add(rec.RTCDate.ToLocalTime().ToString());
            item.SubItems.Add(rec.GPSDate.ToLocalTime().ToString());
            // F6 keeps six decimals, e.g. 52.2297 becomes "52.229700"; F0 below rounds direction
            // to a whole number, e.g. 123.6 becomes "124".
            item.SubItems.Add(rec.Latitude.ToString("F6"));
            item.SubItems.Add(rec.Longitude.ToString("F6"));
            item.SubItems.Add(rec.Direction.ToString("F0"));
            // Each absent nullable field writes a single space instead, so every later value still
            // lands under its own column.
            if (rec.DistanceGPS.HasValue)
                item.SubItems.Add(rec.DistanceGPS.Value.ToString());
            else
                item.SubItems.Add(" ");

            item.SubItems.Add(rec.SpeedGPS.ToString("F1"));
            // Inputs and Outputs are shown as As8Bits text in monospaced Courier New 9 so that the
            // characters line up from row to row.
            if (rec.In.HasValue)
                item.SubItems.Add(As8Bits(rec.In.Value)).Font =
                    new System.Drawing.Font("Courier New", 9F);
            else
                item.SubItems.Add(" ");
            if (rec.Out.HasValue)
                item.SubItems.Add(As8Bits(rec.Out.Value)).Font =
                    new System.Drawing.Font("Courier New", 9F); 
            else
                item.SubItems.Add(" ");
            
            // Voltage keeps two decimals, e.g. 12.3 becomes "12.30".
            item.SubItems.Add(rec.Voltage.ToString("F2"));
            item.SubItems.Add(rec.SatelitesCount.ToString());
            // RFID is written in uppercase hex without padding, e.g. 255 becomes "FF".
            if (rec.RFID.HasValue)
                item.SubItems.Add(rec.RFID.Value.ToString("X"));
            else
                item.SubItems.Add(" ");

            if (rec.SpeedVeh.HasValue)
                item.SubItems.Add(rec.SpeedVeh.Value.ToString());
            else
                item.SubItems.Add(" ");

            if (rec.Fuel.HasValue)
                item.SubItems.Add(rec.Fuel.Value.ToString());
            else
                item.SubItems.Add(" ");

            // Rotation fills the EngSpeed column.
            if (rec.Rotation.HasValue)
                item.SubItems.Add(rec.Rotation.Value.ToString());
            else
                item.SubItems.Add(" ");
            // Temperatures is a reference checked for null and formatted by AsString into the last
            // column.
            if (rec.Temperatures != null)
                item.SubItems.Add(AsString(rec.Temperatures));
            else
                item.SubItems.Add(" ");
        }

        /// <summary>
        /// Header and Init rows carry only creation time, status and frame type, and keep the
        /// default item style.
        /// </summary>
        private void AddHeader(SatDogFrame frm)
        {
            ListViewItem item = mLvReport.Items.Add(frm.CreationTime.ToString());
            item.SubItems.Add(frm.Status.ToString());
            item.SubItems.Add(frm.FrType.ToString());
            item.Tag = frm;
        }

      
    }
}
