/*
 * Shows Teltonica frames in a ListView whose columns cover position, I/O, voltage, RFID, analogs,
 * temperature, accelerometer, GSM data and twenty numbered CAN values. AddFrame sends IMEI and
 * unknown frames to a short header row and every other frame to AddRecords. AddRecords writes one
 * blank-padded row for an Ack frame and otherwise one row per record. Each row keeps its frame in
 * Tag, shows times in local time and fills sub-items in header order, so CreateColumns and
 * AddRecords must change together.
 */
using System;
using Torlafen.SharedObj;
using System.Windows.Forms;
using Torlafen.SharedObj.Teltonica;

namespace Torlafen.Service
{
    /// <summary>
    /// Viewer klatek ze sterownika Teltonica.
    /// </summary>
    class TeltonicaViewer: FrameViewer
    {
        public TeltonicaViewer(ListView lv)
            : base(lv)
        {
            // Columns are created once, before any frame arrives.
            CreateColumns();
        }

        private void CreateColumns()
        {
            // i numbers the headers from 0. The eighteen fixed columns take indexes 0 to 17, and
            // the CAN columns fill 18 to 37.
            int i=0;
            mLvReport.Columns.Add(NewColumnHeader(i++, "CreateTime", 120,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Status", 75,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Type", 70,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "RecordTime", 120,HorizontalAlignment.Center));

            mLvReport.Columns.Add(NewColumnHeader(i++, "Latitude", 75,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Longitude", 75,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Direction", 50,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Speed", 50,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Inputs", 50,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Outputs", 55,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Voltage", 50,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Satelites", 50,HorizontalAlignment.Right));

            mLvReport.Columns.Add(NewColumnHeader(i++, "RFID", 70,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Analogs", 160, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Temperature", 60, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Accelerometer", 90, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "GSMLevel", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "OpCode", 60, HorizontalAlignment.Left));

            // Adds twenty CAN headers named CAN1 to CAN20 plus a suffix from GetCanName, for
            // example CAN1-Praca, or plain CAN8 where the suffix is empty. AddRecords writes at
            // most twenty CAN values to match.
            for (int inpN = 0; inpN < 20; inpN++)
                mLvReport.Columns.Add(NewColumnHeader(i++, string.Format("CAN{0}{1}", inpN+1, GetCanName(inpN+1)), 65, HorizontalAlignment.Right));
        }

        /// <summary>
        /// Maps a 1-based CAN number to a header suffix; numbers without a name, and numbers
        /// outside 1 to 20, give an empty string.
        /// </summary>
        private string GetCanName(int inputNo)
        {
            switch(inputNo)
            {
                case 1: return "-Praca";
                case 2: return "-Dystans";
                case 3: return "-Zużycie";
                case 4: return "-Paliwo";
                case 5: return "-Zasięg";
                case 6: return "-Prędkość";
                case 7: return "-Obroty";
                case 8: return "";
                case 9: return "-Temp. silnika";
                case 10: return "";
                case 11: return "";
                case 12: return "";
                case 13: return "";
                case 14: return "-Nacisk";
                case 15: return "-Tacho";
                case 16: return "-Kontrolki";
                case 17: return "-Światła";
                case 18: return "-Drzwi";
                case 19: return "";
                case 20: return "";
                default: return "";
            }
        }

        #region overrides
        /// <summary>
        /// Factory for TelFrame, the type AddFrame casts to.
        /// </summary>
        protected override IFrame CreateFrame()
        {
            return new TelFrame();
        }

        /// <summary>
        /// Only IMEI and unknown frames take the short row; every other type, Ack included, goes to
        /// AddRecords.
        /// </summary>
        protected override void AddFrame(IFrame frame)
        {
            TelFrame itkf = frame as TelFrame;
            if(itkf.FrType == TelFrame.FrameType.Imei
                || itkf.FrType == TelFrame.FrameType.unknown)
            {
                AddHeader(itkf);
            }
            else
            {
                AddRecords(itkf);
            }
        }

        private void AddRecords(TelFrame frm)
        {
            // An Ack frame has no records to show, so it gets one row with time, status and type.
            // The loop then pads each remaining column, from index 3 up to Columns.Count minus
            // one, with an empty string so that the row spans the full header set.
            if(frm.FrType == TelFrame.FrameType.Ack)
            {
                ListViewItem li = mLvReport.Items.Add(frm.CreationTime.ToLocalTime().ToString());
                li.UseItemStyleForSubItems = false;
                li.SubItems.Add(frm.Status.ToString());
                li.SubItems.Add(frm.FrType.ToString());
                for (int z = 3; z < mLvReport.Columns.Count; z++)
                    li.SubItems.Add("");

                li.Tag = frm;
                // Switched back on so that the row's own style covers all of its sub-items.
                li.UseItemStyleForSubItems = true;

                return;
            }

            // Writes one row per record, each repeating the frame's local creation time, status
            // and type.
            foreach(TelRecord rec in frm.Records)
            {
                ListViewItem li = mLvReport.Items.Add(frm.CreationTime.ToLocalTime().ToString());
                li.UseItemStyleForSubItems = false;
                li.SubItems.Add(frm.Status.ToString());
                li.SubItems.Add(frm.FrType.ToString());

                // The record time is shown in local time.
                li.SubItems.Add(rec.RTCDate.ToLocalTime().ToString());

                if (rec.Latitude.HasValue)
                    li.SubItems.Add(rec.Latitude.Value.ToString("F6"));
                else
                    li.SubItems.Add(" ");

                if (rec.Longitude.HasValue)
                    li.SubItems.Add(rec.Longitude.Value.ToString("F6"));
                else
                    li.SubItems.Add(" ");

                // F0 rounds the direction to a whole number, so 179.6 shows as 180.
                if (rec.Direction.HasValue)
                    li.SubItems.Add(rec.Direction.Value.ToString("F0"));
                else
                    li.SubItems.Add(" ");

                if (rec.SpeedGPS.HasValue)
                    li.SubItems.Add(rec.SpeedGPS.Value.ToString());
                else
                    li.SubItems.Add(" ");

                // Inputs and outputs go through the inherited AsBits.
                li.SubItems.Add(AsBits(rec.In));
                li.SubItems.Add(AsBits(rec.Out));

                if (rec.Voltage.HasValue)
                    li.SubItems.Add(rec.Voltage.Value.ToString("F1"));
                else
                    li.SubItems.Add(" ");

                if (rec.SatelitesCount.HasValue)
                    li.SubItems.Add(rec.SatelitesCount.Value.ToString());
                else
                    li.SubItems.Add(" ");

                if (rec.RFID.HasValue)
                    li.SubItems.Add(rec.RFID.Value.ToString("X"));
                else
                    li.SubItems.Add(" ");

                ListViewItem.ListViewSubItem it;
                it = li.SubItems.Add(AsString(rec.Analog));
                it.Font = new System.Drawing.Font("Courier New", 9);

                li.SubItems.Add(AsString(rec.Temperature));

                // The accelerometer value and the X, Y and Z accelerations share one column as
                // labelled fields. A label stays with nothing after it when its value is missing,
                // so AC alone gives "AC:1   AX:   AY:   AZ:".
                string acs = "AC:" + (rec.Accelerometer.HasValue ? rec.Accelerometer.Value.ToString() : "")
                    + "   AX:" + (rec.AccelerationX.HasValue ? rec.AccelerationX.Value.ToString() : "")
                    + "   AY:" + (rec.AccelerationY.HasValue ? rec.AccelerationY.Value.ToString() : "")
                    + "   AZ:" + (rec.AccelerationZ.HasValue?rec.AccelerationZ.Value.ToString():"");
                it = li.SubItems.Add(acs);
                it.Font = new System.Drawing.Font("Courier New", 9);


                if (rec.GSMLevel.HasValue)
                    li.SubItems.Add(rec.GSMLevel.Value.ToString());
                else
                    li.SubItems.Add(" ");

                if (rec.GSMOperatorCode.HasValue)
                    li.SubItems.Add(rec.GSMOperatorCode.Value.ToString());
                else
                    li.SubItems.Add(" ");

                // Raw CAN values are divided by 1000.0, so 12345 shows as 12.345, with the decimal
                // separator taken from the current culture. The loop stops at twenty so values
                // never run past the CAN columns, and a shorter array leaves the last columns
                // without sub-items.
                for (int i = 0; i < rec.Can.Length; i++)
                {
                    if (i >= 20) break;

                    if (rec.Can[i].HasValue)
                        li.SubItems.Add((rec.Can[i].Value / 1000.0).ToString());
                    else
                        li.SubItems.Add(" ");
                }

                // The frame is stored on every row built from its records.
                li.Tag = frm;

                // With the item style back on, the BackColor set below colours the whole row.
                li.UseItemStyleForSubItems = true;

                // Records with a non-zero Priority are highlighted in aqua.
                if (rec.Priority != 0)
                    li.BackColor = System.Drawing.Color.Aqua;
            }
        }

        /// <summary>
        /// Short row for IMEI and unknown frames: local creation time, status and type.
        /// </summary>
        private void AddHeader(TelFrame frm)
        {
            ListViewItem li = mLvReport.Items.Add(frm.CreationTime.ToLocalTime().ToString());
            li.SubItems.Add(frm.Status.ToString());
            li.SubItems.Add(frm.FrType.ToString());
            li.Tag = frm;
        }
        #endregion
    }
}
