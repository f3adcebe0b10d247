/*
 * Shows EyeTek Online frames as rows of a ListView, one row per frame decoded by the base class's
 * SetupContent. The constructor builds thirteen columns, CreateFrame supplies the frame object the
 * base reads from the stream, and AddFrame routes each header or record frame to a row builder.
 * Both builders add cells in the order of the columns, using a blank " " cell where a value is
 * absent so that later cells stay under their headers.
 */
using System;
using System.Windows.Forms;

using Torlafen.SharedObj;
using Torlafen.SharedObj.EyeTekOnline;

namespace Torlafen.Service
{
	class EyeOnViewer : FrameViewer
	{
		/// <summary>
		/// Columns are added here once, so these thirteen are appended after any columns the
		/// ListView already has.
		/// </summary>
		public EyeOnViewer(ListView lv) : base(lv)
		{
			CreateColumns();
		}

		/// <summary>
		/// Both AddRecord and AddHeader add cells in this column order, so adding, removing or
		/// moving a column means changing both builders.
		/// </summary>
		private void CreateColumns()
		{
			int ndxCols = 0;
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "CreateTime", 120, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Status", 75, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Type", 75, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "RecordTime", 120, HorizontalAlignment.Center));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Latitude", 70, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Longitude", 70, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Direction", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "MaxSpeed", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Speed", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Distance", 60, HorizontalAlignment.Right));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "Inputs", 80, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "TelLen", 50, HorizontalAlignment.Left));
			mLvReport.Columns.Add(NewColumnHeader(ndxCols++, "TelemetricData", 160, HorizontalAlignment.Left));
		}

		/// <summary>
		/// The base class calls this before each read from the stream, so every row gets its own
		/// frame instance.
		/// </summary>
		protected override IFrame CreateFrame()
		{
			return new EyeTekOnlineFrame();
		}

		protected override void AddFrame(IFrame frame)
		{
			// The as cast yields null for any other frame type, which would throw on the next
			// line; CreateFrame ensures the type here.
			EyeTekOnlineFrame frm = frame as EyeTekOnlineFrame;

			// Frames of any other FrameType add no row.
			if (frm.FrameType == FrameDataType.RtHeader)
			{
				AddHeader(frm);
			}
			else
			if (frm.FrameType == FrameDataType.RtRecord)
			{
				AddRecord(frm, frm.Record);
			}
		}//AddFrame

		private void AddRecord(EyeTekOnlineFrame frm, EyeTekOnlineRecord rec)
		{
			ListView.ListViewItemCollection cs = mLvReport.Items;

			// The first cell is the frame's creation time converted to local time.
			ListViewItem lvi = cs.Add(frm.CreationTime.ToLocalTime().ToString());
			// Without this, the Courier New fonts set on the Inputs and telemetry cells would be
			// ignored in favour of the row's style.
			lvi.UseItemStyleForSubItems = false;

			lvi.SubItems.Add(frm.Status.ToString());

			lvi.SubItems.Add(frm.FrameType.ToString());

			// With no record the row keeps only its three leading cells, and its Tag stays unset.
			if (rec == null)
				return;

			// A missing RTC date gets a blank cell so Latitude and the cells after it stay in
			// their columns.
			if (rec.RTCDate.HasValue)
				lvi.SubItems.Add(rec.RTCDate.Value.ToLocalTime().ToString());
			else
				lvi.SubItems.Add(" ");

			lvi.SubItems.Add(rec.Latitude.ToString("F6"));
			lvi.SubItems.Add(rec.Longitude.ToString("F6"));
			lvi.SubItems.Add(rec.Direction.ToString());
			lvi.SubItems.Add(rec.MaxSpeed.ToString());
			lvi.SubItems.Add(rec.Speed.ToString());
			lvi.SubItems.Add(rec.DistanceD.ToString());

			// Inputs are cut to a byte and shown as eight bits, most significant first, so 5 shows
			// as 00000101; the fixed-width font keeps the bits aligned across rows.
			lvi.SubItems.Add(As8Bits((byte)rec.Inputs)).Font = new System.Drawing.Font("Courier New", 9);

			// With no telemetry the TelLen and TelemetricData cells are left out; they are the
			// last two columns, so no other cell shifts.
			if (rec.Telemetric != null)
			{
				lvi.SubItems.Add(rec.Telemetric.Length.ToString());

				lvi.SubItems.Add(AsString(rec.Telemetric)).Font = new System.Drawing.Font("Courier New", 9);
			}

			// The frame is kept on the row so code handling a selected row can reach it.
			lvi.Tag = frm;
		}//AddRecord

		private void AddHeader(EyeTekOnlineFrame frm)
		{
			ListView.ListViewItemCollection cs = mLvReport.Items;

			ListViewItem lvi = cs.Add(frm.CreationTime.ToLocalTime().ToString());
			lvi.UseItemStyleForSubItems = false;

			lvi.SubItems.Add(frm.Status.ToString());

			lvi.SubItems.Add(frm.FrameType.ToString());

			// Unlike in record rows, RecordTime here comes from the frame and is always filled.
			lvi.SubItems.Add(frm.RecordTime.ToLocalTime().ToString());

			if (frm.Record != null)
			{
				lvi.SubItems.Add(frm.Record.Latitude.ToString("F6"));
				lvi.SubItems.Add(frm.Record.Longitude.ToString("F6"));
				lvi.SubItems.Add(frm.Record.Direction.ToString());
				lvi.SubItems.Add(frm.Record.MaxSpeed.ToString());
				lvi.SubItems.Add(frm.Record.Speed.ToString());
				lvi.SubItems.Add(frm.Record.DistanceD.ToString());

				lvi.SubItems.Add(As8Bits((byte)frm.Record.Inputs)).Font = new System.Drawing.Font("Courier New", 9);
			}
			else
			{
				// Seven blanks fill Latitude through Inputs when the header has no record.
				lvi.SubItems.Add(" ");
				lvi.SubItems.Add(" ");
				lvi.SubItems.Add(" ");
				lvi.SubItems.Add(" ");
				lvi.SubItems.Add(" ");
				lvi.SubItems.Add(" ");
				lvi.SubItems.Add(" ");
			}//if (frm.Record != null) - else

			byte[] tdata = null;

			// Telemetry carried on the frame itself wins; the record's telemetry is used only when
			// the frame has none.
			if (frm.TelemetricData != null)
			{
				tdata = frm.TelemetricData;
			}//if(frm.TelemetricData != null)
			else
				if (frm.Record != null && frm.Record.Telemetric != null)
				{
					tdata = frm.Record.Telemetric;
				}//if(frm.TelemetricData != null) & else ...

			if (tdata != null)
			{
				lvi.SubItems.Add(tdata.Length.ToString());

				lvi.SubItems.Add(AsString(tdata)).Font = new System.Drawing.Font("Courier New", 9);
			}

			lvi.Tag = frm;
		}//AddHeader
	}//class EyeOnViewer
}//namespace Torlafen.Service
