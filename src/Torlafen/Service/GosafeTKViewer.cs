/*
 * Shows GosafeTK frames as rows of a ListView with twenty-two columns, fed by the base class's
 * SetupContent. CreateFrame supplies the frame object read from the stream, and AddFrame picks a
 * row builder from the frame type and from whether a record is attached. AddRecord fills the
 * columns in the order CreateColumns lays them out and writes a blank " " for each missing
 * nullable value so later cells stay aligned; AddHeader writes only the first three cells.
 */
using System;
using System.Windows.Forms;

using Torlafen.SharedObj;
using Torlafen.SharedObj.GosafeTK;

namespace Torlafen.Service
{
	class GosafeTKViewer : FrameViewer
	{
		public GosafeTKViewer(ListView lv) : base(lv)
		{
			CreateColumns();
		}

		/// <summary>
		/// AddRecord adds cells in exactly this column order, so the two must change together.
		/// </summary>
		private void CreateColumns()
		{
			int ndxCols = 0;
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "CreateTime", 120, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Status", 75, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Type", 75, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "RecordTime", 120, HorizontalAlignment.Center));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Flags", 120, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Latitude", 80, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Longitude", 80, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Direction", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "MaxSpeed", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Speed", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Distance", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Satelites", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "GSMLevel", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Altitude", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Inputs", 80, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Analogs", 160, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "RS", 80, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "CANS", 250, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "FPAct", 120, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "FPAvg", 120, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "FPTemp", 120, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "FPMove", 80, HorizontalAlignment.Left));
		}

		/// <summary>
		/// The base class calls this before each read, so each row gets its own frame object.
		/// </summary>
		protected override IFrame CreateFrame()
		{
			return new GosafeTKFrame();
		}

		protected override void AddFrame(IFrame frame)
		{
			// A frame of any other type becomes null and throws on the next line; CreateFrame
			// ensures the type here.
			GosafeTKFrame data = frame as GosafeTKFrame;

			// A header carrying a record gets the full record cells, with its Type cell still
			// reading Header; a header without one gets the short header row.
			if (data.FrType == GosafeTKFrame.FrameType.Header)
			{
				if (data.Record != null)
				{
					AddRecord(data, data.Record);
				}
				else
					AddHeader(data);
			}
			else
			if (data.FrType == GosafeTKFrame.FrameType.Record)
			{
				// A record frame whose Record is null still gets a row, which AddRecord cuts short
				// after its three leading cells.
				AddRecord(data, data.Record);
			}

		}//AddFrame


		private void AddRecord(GosafeTKFrame frm, GosafeTKRecord rec)
		{
			ListView.ListViewItemCollection cs = mLvReport.Items;

			// The creation time is shown as stored, with no conversion to local time, unlike
			// RTCDate below.
			ListViewItem lvi = cs.Add(frm.CreationTime.ToString());
			// Needed so that the per-cell Courier New fonts at the end of the row take effect.
			lvi.UseItemStyleForSubItems = false;

			lvi.SubItems.Add(frm.Status.ToString());
			lvi.SubItems.Add(frm.FrType.ToString());

			// The Tag is set before the null check, so even a three-cell row keeps its frame.
			lvi.Tag = frm;

			if (rec == null)
				return;

			// RTCDate is not nullable here, so the RecordTime cell is always filled.
			lvi.SubItems.Add(rec.RTCDate.ToLocalTime().ToString());

			if (rec.StatusFlags.HasValue)
				lvi.SubItems.Add(rec.StatusFlags.Value.ToString());
			else
				lvi.SubItems.Add(" ");

			if (rec.Latitude.HasValue)
				lvi.SubItems.Add(rec.Latitude.Value.ToString("F6"));
			else
				lvi.SubItems.Add(" ");

			if (rec.Longitude.HasValue)
				lvi.SubItems.Add(rec.Longitude.Value.ToString("F6"));
			else
				lvi.SubItems.Add(" ");

			if (rec.Direction.HasValue)
				lvi.SubItems.Add(rec.Direction.Value.ToString());
			else
				lvi.SubItems.Add(" ");

			// Speeds and altitude use one decimal, distance uses three and the coordinates use
			// six.
			if (rec.MaxSpeed.HasValue)
				lvi.SubItems.Add(rec.MaxSpeed.Value.ToString("F1"));
			else
				lvi.SubItems.Add(" ");

			if (rec.CurrentSpeed.HasValue)
				lvi.SubItems.Add(rec.CurrentSpeed.Value.ToString("F1"));
			else
				lvi.SubItems.Add(" ");

			if (rec.Distance.HasValue)
				lvi.SubItems.Add(rec.Distance.Value.ToString("F3"));
			else
				lvi.SubItems.Add(" ");

			if (rec.SatelitesCount.HasValue)
				lvi.SubItems.Add(rec.SatelitesCount.Value.ToString());
			else
				lvi.SubItems.Add(" ");

			if (rec.GSMLevel.HasValue)
				lvi.SubItems.Add(rec.GSMLevel.Value.ToString());
			else
				lvi.SubItems.Add(" ");

			if (rec.Altitude.HasValue)
				lvi.SubItems.Add(rec.Altitude.Value.ToString("F1"));
			else
				lvi.SubItems.Add(" ");

			// Each of the eight array columns uses the formatter overload that matches the array's
			// element type; every array must be non-null because the formatters read its Length.
			lvi.SubItems.Add(AsBits(rec.Ins)).Font = new System.Drawing.Font("Courier New", 9);
			lvi.SubItems.Add(AsString(rec.Analogs)).Font = new System.Drawing.Font("Courier New", 9);
			lvi.SubItems.Add(AsBits(rec.RS)).Font = new System.Drawing.Font("Courier New", 9);
			lvi.SubItems.Add(AsString(rec.Cans)).Font = new System.Drawing.Font("Courier New", 9);
			lvi.SubItems.Add(AsString(rec.FuelProbeAct)).Font = new System.Drawing.Font("Courier New", 9);
			lvi.SubItems.Add(AsString(rec.FuelProbeAvg)).Font = new System.Drawing.Font("Courier New", 9);
			lvi.SubItems.Add(AsString(rec.FuelProbeTemp)).Font = new System.Drawing.Font("Courier New", 9);
			lvi.SubItems.Add(AsString(rec.FuelProbeMove)).Font = new System.Drawing.Font("Courier New", 9);
		}//AddRecord

		private void AddHeader(GosafeTKFrame frm)
		{
			ListView.ListViewItemCollection cs = mLvReport.Items;

			// Header rows set no fonts, so the item style flag keeps its default value.
			ListViewItem lvi = cs.Add(frm.CreationTime.ToString());

			lvi.SubItems.Add(frm.Status.ToString());

			lvi.SubItems.Add(frm.FrType.ToString());

			// The frame is kept on the row, as in AddRecord, for code working from a selected row.
			lvi.Tag = frm;
		}//AddHeader

	}//class GosafeTKViewer
}//namespace Torlafen.Service
