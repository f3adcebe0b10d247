/*
 * Shows a live table of device connection states, which can be filtered and sorted, using data
 * from the diagnostic connection in AGS. InitContent subscribes OnDevInfoMessage to that
 * connection and asks for the full device list. Each non-empty batch that arrives is merged into
 * DevicesInfo, sorted again by the current header column, and flagged through NeedRefresh. A
 * one-second timer then calls RefreshTable, which rebuilds the rows from that list through the
 * database, serial-number text and device-type filters. Locker keeps merging, sorting and
 * rebuilding from interleaving. Per-type helpers turn raw alarm bits, record types and ignition
 * bits into cell text and icons, and the menu and double-click act on the single selected row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Shared.Communication3;
using XPTable.Models;
using XPTable.Events;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Plugins.Items;
using FentaTo.Log;
using FentaTo.Communication;
using Torlafen.Service;


using Torlafen.SharedObj.EyeTekOnline;
using Torlafen.SharedObj.GosafeTK;
using Torlafen.SharedObj.Gosafe;
using Torlafen.SharedObj.GosafePersonal;
using Torlafen.SharedObj.Inventia;
using Torlafen.SharedObj.SatDog;
using Torlafen.SharedObj.Stepp;
using Torlafen.SharedObj.VT300;
using Torlafen.SharedObj.Teltonica;

namespace Torlafen.Service.Devices
{
	public partial class FRMDevicesInfoContent : DockContent, IFormInitialize, ILocalizable
	{
		/// <summary>
		/// Owner window, used as the owner of FRMDeviceData and cast to FrmDevicesInfo when a form
		/// message is sent.
		/// </summary>
		public Form ParentForm;
		public DOnDblClick OnDblClick;
		/// <summary>
		/// Merged device records: OnDevInfoMessage adds to it, SortDeviceList orders it, and
		/// RefreshTable reads it. All three access it under Locker.
		/// </summary>
		List<MSG_DeviceInfo> DevicesInfo;
		/// <summary>
		/// Index of the header column last clicked in the Sorted state; it selects the case in
		/// SortDeviceList.
		/// </summary>
		int SortColumnNr;
		SortOrder SortOrd;
        /// <summary>
        /// Set by the message and filter handlers and cleared by RefreshTable; the timer rebuilds
        /// the table only while it is true.
        /// </summary>
        private bool NeedRefresh;
        private object Locker;

		/// <summary>
		/// "#" means no database filter; any other value is compared with the database name after
		/// upper-casing and removing "TORLAFEN_".
		/// </summary>
		string mDBfilter = "#";

        /// <summary>
        /// Either empty or longer than two characters (see OnFilterTextChanged); a non-empty value
        /// must appear as a substring of the serial number's decimal text.
        /// </summary>
        string mFilterText = "";
		/// <summary>
		/// DeviceType.Unknown stands for all types; any other value keeps only rows of exactly that
		/// type.
		/// </summary>
		DeviceType mFilterType = 0;

		/// <summary>
		/// Shared icon instances, reused by every row for the status and ignition cells.
		/// </summary>
		Image Online = Properties.Resources.eventon16;
		Image DisableOffline = Properties.Resources.eventoffredline16;
		Image DisableOnline = Properties.Resources.eventoffgreenline16;
		Image Offline = Properties.Resources.eventalarm16;
		Image Default = Properties.Resources.eventoff16;


        public FRMDevicesInfoContent()
		{
			InitializeComponent();

			// Replaces the button image loaded from the designer resources with the image from the
			// shared resource library.
			this.TSB_Refresh.Image = Torlafen.ResData.Properties.Resources.Refresh;
            Localize();

			// Initial sort state: column 0 with SortOrder.None, which SortDeviceList treats as its
			// descending branch.
			DevicesInfo = new List<MSG_DeviceInfo>();
			SortColumnNr = 0;
			SortOrd = SortOrder.None;
			NeedRefresh = false;
            Locker = new object();

			OnDblClick = null;
		}

        public void Localize()
        { var L = LC.Localizer; }

		#region IFormItem Members

		/// <summary>
		/// Subscribes to device-info messages before requesting the list, so the reply goes to
		/// OnDevInfoMessage. Both filter combos are filled before the timer can rebuild the table.
		/// </summary>
		public bool InitContent()
		{
			if (AGS.DiagConn != null)
			{
				AGS.DiagConn.DevInfoMessageEvent += OnDevInfoMessage;
			}

			InitDBFilter();
			InitDeviceTypes();

            RefreshTimer.Start();
			if (AGS.DiagConn != null)
				AGS.DiagConn.GetDeviceInfoList();
			return true;
		}

		/// <summary>
		/// Turns off the DeviceInfo diagnostic view on the connection and unsubscribes, so no
		/// further batches reach this window.
		/// </summary>
		public void ClearContent()
		{
			if (AGS.DiagConn != null)
			{
                AGS.DiagConn.EnabledDiagnosticViewT(false, ViewType.DeviceInfo, null);
                AGS.DiagConn.DevInfoMessageEvent -= OnDevInfoMessage;
			}
		}

		#endregion

		#region IFormDevices Members

		/// <summary>
		/// Merges one batch of device records into DevicesInfo. devData must be a MsgList of
		/// MSG_DeviceInfo or the cast throws. Records outside the current database filter are
		/// skipped. A record with serial 0 is identified only by remote address and port. A record
		/// with a serial is identified by serial, database name and device type. Example: endpoint
		/// A first reports serial 0 and then serial 12345; the second message removes the serial-0
		/// entry for A and adds the 12345 entry.
		/// </summary>
		public void OnDevInfoMessage(DevDataType type, object devData)
		{
			lock (Locker)
			{
				MsgList<MSG_DeviceInfo> data = (MsgList<MSG_DeviceInfo>)devData;

				// An empty batch changes nothing and does not request a redraw.
				if (data.Count == 0)
				{
					return;
				}

				foreach (MSG_DeviceInfo di in data)
				{
					if ((mDBfilter != "#") && (mDBfilter != di.S_DBName.ToUpper().Replace("TORLAFEN_", "")))
						continue;

					// Any unidentified (serial 0) entry at the same address and port is dropped
					// for every incoming record, so an endpoint never keeps a stale anonymous row
					// next to its new one.
					MSG_DeviceInfo di2_del = DevicesInfo.Find(fdi => ((fdi.S_SerialNumber == 0) && (fdi.S_RemoteAddr == di.S_RemoteAddr) && (fdi.S_RemotePort == di.S_RemotePort)));

					if (di2_del != null)
					{
						DevicesInfo.Remove(di2_del);
					}

					if (di.S_SerialNumber == 0)
					{
						DevicesInfo.Add(di);
					}

					if (di.S_SerialNumber != 0)
					{
						// Replaces the earlier record for the same device, so each serial,
						// database and type combination appears at most once.
						MSG_DeviceInfo di2 = DevicesInfo.Find(fdi => ((fdi.S_SerialNumber == di.S_SerialNumber) && (fdi.S_DBName == di.S_DBName) && (fdi.DevType == di.DevType)));

						if (di2 != null)
						{
							DevicesInfo.Remove(di2);
						}

						DevicesInfo.Add(di);
					}
				}

				// Sorts again on every batch so the list always matches the header sort before the
				// timer redraws it.
				SortDeviceList();
				NeedRefresh = true;
			}
		}

		/// <summary>
		/// Sorts DevicesInfo by the field shown in column SortColumnNr; the case numbers follow the
		/// column order in ColumnModel1. Ties fall back to GetStandardSortOrder, which makes the
		/// order fully determined. Each descending branch swaps both arguments, including in the
		/// tie-breaker. Any order other than Ascending, including None, uses the descending branch.
		/// Column indexes with no case here, such as the flags column, leave the list in its
		/// current order.
		/// </summary>
		private void SortDeviceList()
		{
			lock (Locker)
			{
				switch (SortColumnNr)
				{
					// The row-number column has no field of its own, so it sorts by the standard
					// key alone.
					case 0:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2)=> 
							GetStandardSortOrder(di1,di2));
						else
							DevicesInfo.Sort((di1, di2) =>
							GetStandardSortOrder(di2, di1));
						break;
					}

					case 1:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.Status.CompareTo(di2.Status)) == 0)
									return GetStandardSortOrder(di1,di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.Status.CompareTo(di1.Status)) == 0)
									return GetStandardSortOrder(di2, di1);
								else
									return res;
							});

						break;
					}

					case 2:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_DBName.CompareTo(di2.S_DBName)) == 0)
									return GetStandardSortOrder(di1,di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_DBName.CompareTo(di1.S_DBName)) == 0)
									return GetStandardSortOrder(di2,di1);
								else
									return res;
							});
						break;
					}

					case 3:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_SerialNumber.CompareTo(di2.S_SerialNumber)) == 0)
									return GetStandardSortOrder(di1,di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_SerialNumber.CompareTo(di1.S_SerialNumber)) == 0)
									return GetStandardSortOrder(di2, di1);
								else
									return res;
							});
						
						break;
					}

					case 4:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.DevType.CompareTo(di2.DevType)) == 0)
									return GetStandardSortOrder(di1, di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.DevType.CompareTo(di1.DevType)) == 0)
									return GetStandardSortOrder(di2, di1);
								else
									return res;
							});

						break;
					}

					// Ignition sorts by IsIgnition's -1/0/1 result, so ascending puts devices
					// without ignition data first, then off, then on.
					case 5:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = IsIgnition(di1).CompareTo(IsIgnition(di2))) == 0)
									return GetStandardSortOrder(di1,di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = IsIgnition(di2).CompareTo(IsIgnition(di1))) == 0)
									return GetStandardSortOrder(di2,di1);
								else
									return res;
							});


						break;
					}

					// S_Alarms is compared as a whole number, not bit by bit as it is displayed.
					case 7:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_Alarms.CompareTo(di2.S_Alarms)) == 0)
									return GetStandardSortOrder(di1, di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_Alarms.CompareTo(di1.S_Alarms)) == 0)
									return GetStandardSortOrder(di2, di1);
								else
									return res;
							});

						break;
					}

					case 8:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_LastAlarmsTime.CompareTo(di2.S_LastAlarmsTime)) == 0)
									return GetStandardSortOrder(di1,di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_LastAlarmsTime.CompareTo(di1.S_LastAlarmsTime)) == 0)
									return GetStandardSortOrder(di2,di1);
								else
									return res;
							});

						break;
					}

					case 9:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_ConnectedTime.CompareTo(di2.S_ConnectedTime)) == 0)
									return GetStandardSortOrder(di1,di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_ConnectedTime.CompareTo(di1.S_ConnectedTime)) == 0)
									return GetStandardSortOrder(di2, di1);
								else
									return res;
							});

						break;
					}

					case 10:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_DisconnectedTime.CompareTo(di2.S_DisconnectedTime)) == 0)
									return GetStandardSortOrder(di1, di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_DisconnectedTime.CompareTo(di1.S_DisconnectedTime)) == 0)
									return GetStandardSortOrder(di2, di1);
								else
									return res;
							});

						break;
					}

					case 11:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_LastRecordType.CompareTo(di2.S_LastRecordType)) == 0)
									return GetStandardSortOrder(di1, di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_LastRecordType.CompareTo(di1.S_LastRecordType)) == 0)
									return GetStandardSortOrder(di2, di1);
								else
									return res;
							});

						break;
					}

					case 12:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_LastRecordTime.CompareTo(di2.S_LastRecordTime)) == 0)
									return GetStandardSortOrder(di1,di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_LastRecordTime.CompareTo(di1.S_LastRecordTime)) == 0)
									return GetStandardSortOrder(di2,di1);
								else
									return res;
							});

						break;
					}

					case 13:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_LastReceivingTime.CompareTo(di2.S_LastReceivingTime)) == 0)
									return GetStandardSortOrder(di1,di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_LastReceivingTime.CompareTo(di1.S_LastReceivingTime)) == 0)
									return GetStandardSortOrder(di2,di1);
								else
									return res;
							});

						break;
					}

					case 14:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_LastErrorCause.CompareTo(di2.S_LastErrorCause)) == 0)
									return GetStandardSortOrder(di1, di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_LastErrorCause.CompareTo(di1.S_LastErrorCause)) == 0)
									return GetStandardSortOrder(di2, di1);
								else
									return res;
							});

						break;
					}

					case 15:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_ErrorMsg.CompareTo(di2.S_ErrorMsg)) == 0)
									return GetStandardSortOrder(di1, di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_ErrorMsg.CompareTo(di1.S_ErrorMsg)) == 0)
									return GetStandardSortOrder(di2, di1);
								else
									return res;
							});

						break;
					}

					case 16:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di1.S_LastErrorTime.CompareTo(di2.S_LastErrorTime)) == 0)
									return GetStandardSortOrder(di1, di2);
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = di2.S_LastErrorTime.CompareTo(di1.S_LastErrorTime)) == 0)
									return GetStandardSortOrder(di2, di1);
								else
									return res;
							});

						break;
					}

					// Addresses are compared after Reorder so that the order follows the dotted
					// octets; equal addresses are then ordered by port.
					case 17:
					{
						if (SortOrd == SortOrder.Ascending)
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = Reorder(di1.S_RemoteAddr).CompareTo(Reorder(di2.S_RemoteAddr))) == 0)
								{
									if ((res = di1.S_RemotePort.CompareTo(di2.S_RemotePort)) == 0)
										return GetStandardSortOrder(di1, di2);
									else
										return res;
								}
								else
									return res;
							});
						else
							DevicesInfo.Sort((di1, di2) =>
							{
								int res;
								if ((res = Reorder(di2.S_RemoteAddr).CompareTo(Reorder(di1.S_RemoteAddr))) == 0)
								{
									if ((res = di2.S_RemotePort.CompareTo(di1.S_RemotePort)) == 0)
										return GetStandardSortOrder(di2, di1);
									else
										return res;
								}
								else
									return res;
							});

						break;
					}
				}
			}
		}

		/// <summary>
		/// Default key for devices: a null database name sorts before any name, then come database
		/// name, serial number, device type, reordered remote address and port. It returns 0 right
		/// away when both hash codes are equal.
		/// </summary>
		private int GetStandardSortOrder(MSG_DeviceInfo di1, MSG_DeviceInfo di2)
		{
			if (di1.GetHashCode() == di2.GetHashCode())
				return 0;

			int res = 0;

			if ((di1.S_DBName == null) && (di2.S_DBName != null))
				return -1;
			if ((di1.S_DBName != null) && (di2.S_DBName == null))
				return 1;

			if ((di1.S_DBName != null) && (di2.S_DBName != null))
			{
				res = di1.S_DBName.CompareTo(di2.S_DBName);
				if (res != 0)
					return res;
			}

			res = di1.S_SerialNumber.CompareTo(di2.S_SerialNumber);
			if (res != 0)
				return res;

			res = di1.DevType.CompareTo(di2.DevType);
			if (res != 0)
				return res;

			res = Reorder(di1.S_RemoteAddr).CompareTo(Reorder(di2.S_RemoteAddr));
			if (res != 0)
				return res;

			res = di1.S_RemotePort.CompareTo(di2.S_RemotePort);
			return res;
		}

		long Reorder(long val)
		{
			return ((val & 0xFF) << 24) | ((val & 0xFF00) << 8) | ((val & 0xFF0000) >> 8) | ((val & 0xFF000000) >> 24);
		}

		/// <summary>
		/// Rebuilds the table from DevicesInfo in place: it overwrites existing rows first, then
		/// appends rows, then removes extra rows at the end, and finally restores the selection.
		/// Both fill loops repeat the same three filters, so a filter change must be made in both.
		/// </summary>
		private void RefreshTable()
		{
			lock (Locker)
			{
				// With a single-base license the database filter is fixed to that base. Only an
				// all-bases license lets the combo box choose; index 0, or no selection, means all
				// databases.
				string bn = AGS.LicenseKey.BaseName;

				if (bn != "Torlafen_AllBases")
				{
					mDBfilter = bn.ToUpper().Substring("TORLAFEN_".Length);
				}
				else
				{
					mDBfilter = (TSCB_FilterDatabase.SelectedIndex <= 0) ? "#" : TSCB_FilterDatabase.SelectedItem.ToString();
				}

				// Captured before rows are overwritten, because a reused row keeps its selection
				// while its Tag may change to another device.
				MSG_DeviceInfo selectedItem = null;

				if (TableModel1.Selections.SelectedItems.Length > 0)
				{
					selectedItem = (MSG_DeviceInfo)TableModel1.Selections.SelectedItems[0].Tag;
				}

				NeedRefresh = false;

				int di_idx = 0;
				int row_idx = 0;

				// First pass: fills existing rows for as long as both rows and records remain.
				while ((row_idx < TableModel1.Rows.Count) && (di_idx < DevicesInfo.Count))
				{
					//Szukanie filtra w danych systemowych
					MSG_DeviceInfo di;
					bool filterReject;

					// Skips forward to the next record that passes the database, text and type
					// filters; when the list runs out on a rejected record, filterReject stays
					// true.
					do
					{
						di = DevicesInfo[di_idx++];

						filterReject = (mDBfilter != "#") && (mDBfilter != di.S_DBName.ToUpper().Replace("TORLAFEN_", ""));

						if (!filterReject)
						{
							// Text filtering applies only above two characters, matching what
							// OnFilterTextChanged stores.
							if (mFilterText.Length > 2)
								filterReject = di.S_SerialNumber.ToString().IndexOf(mFilterText, 0) == -1;
						}

						if (!filterReject)
						{
							if(mFilterType != DeviceType.Unknown)
								filterReject = mFilterType != di.DevType;
						}

					} while (filterReject && (di_idx < DevicesInfo.Count));


					if ((di_idx > DevicesInfo.Count) || filterReject)
						break;

					Row r = TableModel1.Rows[row_idx];

					// The cell indexes must follow the ColumnModel1 order: 0 is the row number, 1
					// status, 2 database, and so on up to 17 for the address.
					r.Cells[0].Text = (row_idx + 1).ToString();
					r.Cells[1].Image = GetStatusImage(di.Status);
					r.Cells[2].Text = di.S_DBName.ToUpper().Replace("TORLAFEN_", "");
					r.Cells[3].Text = di.S_SerialNumber.ToString();
					r.Cells[4].Text = GetDeviceType(di.DevType);
					r.Cells[5].Image = GetIgnitionImage(di);
					r.Cells[6].Text = GetFlags(di);
					r.Cells[7].Text = GetAlarms(di);
					// Alarm and record times are converted to local time before display.
					// Connection, packet and error times are shown as stored, and
					// DateTime.MinValue is shown as blank.
					r.Cells[8].Text = (di.S_LastAlarmsTime == DateTime.MinValue) ? "" : di.S_LastAlarmsTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
					r.Cells[9].Text = di.S_ConnectedTime == DateTime.MinValue ? "" : di.S_ConnectedTime.ToString("yyyy-MM-dd HH:mm:ss");
					r.Cells[10].Text = di.S_DisconnectedTime == DateTime.MinValue ? "" : di.S_DisconnectedTime.ToString("yyyy-MM-dd HH:mm:ss");
					r.Cells[11].Text = GetRecordType(di);
					r.Cells[12].Text = (di.S_LastRecordTime == DateTime.MinValue) ? "" : di.S_LastRecordTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
					r.Cells[13].Text = di.S_LastReceivingTime == DateTime.MinValue ? "" : di.S_LastReceivingTime.ToString("yyyy-MM-dd HH:mm:ss");
					// The cause text is left blank when LastErrorCause is Unknown.
					r.Cells[14].Text = di.LastErrorCause == DevErrorCause.Unknown ? "" : di.S_LastErrorCause.ToString();
					r.Cells[15].Text = di.S_ErrorMsg;
					r.Cells[16].Text = di.S_LastErrorTime == DateTime.MinValue ? "" : di.S_LastErrorTime.ToString("yyyy-MM-dd HH:mm:ss");
					// Shows the address and port in the usual address:port form through
					// IPEndPoint.
					r.Cells[17].Text = new IPEndPoint(di.S_RemoteAddr, di.S_RemotePort).ToString();
					r.Tag = di;
					row_idx++;
				}

				// Second pass: records left after the existing rows run out each get a new row,
				// built with cells in the same column order.
				for (; di_idx < DevicesInfo.Count; )
				{
					//Szukanie filtra w danych systemowych
					MSG_DeviceInfo di;
					bool filterReject;

					do
					{
						di = DevicesInfo[di_idx++];

						filterReject = (mDBfilter != "#") && (mDBfilter != di.S_DBName.ToUpper().Replace("TORLAFEN_", ""));

						if (!filterReject)
						{
							if (mFilterText.Length > 2)
								filterReject = di.S_SerialNumber.ToString().IndexOf(mFilterText, 0) == -1;
						}

						if (!filterReject)
						{
							if (mFilterType != DeviceType.Unknown)
								filterReject = mFilterType != di.DevType;
						}

					} while (filterReject && (di_idx < DevicesInfo.Count));

					if ((di_idx > DevicesInfo.Count) || filterReject)
						break;


					Row r = new Row();
					TableModel1.Rows.Add(r);
					r.Cells.Add(new Cell((row_idx + 1).ToString()));
					r.Cells.Add(new Cell("", GetStatusImage(di.Status)));
					r.Cells.Add(new Cell(di.S_DBName.ToUpper().Replace("TORLAFEN_", "")));
					r.Cells.Add(new Cell(di.S_SerialNumber.ToString()));
					r.Cells.Add(new Cell(GetDeviceType(di.DevType)));
					r.Cells.Add(new Cell("", GetIgnitionImage(di)));
					r.Cells.Add(new Cell(GetFlags(di)));
					// Turns word wrap off for the alarms cell, because binary alarm strings can be
					// long.
					r.Cells.Add(new Cell(GetAlarms(di)) { WordWrap = false });
					r.Cells.Add(new Cell((di.S_LastAlarmsTime == DateTime.MinValue) ? "" : di.S_LastAlarmsTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
					r.Cells.Add(new Cell(di.S_ConnectedTime == DateTime.MinValue ? "" : di.S_ConnectedTime.ToString("yyyy-MM-dd HH:mm:ss")));
					r.Cells.Add(new Cell(di.S_DisconnectedTime == DateTime.MinValue ? "" : di.S_DisconnectedTime.ToString("yyyy-MM-dd HH:mm:ss")));
					r.Cells.Add(new Cell(GetRecordType(di)));
					r.Cells.Add(new Cell((di.S_LastRecordTime == DateTime.MinValue)? "" : di.S_LastRecordTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
					r.Cells.Add(new Cell(di.S_LastReceivingTime == DateTime.MinValue ? "" : di.S_LastReceivingTime.ToString("yyyy-MM-dd HH:mm:ss")));
					r.Cells.Add(new Cell(di.LastErrorCause == DevErrorCause.Unknown ? "" : di.S_LastErrorCause.ToString()));
					r.Cells.Add(new Cell(di.S_ErrorMsg));
					r.Cells.Add(new Cell(di.S_LastErrorTime == DateTime.MinValue ? "" : di.S_LastErrorTime.ToString("yyyy-MM-dd HH:mm:ss")));
					r.Cells.Add(new Cell(new IPEndPoint(di.S_RemoteAddr, di.S_RemotePort).ToString()));
					r.Tag = di;
					row_idx++;
				}

				// Removes rows left over from a longer earlier list, from the end.
				while (TableModel1.Rows.Count > row_idx)
				{
					TableModel1.Rows.RemoveAt(TableModel1.Rows.Count - 1);
				}

				MSG_DeviceInfo selectedItem_new = null;

				if (TableModel1.Selections.SelectedItems.Length > 0)
				{
					selectedItem_new = (MSG_DeviceInfo)TableModel1.Selections.SelectedItems[0].Tag;
				}

				// If the selected row now holds a different device, the selection moves to the row
				// whose database name and serial match the one selected before, and the whole row
				// is selected.
				if ((selectedItem != null) && (selectedItem != selectedItem_new))
				{
					foreach (Row r in TableModel1.Rows)
					{
						MSG_DeviceInfo di = (MSG_DeviceInfo)r.Tag;

						if ((selectedItem.S_DBName == di.S_DBName) && (selectedItem.S_SerialNumber == di.S_SerialNumber))
						{
							TableModel1.Selections.SelectCells(r.Index, 0, r.Index, r.Cells.Count - 1);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps the device state to its icon; states not listed get the Default icon.
		/// </summary>
		private Image GetStatusImage(MSG_DeviceInfo.DevState state)
		{
			switch (state)
			{
				case MSG_DeviceInfo.DevState.DevOnline:
					return Online;

				case MSG_DeviceInfo.DevState.DevDisabledOffline:
					return DisableOffline;

				case MSG_DeviceInfo.DevState.DevDisabledOnline:
					return DisableOnline;

				case MSG_DeviceInfo.DevState.DevOffline:
					return Offline;

				default:
					return Default;
			}
		}

		/// <summary>
		/// IsIgnition gives 1 for the Online icon and 0 for Default; -1 gives a new empty 16x16
		/// bitmap, so the cell looks blank.
		/// </summary>
		private Image GetIgnitionImage(MSG_DeviceInfo di)
		{
			if (IsIgnition(di) == 1)
				return Online;
			
			if (IsIgnition(di) == 0)
				return Default;
			
			return new Bitmap(16, 16);
		}

		/// <summary>
		/// Display names for the type column and the type filter; types not listed show their enum
		/// name.
		/// </summary>
		private string GetDeviceType(DeviceType devType)
		{
			switch (devType)
			{
				case DeviceType.Offline:
					return "Offline";

				case DeviceType.EyeTek_24:
					return "EyeTek 2.4";

				case DeviceType.ML_9600:
					return "9600 (ML 3)";

				case DeviceType.Personal:
					return "Personal";

				case DeviceType.ML_211:
					return "ML-211";

				case DeviceType.EfmRpk:
					return "RPK";

				case DeviceType.EyeTek_CAN2:
					return "EyeTek CAN2";

				case DeviceType.Stepp:
					return "Stepp";

				case DeviceType.EyeTek_520:
					return "EyeTek 310";

				case DeviceType.ML_4v2:
					return "ML 4.2";

				case DeviceType.iTek:
					return "iTek";

				case DeviceType.GosafeTK:
					return "ML 3.5";

				case DeviceType.EyeTek_Spy:
					return "EyeTek Spy";

				case DeviceType.Teltonika:
					return "FMB";

				case DeviceType.ITekV2:
					return "iTek 2.0";

			}

			return devType.ToString();
		}

		/// <summary>
		/// Only GosafeTK has flags: the top 16 bits of S_Alarms are read as EStatusFlags. Example:
		/// 0x0003000000000000 &gt;&gt; 48 gives 3.
		/// </summary>
		private string GetFlags(MSG_DeviceInfo di)
		{
			if (di.DevType == DeviceType.GosafeTK)
				return ((GosafeTKRecord.EStatusFlags)(ushort)(di.S_Alarms >> 48)).ToString();

			return "";
		}

		/// <summary>
		/// Decodes S_Alarms for each device type, either as a flag enum taken from the low bits or
		/// as a binary string of the low 8 or 16 bits. Teltonika and ITekV2 show nothing, and
		/// unlisted types get 16 bits.
		/// </summary>
		private string GetAlarms(MSG_DeviceInfo di)
		{
			switch (di.DevType)
			{
				case DeviceType.Offline:
					return GetBinaryFromLong(di.S_Alarms, 16);

				case DeviceType.EyeTek_24:
					return ((EyeTekOnlineRecord.InputState)(byte)di.S_Alarms).ToString();

				case DeviceType.ML_9600:
					return ((Torlafen.SharedObj.Gosafe.GosafeRecord.FlagType)(uint)di.S_Alarms).ToString();

				case DeviceType.Personal:
					return ((GosafePerRecord.FlagType)(uint)di.S_Alarms).ToString();

				case DeviceType.ML_211:
					return GetBinaryFromLong(di.S_Alarms, 8);

				case DeviceType.EfmRpk:
					return GetBinaryFromLong(di.S_Alarms, 16);

				case DeviceType.EyeTek_CAN2:
					return GetBinaryFromLong(di.S_Alarms, 8);

				case DeviceType.Stepp:
					return ((SteppRecord.FlagType)(byte)di.S_Alarms).ToString();

				case DeviceType.EyeTek_520:
					return GetBinaryFromLong(di.S_Alarms, 8);

				case DeviceType.ML_4v2:
					return GetBinaryFromLong(di.S_Alarms, 8);

				case DeviceType.Teltonika:
					return string.Empty;

				case DeviceType.ITekV2:
					return string.Empty;
			}

			return GetBinaryFromLong(di.S_Alarms, 16);
		}

		/// <summary>
		/// Builds a string of bytesLength characters from the lowest bits of value, one character
		/// per bit, most significant bit first. Example: value 5 with length 8 gives "00000101".
		/// </summary>
		private string GetBinaryFromLong(long value, int bytesLength)
		{
			string retStr = "";

			for (int i = 0; i < bytesLength; i++)
			{
				retStr = (value & 0x01).ToString() + retStr;
				value = value >> 1;
			}

			return retStr;
		}

		/// <summary>
		/// Reads S_LastRecordType as the frame-type enum of each device family; some casts first
		/// cut the value to ushort or byte. Unlisted types show the raw number.
		/// </summary>
		private string GetRecordType(MSG_DeviceInfo di)
		{
			switch (di.DevType)
			{
				case DeviceType.Offline:
					return "";

				case DeviceType.EyeTek_24:
					return ((Torlafen.SharedObj.EyeTekOnline.FrameDataType)di.S_LastRecordType).ToString();

				case DeviceType.ML_9600:
					return ((Torlafen.SharedObj.Gosafe.GosafeFrame.FrameType)di.S_LastRecordType).ToString();

				case DeviceType.Personal:
					return ((GosafePerFrame.FrameType)di.S_LastRecordType).ToString();

				case DeviceType.ML_211:
					return ((InventiaFrame.FrameType)(ushort)di.S_LastRecordType).ToString();

				case DeviceType.EfmRpk:
					return "";

				case DeviceType.EyeTek_CAN2:
					return ((SatDogFrame.FrameType)di.S_LastRecordType).ToString();

				case DeviceType.Stepp:
					return ((SteppFrame.FrameType)di.S_LastRecordType).ToString();

				case DeviceType.EyeTek_520:
					return ((VT300Frame.FrameCmd)(ushort)di.S_LastRecordType).ToString();

				case DeviceType.ML_4v2:
					return ((TelFrame.FrameType)di.S_LastRecordType).ToString();

				case DeviceType.Teltonika:
					return ((Utils.DeviceSharedObj.Teltonika2021.TeltonikaFrame.EFrameType)(byte)di.S_LastRecordType).ToString();

				case DeviceType.ITekV2:
					return ((Utils.DeviceSharedObj.ITekV2.EITekV2FrameType)di.S_LastRecordType).ToString();
			}

			return di.S_LastRecordType.ToString();
		}

		/// <summary>
		/// Returns 1 for ignition on, 0 for off and -1 when the type carries no ignition bit. Each
		/// type tests its own bit of S_Alarms; for example EyeTek_520 tests 0x10, so S_Alarms =
		/// 0x12 gives 1.
		/// </summary>
		private int IsIgnition(MSG_DeviceInfo di)
		{
			switch (di.DevType)
			{
				case DeviceType.Offline:
					return -1;

				case DeviceType.EyeTek_24:
					return ((byte)di.S_Alarms & 0x01) > 0 ? 1 : 0;

				case DeviceType.ML_9600:
					return ((uint)di.S_Alarms & 0x00200000) != 0 ? 1 : 0;

				case DeviceType.Personal:
					return ((uint)di.S_Alarms & 0x00200000) != 0 ? 1 : 0;

				case DeviceType.ML_211:
					return -1; ;

				case DeviceType.EfmRpk:
					return -1;

				case DeviceType.EyeTek_CAN2:
					return ((di.S_Alarms & 0x0010) > 0) ? 1 : 0;

				case DeviceType.Stepp:
					return ((byte)di.S_Alarms & 0x80) > 0 ? 1 : 0;

				case DeviceType.EyeTek_520:
					return ((di.S_Alarms & 0x10) > 0) ? 1 : 0;

				case DeviceType.ML_4v2:
				case DeviceType.GosafeTK:
				case DeviceType.iTek:
				case DeviceType.Teltonika:
				case DeviceType.ITekV2:
					return ((di.S_Alarms & 0x0001) > 0) ? 1 : 0;
			}

			return -1;
		}

		/// <summary>
		/// Rebuilds at most once per timer tick, so many messages arriving close together cause
		/// only one redraw.
		/// </summary>
		private void RefreshTimer_Tick(object sender, EventArgs e)
		{
			if (NeedRefresh)
			{
				RefreshTable();
			}
		}
		#endregion

		/// <summary>
		/// Acts only when XPTable reports the column as Sorted. The index and order are saved for
		/// later batches, and the list is sorted and redrawn right away.
		/// </summary>
		private void DeviceTable_HeaderClick(object sender, HeaderMouseEventArgs e)
		{
			if (e.Column.ColumnState != ColumnState.Sorted)
				return;

			SortColumnNr = e.Index;
			SortOrd = e.Column.SortOrder;

			SortDeviceList();
			RefreshTable();
		}

		/// <summary>
		/// Double-clicking does the same as the source-data menu item for the selected row.
		/// </summary>
		private void DeviceTable_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			OnGetDevDataClick(null, null);
		}

		/// <summary>
		/// Only sends the request; the answer arrives through OnDevInfoMessage.
		/// </summary>
		private void TSB_Refresh_Click(object sender, EventArgs e)
		{
			if (AGS.DiagConn != null)
				AGS.DiagConn.GetDeviceInfoList();
		}

		private void TSCB_FilterDatabase_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Tag is 1 while InitDBFilter fills the combo box, so changes made by code during
			// filling are ignored.
			if ((int)TSCB_FilterDatabase.Tag == 1)
				return;

			// Applies the new filter to the local list first, then passes it on to the server.
			RefreshTable();
			if (AGS.DiagConn == null)
				return;

			// Indexes 0 and 1 are the all-bases entry and the blank entry, so real databases start
			// at index 2 and are sent with the "TORLAFEN_" prefix added back.
			if (TSCB_FilterDatabase.SelectedIndex >= 2)
			{
				AGS.DiagConn.SetDevInfoDBFilter("TORLAFEN_" + TSCB_FilterDatabase.SelectedItem.ToString());
			}
			else
			{
				string bn = AGS.LicenseKey.BaseName;

				if (bn != "Torlafen_AllBases")
				{
					AGS.DiagConn.SetDevInfoDBFilter(bn.ToUpper());
				}
				else
				{
					AGS.DiagConn.SetDevInfoDBFilter("#");
				}
			}
		}

		/// <summary>
		/// Works only when exactly one row is selected; it opens FRMSendData modally for that
		/// device, and any exception ends the handler without a message.
		/// </summary>
		private void OnSendDataMenuClick(object sender, EventArgs e)
		{
			try
			{
				Row[] sr = DeviceTable.SelectedItems;

				if ((sr == null) || (sr.Length != 1))
					return;

				MSG_DeviceInfo di = (MSG_DeviceInfo)sr[0].Tag;

				FRMSendData snd = new FRMSendData();
				snd.SerialNo = di.S_SerialNumber;
				snd.DevType = di.DevType;
				snd.InitContent();
				snd.ShowDialog();
			}
			catch
			{
				return;
			}
		}

		private void OnCopyErrMsgClick(object sender, EventArgs e)
		{
			try
			{
				Row[] sr = DeviceTable.SelectedItems;

				if ((sr == null) || (sr.Length != 1))
					return;

				MSG_DeviceInfo di = (MSG_DeviceInfo)sr[0].Tag;

				// Copies the error text of the single selected row; a failure, such as an empty
				// message, is swallowed.
				Clipboard.SetText(di.S_ErrorMsg);
			}
			catch
			{
				return;
			}
		}

		private void OnGetDevDataClick(object sender, EventArgs e)
		{
			try
			{
				Row[] sr = DeviceTable.SelectedItems;

				if ((sr == null) || (sr.Length != 1))
					return;

				MSG_DeviceInfo di = (MSG_DeviceInfo)sr[0].Tag;

				// These three types are handed to the host form through a form message carrying
				// the record, asking for a modal window. All other types open FRMDeviceData, owned
				// by ParentForm.
				if (di.DevType == DeviceType.iTek || di.DevType == DeviceType.Teltonika || di.DevType == DeviceType.ITekV2)
				{
					FrmDevicesInfo frm = ParentForm as FrmDevicesInfo;

					if (frm.FormMessage != null)
					{
						frm.FormMessage(ParentForm, new FormMessageArgs(0, EFormMessageType.ModalWindow, frm.Info.IdForm, FormMessageArgs.GetId((ushort)Messages.Devices, (ushort)Plugins.Items.FrmDevicesInfo.EFormMsgType.ViewAdvance), di, true));
					}
				}
				else
				{
					FRMDeviceData dd = new FRMDeviceData();

					dd.SerialNo = di.S_SerialNumber;
					dd.DevType = di.DevType;
					dd.InitContent();
					dd.Show(ParentForm);
					// Called after Show, once the window exists.
					dd.InitializeMenuStrip();
				}
			}
			catch (Exception ex)
			{
				// Errors here are logged instead of being silently ignored.
				Logs.Log(Logs.LogLevel.Error, ex);
			}
		}

		private void OnCopySNClick(object sender, EventArgs e)
		{
			try
			{
				Row[] sr = DeviceTable.SelectedItems;

				if ((sr == null) || (sr.Length != 1))
					return;

				MSG_DeviceInfo di = (MSG_DeviceInfo)sr[0].Tag;

				Clipboard.SetText(di.S_SerialNumber.ToString());
			}
			catch
			{
				return;
			}
		}

		/// <summary>
		/// Text of two characters or fewer, after trimming, clears the filter. A redraw is
		/// requested only when the effective filter changes. Example: typing "1", "12", "123"
		/// triggers a redraw only at "123".
		/// </summary>
		private void OnFilterTextChanged(object sender, EventArgs e)
		{
			string newText = TBoxFilter.Text.Trim();

			if (newText.Length <= 2)
			{
                NeedRefresh = mFilterText != "";
                mFilterText = "";
			}
			else
			{
				NeedRefresh = mFilterText != newText;
				mFilterText = newText;
			}
		}

		/// <summary>
		/// Reads the type from the selected DevTypeInfo; the first entry, Unknown, shows all types.
		/// A redraw is requested only when the type changes.
		/// </summary>
		private void OnFilterDevTypeChange(object sender, EventArgs e)
		{
			if (CBoxDevTypes.SelectedIndex == -1)
			{
				mFilterType = DeviceType.Unknown;
			}

			DeviceType newType = ((DevTypeInfo)CBoxDevTypes.SelectedItem).Type;
			NeedRefresh = mFilterType != newType;
			mFilterType = newType;
		}

		/// <summary>
		/// Fills the database combo box. With a single-base license it holds only that base;
		/// otherwise it holds an all-bases entry, a blank entry, and then each database name
		/// without its prefix, with the current database selected. Tag marks the filling so that
		/// the change handler does nothing.
		/// </summary>
		private void InitDBFilter()
		{
			TSCB_FilterDatabase.Tag = 1;
			TSCB_FilterDatabase.Items.Clear();

			int i = 0;

			string bn = AGS.LicenseKey.BaseName;

			if (bn != "Torlafen_AllBases")
			{
				i = TSCB_FilterDatabase.Items.Add(bn.ToUpper().Replace("TORLAFEN_", ""));
				TSCB_FilterDatabase.SelectedIndex = i;
				TSCB_FilterDatabase.Tag = 0;

				return;
			}

			TSCB_FilterDatabase.Items.Add("Wszystkie bazy");
			TSCB_FilterDatabase.Items.Add("");

			List<string> dbList = new List<string>(AGS.SqlConnMgr.GetDatabaseList());

			foreach (string s in dbList)
			{
				// Cuts the first "TORLAFEN_".Length characters of each database name, whatever
				// they are.
				i = TSCB_FilterDatabase.Items.Add(s.Substring("TORLAFEN_".Length).ToUpper());

				if (AGS.CurrentDBName.ToUpper() == s.ToUpper())
				{
					TSCB_FilterDatabase.SelectedIndex = i;
				}
			}

			TSCB_FilterDatabase.Tag = 0;
		}

		private void InitDeviceTypes()
		{
			// The Unknown entry comes first, so index 0 means no type filter; the display names
			// come from GetDeviceType so they match the type column.
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.Unknown, "Wszystkie"));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.Offline, GetDeviceType(DeviceType.Offline)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.EyeTek_24, GetDeviceType(DeviceType.EyeTek_24)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.ML_9600, GetDeviceType(DeviceType.ML_9600)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.EyeTek_Spy, GetDeviceType(DeviceType.EyeTek_Spy)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.Personal, GetDeviceType(DeviceType.Personal)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.GosafeTK, GetDeviceType(DeviceType.GosafeTK)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.ML_211, GetDeviceType(DeviceType.ML_211)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.EfmRpk, GetDeviceType(DeviceType.EfmRpk)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.EyeTek_CAN2, GetDeviceType(DeviceType.EyeTek_CAN2)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.Stepp, GetDeviceType(DeviceType.Stepp)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.ML_4v2, GetDeviceType(DeviceType.ML_4v2)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.EyeTek_520, GetDeviceType(DeviceType.EyeTek_520)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.iTek, GetDeviceType(DeviceType.iTek)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.Teltonika, GetDeviceType(DeviceType.Teltonika)));
			CBoxDevTypes.Items.Add(new DevTypeInfo(DeviceType.ITekV2, GetDeviceType(DeviceType.ITekV2)));

			// Setting the index fires OnFilterDevTypeChange, which starts with no type filter.
			CBoxDevTypes.SelectedIndex = 0;
		}

		/// <summary>
		/// Combo box item that pairs a device type with its label; ToString returns the label, so
		/// the combo box shows it.
		/// </summary>
		class DevTypeInfo
		{
			public string Name;
			public DeviceType Type;

			public DevTypeInfo(DeviceType type, string name)
			{
				Type = type;
				Name = name;
			}

			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// Signature for OnDblClick, which passes a serial number and a device type.
		/// </summary>
		public delegate void DOnDblClick(ulong sn, DeviceType devType);
	}
}
