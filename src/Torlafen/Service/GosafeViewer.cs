/*
 * Shows frames from the Gosafe driver as rows in a WinForms ListView: the constructor builds
 * fifteen fixed columns, and AddFrame sorts each frame by its type into a full record row, a login
 * row or a short row for anything else. Every row keeps its frame in Tag. Record rows fill
 * sub-items strictly in column order, so CreateColumns and AddRecord must stay in step.
 */
using System;
using Torlafen.SharedObj;
using System.Windows.Forms;
using Torlafen.SharedObj.Gosafe;

namespace Torlafen.Service
{
    /// <summary>
    /// Viewer klatek ze sterownika Gosafe.
    /// </summary>
    class GosafeViewer : FrameViewer
    {
        public GosafeViewer(ListView lv)
            : base(lv)
        {
            // Columns are built once here, before any frame is added, because every row relies on
            // their positions.
            CreateColumns();
        }

        private void CreateColumns()
        {
            // i numbers the headers 0 to 14 in the order they are added; AddRecord's sub-items
            // follow this same order.
            int i=0;
            mLvReport.Columns.Add(NewColumnHeader(i++, "CreateTime", 120,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Status", 75,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Type", 75,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "RecordTime", 120,HorizontalAlignment.Center));

            mLvReport.Columns.Add(NewColumnHeader(i++, "Latitude", 80,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Longitude", 80,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Direction", 60,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Distance", 70,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Speed", 60,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Alarms", 90,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Analogs", 160,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "RFID", 80,HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Frequency", 60,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Counter", 60,HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "AnalogInfo", 60,HorizontalAlignment.Right));
        }

        #region overrides
        /// <summary>
        /// Returns a fresh GosafeFrame, the type AddFrame below casts to with as.
        /// </summary>
        protected override IFrame CreateFrame()
        {
            return new GosafeFrame();
        }

        /// <summary>
        /// Login frames become a header row. Histo, GPS, Info and Panic frames carry a Record and
        /// get a full row. Any other type gets a row with only the time and the type.
        /// </summary>
        protected override void AddFrame(IFrame frame)
        {
            GosafeFrame itkf = frame as GosafeFrame;
            if(itkf.FrType == GosafeFrame.FrameType.Login)
            {
                AddHeader(itkf);
            }
            else if (itkf.FrType == GosafeFrame.FrameType.Histo 
              || itkf.FrType == GosafeFrame.FrameType.GPS
              || itkf.FrType == GosafeFrame.FrameType.Info
              || itkf.FrType == GosafeFrame.FrameType.Panic)
            {
                AddRecord(itkf,itkf.Record);
            }
            else
            {
                AddOther(itkf);
            }
        }

        /// <summary>
        /// The item text is the frame creation time, and each SubItems.Add fills the next column.
        /// Skipping a value would shift every later one left, so a missing nullable value is
        /// written as a single space to hold its place.
        /// </summary>
        private void AddRecord(GosafeFrame frm, GosafeRecord rec)
        {
            ListViewItem li = mLvReport.Items.Add(frm.CreationTime.ToString());
            // Turned off so that the Courier New fonts set on single sub-items below take effect
            // instead of the row's style.
            li.UseItemStyleForSubItems = false;
            li.SubItems.Add(frm.Status.ToString());
            li.SubItems.Add(frm.FrType.ToString());


            // - Do połączenia z czasem rekordu -
            li.Tag = frm;

            // A frame without a record leaves the row at CreateTime, Status and Type; Tag is
            // already set above, so the short row still refers to its frame.
            if (rec == null)
                return;

            // The record time is converted to local time before display.
            li.SubItems.Add(rec.RTCDate.ToLocalTime().ToString());

            // F6 keeps six decimals, so 52.1234567 shows as 52.123457.
            li.SubItems.Add(rec.Latitude.ToString("F6"));

            li.SubItems.Add(rec.Longitude.ToString("F6"));

            if (rec.Direction.HasValue)
                li.SubItems.Add(rec.Direction.Value.ToString());
            else
                li.SubItems.Add(" ");

            if (rec.Distance.HasValue)
                li.SubItems.Add(rec.Distance.Value.ToString("F1"));
            else
                li.SubItems.Add(" ");

            if (rec.Speed.HasValue)
                li.SubItems.Add(rec.Speed.Value.ToString("F1"));
            else
                li.SubItems.Add(" ");

            if (rec.Alarms.HasValue)
                li.SubItems.Add(rec.Alarms.Value.ToString());
            else
                li.SubItems.Add(" ");

            ListViewItem.ListViewSubItem it;
            // The analog and RFID values go through the inherited AsString and use a fixed-width
            // font, so their characters line up from row to row.
            it = li.SubItems.Add(AsString(rec.Analogs));
            it.Font = new System.Drawing.Font("Courier New", 9);

            it = li.SubItems.Add(AsString(rec.RFID));
            it.Font = new System.Drawing.Font("Courier New", 9);

            if (rec.Frequency.HasValue)
                it = li.SubItems.Add(rec.Frequency.Value.ToString());
            else
                it = li.SubItems.Add(" ");

            if (rec.Counter.HasValue)
                it = li.SubItems.Add(rec.Counter.Value.ToString());
            else
                it = li.SubItems.Add(" ");

            if (rec.AnalogInfo.HasValue)
            {
                // X5 gives at least five upper-case hex digits, so 255 shows as 000FF.
                it = li.SubItems.Add(rec.AnalogInfo.Value.ToString("X5"));
                it.Font = new System.Drawing.Font("Courier New", 9);
            }
            else
                it = li.SubItems.Add(" ");
        }

        /// <summary>
        /// This row holds the creation time and the frame type, with the type in the second column,
        /// and keeps the frame in Tag.
        /// </summary>
        private void AddHeader(GosafeFrame frm)
        {
            ListViewItem li = mLvReport.Items.Add(frm.CreationTime.ToString());
            li.SubItems.Add(frm.FrType.ToString());
            li.Tag = frm;
        }

        private void AddOther(GosafeFrame frm)
        {
            ListViewItem li = mLvReport.Items.Add(frm.CreationTime.ToString());
            li.SubItems.Add(frm.FrType.ToString());
            li.Tag = frm;
        }
        #endregion
    }
}
