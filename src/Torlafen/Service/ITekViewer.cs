/*
 * Shows ITek driver frames in a ListView with fixed columns for position, motion, I/O, fuel probe,
 * supply voltages, twenty-six CAN values and Bluetooth IDs. AddFrame picks one of three row
 * shapes. Record frames, and Hello frames that carry a record, get a full record row. Hello frames
 * without a record get a header row with the firmware version, and any other frame gets a
 * three-column row. AddRecord appends sub-items in exactly the order CreateColumns adds headers,
 * writing a placeholder for each missing value so that later values stay in their own column.
 * Every row keeps its frame in Tag.
 */
using System;
using System.Collections.Generic;
using Torlafen.SharedObj;
using System.Windows.Forms;
using Torlafen.SharedObj.ITek;
using Torlafen.SharedObj.Teltonica;

namespace Torlafen.Service
{
    /// <summary>
    /// Viewer klatek ze sterownika ITek.
    /// </summary>
    class ITekViewer: FrameViewer
    {
        public ITekViewer(ListView lv)
            : base(lv)
        {
            // The header set is built once here, and AddRecord depends on its order.
            CreateColumns();
        }

        private void CreateColumns()
        {
            // i counts up from 0 as each header is added, so every column gets the index at which
            // it is created.
            int i = 0;
            mLvReport.Columns.Add(NewColumnHeader(i++, "CreateTime", 120, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Status", 75, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Type", 75, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "RecordTime", 120, HorizontalAlignment.Center));

            mLvReport.Columns.Add(NewColumnHeader(i++, "Flags", 120, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Latitude", 80, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Longitude", 80, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Direction", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "MaxSpeed", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Speed", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Distance", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Satelites", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "GSMLevel", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Altitude", 60, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "RFID", 120, HorizontalAlignment.Right));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Inputs", 80, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Outputs", 80, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "Analogs", 160, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "RS", 80, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "FPAct", 120, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "FPAvg", 120, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "FPTemp", 120, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "FPMove", 80, HorizontalAlignment.Left));
            
            mLvReport.Columns.Add(NewColumnHeader(i++, "Voltages", 80, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "ACUTemp", 80, HorizontalAlignment.Left));

            // The twenty-six CAN headers sit where AddRecord appends the CanFormatTab result.
            // Adding or removing one here moves the RFID-Wifi/BlueTooth header away from the value
            // written under it.
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN1 - Stacyjka", 60, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN2 - Silnik", 60, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN3 - Dystans", 100, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN4 - Zużycie paliwa", 80, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN5 - Poziom paliwa", 80, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN6 - Prędkość pojazdu", 60, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN7 - Obroty silnika", 80, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN8 - Temperatura silnika", 60, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN9 - Całkowity czas pracy", 80, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN10 - Wolne ID", 30, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN11 - Kontrolki", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN12 - Światła", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN13 - Drzwi", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN14 - Prędkość z tachografu", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN15 - Driver1ID tacho", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN16 - Driver2ID tacho", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN17 - Driver1Work", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN18 - Driver2Work", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN19 - Stan pojazdu z tachografu", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN20 - Aktualny bieg", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN21 - Położenie pedału gazu", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN22 - Wersja firmware", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN23", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN24", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN25", 40, HorizontalAlignment.Left));
            mLvReport.Columns.Add(NewColumnHeader(i++, "CAN26", 40, HorizontalAlignment.Left));

            // This last column is filled by GetBlueIDs at the end of AddRecord.
            mLvReport.Columns.Add(NewColumnHeader(i++, "RFID-Wifi/BlueTooth", 40, HorizontalAlignment.Left));
        }

        #region overrides
        /// <summary>
        /// Factory for ITekFrame, the type AddFrame casts to.
        /// </summary>
        protected override IFrame CreateFrame()
        {
            return new ITekFrame();
        }

        /// <summary>
        /// Hello frames may come with or without a record, so both paths are handled. Record frames
        /// always go to AddRecord, which itself copes with a null Record.
        /// </summary>
        protected override void AddFrame(IFrame frame)
        {
            ITekFrame itkf = frame as ITekFrame;
            if(itkf.FrType == ITekFrame.FrameType.Hello)
            {
                if (itkf.Record != null)
                    AddRecord(itkf,itkf.Record);
                else
                    AddHeader(itkf);
            }
            else if (itkf.FrType == ITekFrame.FrameType.Record)
            {
                AddRecord(itkf,itkf.Record);
            }
            else
            {
                AddUnknown(itkf);
            }
        }

        private void AddRecord(ITekFrame frm, ITekRecord rec)
        {
            // The row text is the frame creation time, shown without conversion, and Status and
            // Type follow it.
            ListViewItem li = mLvReport.Items.Add(frm.CreationTime.ToString());
            // Turned off so that the Courier New fonts set on single sub-items below take effect.
            li.UseItemStyleForSubItems = false;
            li.SubItems.Add(frm.Status.ToString());
            li.SubItems.Add(frm.FrType.ToString());

            // - Do połączenia z czasem rekordu -
            li.Tag = frm;

            // With no record, the row stops after Type.
            if (rec == null)
                return;

            // DateTime.MinValue marks a record without a usable time; in that case the record's
            // TimeErrStr text is shown under RecordTime instead.
            if (rec.RTCDate != DateTime.MinValue)
                li.SubItems.Add(rec.RTCDate.ToLocalTime().ToString());
            else
                li.SubItems.Add(rec.TimeErrStr);

            if (rec.StatusFlags.HasValue)
                li.SubItems.Add(rec.StatusFlags.Value.ToString());
            else
                li.SubItems.Add(" ");

            if (rec.Latitude.HasValue)
                li.SubItems.Add(rec.Latitude.Value.ToString("F6"));
            else
                li.SubItems.Add(" ");

            if (rec.Longitude.HasValue)
                li.SubItems.Add(rec.Longitude.Value.ToString("F6"));
            else
                li.SubItems.Add(" ");

            if (rec.Direction.HasValue)
                li.SubItems.Add(rec.Direction.Value.ToString());
            else
                li.SubItems.Add(" ");

            if (rec.MaxSpeed.HasValue)
                li.SubItems.Add(rec.MaxSpeed.Value.ToString("F1"));
            else
                li.SubItems.Add(" ");

            if (rec.CurrentSpeed.HasValue)
                li.SubItems.Add(rec.CurrentSpeed.Value.ToString("F1"));
            else
                li.SubItems.Add(" ");

            // Distance keeps three decimals, unlike the one-decimal speeds and altitude.
            if (rec.Distance.HasValue)
                li.SubItems.Add(rec.Distance.Value.ToString("F3"));
            else
                li.SubItems.Add(" ");

            if (rec.SatelitesCount.HasValue)
                li.SubItems.Add(rec.SatelitesCount.Value.ToString());
            else
                li.SubItems.Add(" ");

            if (rec.GSMLevel.HasValue)
                li.SubItems.Add(rec.GSMLevel.Value.ToString());
            else
                li.SubItems.Add(" ");

            if (rec.Altitude.HasValue)
                li.SubItems.Add(rec.Altitude.Value.ToString("F1"));
            else
                li.SubItems.Add(" ");

            // The RFID entries are joined with " - " as upper-case hex, using # for a null entry,
            // so 26 followed by null gives "1A - #". A null array leaves the column empty.
            string rfs = "";
            if (rec.RFID != null)
            foreach (long? rf in rec.RFID)
            {
                if(!string.IsNullOrEmpty(rfs))
                    rfs += " - ";
                rfs += rf.HasValue? rf.Value.ToString("X") : "#";
            }

            li.SubItems.Add(rfs);

            // Inputs, outputs and RS go through AsBits, and the analog and fuel-probe arrays go
            // through AsString. All of them use Courier New so that the characters align.
            ListViewItem.ListViewSubItem it;
            it = li.SubItems.Add(AsBits(rec.Ins));
            it.Font = new System.Drawing.Font("Courier New", 9);

            it = li.SubItems.Add(AsBits(rec.Outs));
            it.Font = new System.Drawing.Font("Courier New", 9);

            it = li.SubItems.Add(AsString(rec.Analogs));
            it.Font = new System.Drawing.Font("Courier New", 9);

            it = li.SubItems.Add(AsBits(rec.RS));
            it.Font = new System.Drawing.Font("Courier New", 9);

            it = li.SubItems.Add(AsString(rec.FuelProbeAct));
            it.Font = new System.Drawing.Font("Courier New", 9);

            it = li.SubItems.Add(AsString(rec.FuelProbeAvg));
            it.Font = new System.Drawing.Font("Courier New", 9);

            it = li.SubItems.Add(AsString(rec.FuelProbeTemp));
            it.Font = new System.Drawing.Font("Courier New", 9);

            it = li.SubItems.Add(AsString(rec.FuelProbeMove));
            it.Font = new System.Drawing.Font("Courier New", 9);

            // Power and battery levels share one column as power-battery, each padded to four
            // characters with one decimal, so 12.3 and 4.1 give "12.3- 4.1". A missing side
            // becomes four spaces, and when both are missing the column shows #-#.
            if (rec.PowerLevel.HasValue && rec.AcuLevel.HasValue)
                it = li.SubItems.Add(string.Format("{0,4:F1}-{1,4:F1}", rec.PowerLevel.Value, rec.AcuLevel.Value));
            else if (rec.PowerLevel.HasValue)
                it = li.SubItems.Add(string.Format("{0,4:F1}-    ", rec.PowerLevel.Value));
            else if (rec.AcuLevel.HasValue)
                it = li.SubItems.Add(string.Format("    -{0,4:F1}", rec.AcuLevel.Value));
            else
                it = li.SubItems.Add("#-#");

            it.Font = new System.Drawing.Font("Courier New", 9);

            // CPUTemp fills the column headed ACUTemp, and an empty string keeps that place when
            // the value is absent.
            if (rec.CPUTemp.HasValue)
                li.SubItems.Add(rec.CPUTemp.Value.ToString());
            else
                li.SubItems.Add("");

            // The CAN values are appended in one batch from the inherited CanFormatTab, called
            // with 1.0F.
            li.SubItems.AddRange(CanFormatTab(rec.Cans, 1.0F));

            // The Bluetooth IDs fill the final column.
            li.SubItems.Add(GetBlueIDs(rec.BlueIDs));
        }

        /// <summary>
        /// Joins the non-null IDs as decimal numbers separated by #. Null entries are skipped
        /// without adding a separator, so {5, null, 12} gives "5#12". A null or all-null array
        /// gives an empty string.
        /// </summary>
        private string GetBlueIDs(long?[] blueIds)
        {
            string r="";
            if(blueIds != null)
            {
                int i = 0;
                string sep = "";
                foreach(long? l in blueIds)
                {
                    if (l.HasValue)
                    {
                        // i counts only the IDs already written, so the separator goes before
                        // every ID except the first.
                        if (i > 0) sep = "#";
                        else sep = "";

                        // The format puts the separator ({2}) between the text built so far ({0})
                        // and the new ID ({1}).
                        r = string.Format("{0}{2}{1}", r, l.Value.ToString("D"), sep);
                        i++;
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// This row is for a Hello frame without a record. The firmware version lands in the fourth
        /// column, under the RecordTime header.
        /// </summary>
        private void AddHeader(ITekFrame frm)
        {
            ListViewItem li = mLvReport.Items.Add(frm.CreationTime.ToString());
            li.SubItems.Add(frm.Status.ToString());
            li.SubItems.Add(frm.FrType.ToString());
            li.SubItems.Add(frm.FirmwareVerssion.ToString());
            li.Tag = frm;
        }

        /// <summary>
        /// Fallback row for any other frame type: creation time, status and type only.
        /// </summary>
        private void AddUnknown(ITekFrame frm)
        {
            ListViewItem li = mLvReport.Items.Add(frm.CreationTime.ToString());
            li.SubItems.Add(frm.Status.ToString());
            li.SubItems.Add(frm.FrType.ToString());
            li.Tag = frm;
        }

        #endregion
    }
}
