/*
 * Lets the user view, add and delete notifications for one measure object; a notification fires on
 * vehicle start, vehicle stop or entering an area, and goes by SMS, e-mail or PUSH to a worker.
 * InitContent must run before the form is shown, because OnFormLoad uses the stored id and name to
 * set the title and load the existing list. Adding runs TestData, builds a BaseNoticeSave with its
 * XML params and recipient, saves it, sends a MSG_NewNotice2Req to the server and then prepends a
 * table row. Deleting goes the same way with BaseNoticeDel and MSG_DelNoticeReq, one row at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FentaTo.Communication;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Shared.Communication3;
using Torlafen.DataTypes;
using Torlafen.Utils;
using Torlafen.Maps;
using FentaTo;
using Torlafen.ResData.Properties;
using Torlafen.TrackAreas;
using Torlafen.MapControl;
using Torlafen.MapInterface;

namespace Torlafen.Status
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public class FNotice : Form, ILocalizable
	{
		/// <summary>
		/// Set only by InitContent; used to load the list, read work or location conditions and
		/// fill both server messages.
		/// </summary>
		private int mMeasureObjectID;
		private string mMOName = "";
		/// <summary>
		/// Area picked by either choose dialog; TestData requires it when RBEnterArea is checked,
		/// and an IdArea of 0 marks an address-based area whose details go into the params XML.
		/// </summary>
		private BaseArea mArea;

		private System.ComponentModel.IContainer components;
		private XPTable.Models.Table BrwsTable;
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private XPTable.Models.TableModel TableRows;
		private XPTable.Models.ColumnModel TableColumns;
		private Label LWorker;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBWorkers;
		private TextBox TBoxNumber;
		private TextBox TBoxEmail;
		private GroupBox GroupBoxParams;
		private GroupBox GroupBoxPerson;
		private DevComponents.DotNetBar.ButtonX BtnAdd;
		private CheckBox ChBoxSendEmail;
		private CheckBox ChBoxSendSMS;
		private RadioButton RBVehicleStop;
		private RadioButton RBVehicleStart;
		private Label label2;
		private Label LPeriod;
		private NumericUpDown NPeriod;
		private GroupBox GroupBoxActive;
		private DevComponents.DotNetBar.ButtonX BtnDel;
		private RadioButton RBEnterArea;
		private DevComponents.DotNetBar.ButtonX BtnChooseArea;
		private DevComponents.DotNetBar.ButtonItem BItemChooseArea;
		private DevComponents.DotNetBar.ButtonItem BItemChooseAddress;
		private Label LAreaName;
		private CheckBox ChBoxSendPUSH;	
		

		public FNotice()
		{
			InitializeComponent();
			Localize();
		}
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				// RBEnterArea is formatted with an empty argument because no area is known yet;
				// GetNoticeName fills the same pattern with the real area name for table rows.
				Text = LC.Localizer["StatusMod.NoticeTitle"];
				BtnAdd.Text = LC.Localizer["Common.Button_Add"];
				BtnDel.Text = LC.Localizer["Common.Button_Del"];
				LWorker.Text = LC.Localizer["CardFiles.LabelWorker"];
				ChBoxSendSMS.Text = LC.Localizer["StatusMod.LabelSendSMS"];
				ChBoxSendEmail.Text = LC.Localizer["StatusMod.LabelSendEmail"];
                ChBoxSendPUSH.Text = LC.Localizer["StatusMod.LabelSendPUSH"];
				GroupBoxParams.Text = LC.Localizer["StatusMod.LabelNoticeParams"];
				GroupBoxPerson.Text = LC.Localizer["StatusMod.LabelNoticeRecipient"];
				GroupBoxActive.Text = LC.Localizer["StatusMod.LabelActiveNotice"];
				RBVehicleStart.Text = LC.Localizer["StatusMod.LabelNoticeVehicleStart"];
				RBVehicleStop.Text = LC.Localizer["StatusMod.LabelNoticeVehicleStop"];
				RBEnterArea.Text = String.Format(LC.Localizer["StatusMod.LabelNoticeEnterArea"], "");
				LPeriod.Text = LC.Localizer["StatusMod.LabelNoticePeriod"];
				LAreaName.Text = LC.Localizer["StatusMod.LabelChooseArea"];
				BItemChooseArea.Text = LC.Localizer["StatusMod.LabelChooseArea"];
				BItemChooseAddress.Text = LC.Localizer["StatusMod.LabelChooseAddress"];
				okCancelLogo1.ButtonCancel.Text = LC.Localizer["Common.Button_Close"];
			}
		}
		private void OnFormLoad(object sender, EventArgs e)
		{
			okCancelLogo1.ButtonOK.Visible = false;
			// The title is set here, not in Localize, because mMOName is only known after
			// InitContent, which runs after the constructor.
			Text = LC.Localizer["StatusMod.NoticeTitle"] + " " + mMOName;
			// TBoxEmail starts read-only from the designer, so it gets the read-only color now;
			// TBoxNumber stays editable because ChBoxSendSMS starts checked.
			TBoxEmail.BackColor = AGS.Const.TextBoxBgColor;
			BtnChooseArea.Image = Resources.AreaExist16;
			BItemChooseAddress.Image = Resources.Find16;
			BItemChooseArea.Image = Resources.AreaExist16;
			AddColumns();
			// Workers are loaded before the list, and picking the current user there fires
			// OnWorkerChange, which pre-fills the recipient fields.
			FillCBWorkes();
			SetupNoticeList();
		}

		private void OnRBEnterAreaCheckedChange(object sender, EventArgs e)
		{
			BtnChooseArea.Enabled = RBEnterArea.Checked;
		}
		/// <summary>
		/// Both BtnChooseArea and its BItemChooseArea sub-item are wired to this handler. A
		/// cancelled dialog leaves the earlier mArea and label in place.
		/// </summary>
		private void OnBtnChooseAreaClick(object sender, EventArgs e)
		{
			FChoiceArea fAreas = new FChoiceArea(false);
			if (fAreas.ShowDialog(this) == DialogResult.OK)
			{
				mArea = fAreas.Area;
				LAreaName.Text = mArea.Name;
			}
			fAreas = null;			
			GC.Collect();
		}
		private void OnBItemChooseAddressClick(object sender, EventArgs e)
		{
			FNewAddressArea fNewAddress = new FNewAddressArea(true);
			if (fNewAddress.ShowDialog(this) == DialogResult.OK)
			{
				mArea = fNewAddress.Area;
				LAreaName.Text = mArea.Name;
			}
		}
		private void OnSendSMSCheckedChange(object sender, EventArgs e)
		{
			// The field is locked when SMS is unchecked, so GetRecipients only reads a number the
			// user could edit.
			TBoxNumber.ReadOnly = !ChBoxSendSMS.Checked;
			if (TBoxNumber.ReadOnly) 
			{
				TBoxNumber.BackColor = AGS.Const.TextBoxBgColor;
			}
			else TBoxNumber.BackColor = System.Drawing.SystemColors.Window;
		}
		private void OnSendEmailCheckedChange(object sender, EventArgs e)
		{
			TBoxEmail.ReadOnly = !ChBoxSendEmail.Checked;
			if (TBoxEmail.ReadOnly)
			{
				TBoxEmail.BackColor = AGS.Const.TextBoxBgColor;
			}
			else TBoxEmail.BackColor = System.Drawing.SystemColors.Window;
		}
		/// <summary>
		/// PUSH needs a selected worker because the recipient's IDPerson comes from the combo box,
		/// so with no selection the box is cleared and disabled. Setting the SMS and e-mail check
		/// boxes fires their CheckedChanged handlers, which unlock or lock the matching text boxes.
		/// </summary>
		private void OnWorkerChange(object sender, EventArgs e)
		{
			if (CBWorkers.SelectedIndex == -1)
			{
				ChBoxSendPUSH.Enabled = false;
				ChBoxSendPUSH.Checked = false;
				return;
			}

			ChBoxSendPUSH.Enabled = true;
			WorkerCacheObj worker = (WorkerCacheObj)CBWorkers.SelectedItem;
			TBoxNumber.Text = worker.CellPhone;
			TBoxEmail.Text = worker.Email;
			ChBoxSendEmail.Checked = !String.IsNullOrEmpty(worker.Email);
			ChBoxSendSMS.Checked = !String.IsNullOrEmpty(worker.CellPhone);
		}
		private void OnBtnAddClick(object sender, EventArgs e)
		{
			//First check the filled fields- call, email or an address 
			if (!TestData()) 
			{
				return;
			}
			// Checked before anything is saved, so a disconnected client stores nothing.
			if (!AGS.CliConn.IsConnected)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["Messages.Error"]);
				return;
			}
			BaseNoticeSave noticeSave = new BaseNoticeSave();
			noticeSave.CreateTime = AGS.Servers.NowUTC;
			// NowUTC yields DateTime.MinValue when server time is unavailable; the local UTC clock
			// is then used and the fallback is logged.
			if (noticeSave.CreateTime == DateTime.MinValue)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, "FNotice: for sending notification can't get Time from server");
				noticeSave.CreateTime = DateTime.UtcNow;
			}
			noticeSave.IdMeasureObject = mMeasureObjectID;
			noticeSave.IdUser = AGS.Glob.User.IdUser;
			// NPeriod is limited to 1–240 with a default of 12; the list shows it as hours, e.g.
			// "12 h".
			noticeSave.Period = Convert.ToInt32(NPeriod.Value);
			noticeSave.State = 1;
			noticeSave.Type = GetNoticeType();
			noticeSave.Recipients.Add(GetRecipients());
			noticeSave.Params = GetParams((NoticeType)noticeSave.Type);
			// GetParams returns null after a setup method has already shown an error or logged an
			// exception, so the add stops without a further message.
			if (noticeSave.Params == null)
			{
				return;
			}
			if (noticeSave.Save())
			{
				// Runs after Save, so the recipients' PUSH tokens are read before they are copied
				// into the message below.
				noticeSave.SetPushTokens();
				//function send notification_add to the server
				MSG_NewNotice2Req msgReq = new MSG_NewNotice2Req();
				msgReq.S_CreationTime = noticeSave.CreateTime;
				msgReq.S_MeasureObjectID = mMeasureObjectID;
				msgReq.S_NotificationID = noticeSave.IdNotification;
				msgReq.S_NotifiType = noticeSave.Type;
				msgReq.S_Params = noticeSave.Params;
				msgReq.S_Period = noticeSave.Period;
				msgReq.S_State = noticeSave.State;
				foreach (NoticeRecipient nRe in noticeSave.Recipients)
				{
					MSG_NoticeRecipient2 r = new MSG_NoticeRecipient2();
					r.S_CellPhone = nRe.CellPhone;
					r.S_IdRecipient = nRe.IdRecipient;
					r.S_Mail = nRe.Mail;
					r.S_MsgType = nRe.MsgType;
					r.S_IDPerson = nRe.IDPerson;
					foreach (string token in nRe.PUSHTokens)
					{
						r.S_PUSHTokens.Add(new MSG_PUSHToken
							{
								S_Token = token,
								S_DeviceType = String.Empty 
							});
					}
					msgReq.S_Recipients.Add(r);
				}
				MSG_NewNoticeReply msgRep = (MSG_NewNoticeReply)AGS.CliConn.SendMsg(msgReq, typeof(MSG_NewNoticeReply));
				// A null or failed reply is only logged; the notice stays saved and is still added
				// to the table.
				if (msgRep == null || !msgRep.S_Status)
				{
					FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error,
						"Fail to send notification msg {0} type {1}", 
						mMeasureObjectID, noticeSave.Type);                    
                }                
				AddToList(noticeSave);
			}
		}
		private void OnSelectedNotifiChange(object sender, XPTable.Events.SelectionEventArgs e)
		{
			// A selection of two or more leaves BtnDel as it was; OnBtnDelClick checks for exactly
			// one selected row itself.
			if (e.NewSelectedIndicies == null || e.NewSelectedIndicies.Length == 0)
			{
				BtnDel.Enabled = false;
				return;
			}
			if (e.NewSelectedIndicies.Length == 1)
			{
				BtnDel.Enabled = true;
			}
		}
		//Note we can only delete notification one at a time
		private void OnBtnDelClick(object sender, EventArgs e)
		{
			if (BrwsTable.SelectedItems.Length != 1) return;
			if (TorlafenMessageBox.Show(LC.Localizer["StatusMod.DelNotifiQuery"],
				LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.No)
			{
				return;
			}
			// The row's Tag is the BaseNotice that AddToList stored.
			BaseNotice bNotice = (BaseNotice)BrwsTable.SelectedItems[0].Tag;
			BaseNoticeDel delNotif = new BaseNoticeDel();
			// The server message is sent and the row removed only after Delete succeeds; a failed
			// server reply is logged and the row is removed anyway.
			if (delNotif.Delete(bNotice.IdNotification))
			{
				//send to the server msg "delete notification"
				MSG_DelNoticeReq delMsgReq = new MSG_DelNoticeReq();
				delMsgReq.S_MeasureObjectID = mMeasureObjectID;
				delMsgReq.S_NotificationID = bNotice.IdNotification;
				MSG_DelNoticeReply delMsgRep = (MSG_DelNoticeReply)AGS.CliConn.SendMsg(delMsgReq, typeof(MSG_DelNoticeReply));
				if (delMsgRep == null || !delMsgRep.S_Status)
				{
					FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error,
						"Fail to send delete notification msg for ID = {0}", bNotice.IdNotification);
				}
				BrwsTable.BeginUpdate();
				BrwsTable.TableModel.Rows.Remove(BrwsTable.SelectedItems[0]);
				BrwsTable.EndUpdate();
			}
		}

		/// <summary>
		/// The values match the NoticeType cast in GetParams and GetNoticeName. Zero comes back
		/// only when no radio button is checked; the designer checks RBVehicleStart, and GetParams
		/// has no case for it.
		/// </summary>
		private byte GetNoticeType()
		{
			if (RBVehicleStart.Checked) return 1;
			if (RBVehicleStop.Checked) return 2;
			if (RBEnterArea.Checked) return 3;
			return 0;
		}
		private NoticeRecipient GetRecipients()
		{
			NoticeRecipient recipient = new NoticeRecipient();
			if (ChBoxSendSMS.Checked)
			{
				// The stored number is digits only, with a leading "48" dropped from 11-digit
				// numbers, so "+48 601 234 567" is saved as "601234567".
				string cellPhone = PreparePhone(TBoxNumber.Text.Trim());
				if (cellPhone.Length == 11 && cellPhone.IndexOf("48") == 0)
				{
					cellPhone = cellPhone.Substring(2);
				}
				recipient.CellPhone = cellPhone;
				// MsgType is a bit set: 1 e-mail, 2 SMS, 8 PUSH. With SMS and e-mail checked it is
				// 3; the list-building GetRecipients overload decodes the same bits.
				recipient.MsgType |= 2;
			}
			if (ChBoxSendEmail.Checked)
			{
				recipient.Mail = TBoxEmail.Text.Trim();
				recipient.MsgType |= 1;
			}
			if (ChBoxSendPUSH.Checked)
			{
				recipient.MsgType |= 8;
			}
			if (CBWorkers.SelectedIndex != -1)
			{
				// The worker's Index is the same kind of id as AGS.Glob.User.IdUser, which
				// FillCBWorkes compares it with.
				recipient.IDPerson = ((WorkerCacheObj)CBWorkers.SelectedItem).Index;
			}
			return recipient;
		}
		//call this only after the params are tested
		private string GetParams(NoticeType type)
		{
			// Each setup method writes its nodes into this document. Its root XML is the Params
			// string saved with the notice and sent to the server.
			XMLDocSupport xDoc = new XMLDocSupport("Params");
			xDoc.InitDocument();
			switch (type)
			{
				case NoticeType.OnStartMove: if (!SetupVehicleStartParams(xDoc)) return null;
					break;
				case NoticeType.OnStopMove: if (!SetupVehicleStopParams(xDoc)) return null;
					break;
				case NoticeType.OnEnterArea: if (!SetupEnterAreaParams(xDoc)) return null;
					break;
			}
			return xDoc.DocumentRootXML;
		}
		private bool SetupVehicleStartParams(XMLDocSupport par)
		{
			try
			{
				BaseNoticeRead bnr = new BaseNoticeRead();
				NoticeWorkCond wCond = bnr.GetWorkCOnditions(mMeasureObjectID);
				if (wCond == null)
				{
					TorlafenMessageBox.Show(LC.Localizer["StatusMod.NoVehicleWorkAggregation"],
						 LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				// The start condition is stored unchanged: the parameter id, its comparison sign
				// and threshold value.
				par.PutValue("/IDParam", wCond.ParamID);
				par.PutValue("/Sign", (int)wCond.Sign);
				par.PutValue("/Value", Convert.ToDouble(wCond.Value));
			}
			catch (Exception e)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
				return false;
			}
			return true;
		}
		private bool SetupVehicleStopParams(XMLDocSupport par)
		{
			try
			{
				BaseNoticeRead bnr = new BaseNoticeRead();
				NoticeWorkCond wCond = bnr.GetWorkCOnditions(mMeasureObjectID);
				if (wCond == null)
				{
					TorlafenMessageBox.Show(LC.Localizer["StatusMod.NoVehicleWorkAggregation"],
						 LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				par.PutValue("/IDParam", wCond.ParamID);
				// The stop condition uses the same parameter and threshold as the start condition
				// but negates the sign, e.g. GT becomes LE. An unknown sign throws here, is logged
				// by the catch, and the add stops.
				par.PutValue("/Sign", (int)GetOpositeSign(wCond.Sign));
				par.PutValue("/Value", Convert.ToDouble(wCond.Value));
			}
			catch (Exception e)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
				return false;
			}
			return true;
		}
		private bool SetupEnterAreaParams(XMLDocSupport par)
		{
			try
			{
				BaseNoticeRead bnr = new BaseNoticeRead();
				// Area notices read the object's location condition, not its work condition, so
				// they need a location parameter.
				NoticeWorkCond wCond = bnr.GetLocationCond(mMeasureObjectID);
				if (wCond == null)
				{					
					TorlafenMessageBox.Show(LC.Localizer["StatusMod.NoVehicleLocation"],
						 LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				par.PutValue("/IDParam", wCond.ParamID);
				// A fixed sign value 6 is written for area notices instead of one from the
				// condition.
				par.PutValue("/Sign", 6);
				par.PutValue("/Value", mArea.IdArea.Value);

				// With IdArea 0, the area exists only in this notice, so its name, address and the
				// first two points of PointList are stored. GetAreaName reads /AreaName back for
				// such notices.
				if (mArea.IdArea.Value == 0)
				{
					par.PutValue("/AreaName", mArea.Name);
					par.PutValue("/Address", mArea.Info);
					par.PutValue("/P1/Latitude", ((PositionPoint)mArea.PointList[0]).Latitude);
					par.PutValue("/P1/Longitude", ((PositionPoint)mArea.PointList[0]).Longitude);
					par.PutValue("/P2/Latitude", ((PositionPoint)mArea.PointList[1]).Latitude);
					par.PutValue("/P2/Longitude", ((PositionPoint)mArea.PointList[1]).Longitude);
				}				
			}
			catch (Exception e)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Maps each BoolSign to its logical negation, so x GT v turns into x LE v, and EQ into NE.
		/// </summary>
		private BoolSign GetOpositeSign(BoolSign sign)
		{
			switch (sign)
			{
				case BoolSign.LE: return BoolSign.GT;
				case BoolSign.LT: return BoolSign.GE;
				case BoolSign.GE: return BoolSign.LT;
				case BoolSign.GT: return BoolSign.LE;
				case BoolSign.EQEq: return BoolSign.NEEq;
				case BoolSign.EQ: return BoolSign.NE;
				case BoolSign.NE: return BoolSign.EQ;
				case BoolSign.NEEq: return BoolSign.EQEq;
				default: throw new Exception("Unknown agregation sign");
			}
		}

		/// <summary>
		/// Initializes content of a made static data query form by set a parameters
		/// - ID measure object and a correct title
		/// </summary>
		/// <param name="idMo">ID measur object</param>
		/// <param name="name">name ID measure object</param>
		public void InitContent(int idMo, string name)
		{
			mMeasureObjectID = idMo;
			mMOName = name;
		}
		///<summary>
		///Fills Workers Combo box
		///</summary>
		///<remarks>
		///all workers who are not archived are listed 
		///the current user is highlighted
		///</remarks>
		private void FillCBWorkes()
		{
			// CBWorkers is Sorted, so indexes are only known after all items are added, which is
			// why the current user is searched in a separate loop.
			CBWorkers.Items.Clear();
			CBWorkers.Text = "";
			WorkersCache workers = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
			if (workers == null) return;
			foreach (WorkerCacheObj _w in workers.Items)
			{
				if (!_w.IsArchived)
				{
					CBWorkers.Items.Add(_w);
				}
			}
			//Find the current user if there is one in list
			//and set it up as s default value
			for (int i = 0; i < CBWorkers.Items.Count; i++)
			{
				// When the current user is found, setting SelectedIndex fires OnWorkerChange; when
				// not found, the combo box stays empty and PUSH stays disabled.
				if (((WorkerCacheObj)CBWorkers.Items[i]).Index == AGS.Glob.User.IdUser)
				{
					CBWorkers.SelectedIndex = i;
					break;
				}
			}
		}
		private void AddColumns()
		{
			// Overrides the designer's row height of 18 to make room for word-wrapped cells. If
			// the localizer is missing, no columns are added.
			TableRows.RowHeight = 34;
			if (LC.Localizer == null) return;
			XPTable.Models.Column column = new XPTable.Models.TextColumn(LC.Localizer["StatusMod.NoticeType"], 125);
			column.Sortable = false;
			TableColumns.Columns.Add(column);

			column = new XPTable.Models.UTCColumn(LC.Localizer["StatusMod.NoticeCreated"], 70);
			column.Sortable = false;
			((XPTable.Models.UTCColumn)column).Format = "yyyy-MM-dd HH:mm:ss";
			column.Alignment = XPTable.Models.ColumnAlignment.Center;
			TableColumns.Columns.Add(column);


			column = new XPTable.Models.TextColumn(LC.Localizer["StatusMod.NoticePeriod"], 65);
			column.Sortable = false;
			TableColumns.Columns.Add(column);
            
			column = new XPTable.Models.TextColumn(LC.Localizer["StatusMod.CretaedBy"], 120);
			column.Sortable = false;
			TableColumns.Columns.Add(column);

			column = new XPTable.Models.TextColumn(LC.Localizer["StatusMod.NoticeRecipient"], 160);
			column.Sortable = false;
			TableColumns.Columns.Add(column);
            
		}
		private void SetupNoticeList()
		{
			BrwsTable.BeginUpdate();
			TableRows.Rows.Clear();
			BrwsTable.EndUpdate();
			// The worker cache is refreshed before rows are built, because GetWorker and the
			// recipient text look names up in it.
			AGS.CacheMgr.RefreshCache(CardFiles.Workers);
			BaseNoticeRead bnr = new BaseNoticeRead();
			List<BaseNotice> lList = bnr.GetNoticeList(mMeasureObjectID);
			if (lList == null) return;
			foreach (BaseNotice notice in lList)
			{
				AddToList(notice);
			}
		}
		private void AddToList(BaseNotice n)
		{
			XPTable.Models.CellStyle grayStyle = new XPTable.Models.CellStyle();
			grayStyle.WordWrap = true;
			grayStyle.Padding = new XPTable.Models.CellPadding(1, 1, 1, 1);// left, top, right, bottom
			BrwsTable.BeginUpdate();
			XPTable.Models.Row row = new XPTable.Models.Row();
			row.Cells.Add(new XPTable.Models.Cell(GetNoticeName(n), grayStyle));
			row.Cells.Add(new XPTable.Models.Cell(n.CreateTime, grayStyle));
			row.Cells.Add(new XPTable.Models.Cell(String.Format("{0} h", n.Period), grayStyle));            
			row.Cells.Add(new XPTable.Models.Cell(GetWorker(n.IdUser), grayStyle));            
			row.Cells.Add(new XPTable.Models.Cell(GetRecipients(n.Recipients), grayStyle));
			row.Tag = n;
			// Inserting at index 0 puts each new row on top. The initial load therefore shows the
			// list in reverse of the order GetNoticeList returns.
			TableRows.Rows.Insert(0, row);
			BrwsTable.EndUpdate();
		}
		private string GetNoticeName(BaseNotice n)
		{
			switch ((NoticeType)n.Type)
			{
				case NoticeType.OnStartMove: return LC.Localizer["StatusMod.LabelNoticeVehicleStart"];
				case NoticeType.OnStopMove: return LC.Localizer["StatusMod.LabelNoticeVehicleStop"];
				// The area name is pulled out of the stored params XML and substituted into the
				// localized enter-area label.
				case NoticeType.OnEnterArea: return String.Format(LC.Localizer["StatusMod.LabelNoticeEnterArea"], GetAreaName(n.Params));
				default: return "";
			}
		}
		private string GetAreaName(string par)
		{
			try
			{
				XMLDocSupport xDoc = new XMLDocSupport("Params");
				xDoc.LoadXML(par);
				// A nonzero /Value is an area id looked up in the area cache; 0 means the name is
				// stored in the params. A missing cache or area, or any parse error, gives an
				// empty name, so the row still shows.
				int idArea = xDoc.GetValue("/Value", 0);
				if (idArea != 0)
				{
					AreaCache areas = AGS.CacheMgr.GetCache(CardFiles.AreaListEdit) as AreaCache;
					if (areas == null) return "";
					AreaObj area = areas.TryGetItem(idArea);
					if (area == null) return "";
					return area.Name;
				}
				else
				{
					return xDoc.GetValue("/AreaName","");
				}
			}
			catch (Exception e)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
				return "";
			}
		}
		private string GetWorker(int idUser)
		{
			return AGS.GetWorkerNameFromCache(EWorkerNameFormat.LastNameFirstInitial, idUser);
		}
		private string GetRecipients(List<NoticeRecipient> list)
		{
			StringBuilder retStr = new StringBuilder();
			foreach (NoticeRecipient r in list)
			{
				if ((r.MsgType & 2) == 2)
				{
					if (retStr.Length > 0)
					{
						retStr.Append(", ");
					}
					retStr.Append(r.CellPhone);
				}
				if ((r.MsgType & 1) == 1)
				{
					if (retStr.Length > 0)
					{
						retStr.Append(", ");
					}
					retStr.Append(r.Mail);
				}
				if ((r.MsgType & 8) == 8)
				{
					if (retStr.Length > 0)
					{
						retStr.Append(", ");
					}
					retStr.Append("PUSH");
					WorkersCache cacheWorkers = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
					if (cacheWorkers != null)
					{
						WorkerCacheObj person = cacheWorkers.TryGetItem(r.IDPerson);
						if (person != null)
						{
							retStr.AppendFormat("({0} {1})", person.Name, person.LastName);
						}
					}
				}
			}
			return retStr.ToString();
		}

		private bool TestData()
		{
			// Checks run in a fixed order and stop at the first failure, each with its own
			// message.
			if (!ChBoxSendEmail.Checked && !ChBoxSendSMS.Checked && !ChBoxSendPUSH.Checked)
			{
				TorlafenMessageBox.Show(LC.Localizer["StatusMod.NoticeMustHaveRecipient"],
					LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			if (ChBoxSendSMS.Checked)
			{
				string cellPhone = TBoxNumber.Text.Trim();
				if (String.IsNullOrEmpty(cellPhone) || !IsCorrect(cellPhone))
				{
					TorlafenMessageBox.Show(LC.Localizer["StatusMod.NumberIncorect"],
					LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				// IsCorrect has already passed, so the number here has 9 or 11 digits.
				if (!TestCountry(cellPhone))
				{
					TorlafenMessageBox.Show(LC.Localizer["StatusMod.CountryPrefixFail"],
						 LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
			}
			if (ChBoxSendEmail.Checked)
			{
				string eMail = TBoxEmail.Text.Trim();
				if (String.IsNullOrEmpty(eMail) || !IsEmailCorrect(eMail))
				{
					TorlafenMessageBox.Show(LC.Localizer["StatusMod.EmailIncorect"],
					LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
			}
			// An area is required only for the enter-area type; a chosen area stays in mArea if
			// the user later switches to another type.
			if (RBEnterArea.Checked && mArea == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["StatusMod.ChooseNoticeArea"],
					LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			return true;
		}
		/// <summary>
		/// http://en.wikipedia.org/wiki/E-mail_address
		/// </summary>
		private bool IsEmailCorrect(string email)
		{
			//must have at least one '@'
			//and at least 1 character before @ 
			//at least one '.' after @ with two character at least
			int index = email.IndexOf('@');
			int lastIndx = email.LastIndexOf('.');
			if (index == -1 || index >= lastIndx - 1 || lastIndx >= email.Length - 2)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Accepts only digits, spaces and '+'. After stripping, the number must have 9 or 11
		/// digits, and its first digit after any two-digit country prefix must be 5 to 8.
		/// </summary>
		private bool IsCorrect(string num)
		{
			char[] chars = num.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Spaces and '+' are skipped here; any other non-digit, such as '-' or '(',
				// rejects the number.
				if (chars[i] != ' ' && chars[i] != '+')
				{
					if (chars[i] < '0' || chars[i] > '9')
					{
						return false;
					}
				}
			}
			num = PreparePhone(num);
			if (num.Length != 9 && num.Length != 11) return false;
			// For 11 digits, the first two digits are treated as the prefix; TestCountry
			// separately checks what that prefix is.
			if (num.Length == 11) num = num.Substring(2);
			if (num[0] < '5' || num[0] == '9') return false; //UMTS
			return true;
		}

		private string PreparePhone(string num)
		{
			// Keeps only the digits 0–9, so "+48 601 234 567" becomes "48601234567". Building the
			// string char by char is fine for TBoxNumber's 16-character limit.
			string number = "";
			char[] chars = num.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] >= '0' && chars[i] <= '9')
				{
					number += chars[i];
				}
			}
			return number;
		}
		//Current plc gsm modem works only in Poland
		//so we just have to detect dialling that case
		//and it is when there are 11 digits in number and number is not started with 48
		private bool TestCountry(string num)
		{
			string number = PreparePhone(num);
			// Nine-digit numbers always pass; an 11-digit number passes only when it starts with
			// "48".
			if (number.Length == 11 && number.IndexOf("48") != 0) return false;
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components; the child controls are disposed by the
			// base Form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: NPeriod is bounded 1–240 with default 12, RBVehicleStart and
		/// ChBoxSendSMS start checked, and TBoxEmail, BtnChooseArea, BtnDel and ChBoxSendPUSH start
		/// disabled or read-only until their handlers change them.
		/// </summary>
		private void InitializeComponent()
		{
			this.BrwsTable = new XPTable.Models.Table();
			this.TableColumns = new XPTable.Models.ColumnModel();
			this.TableRows = new XPTable.Models.TableModel();
			this.LWorker = new System.Windows.Forms.Label();
			this.CBWorkers = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.TBoxNumber = new System.Windows.Forms.TextBox();
			this.TBoxEmail = new System.Windows.Forms.TextBox();
			this.GroupBoxParams = new System.Windows.Forms.GroupBox();
			this.LAreaName = new System.Windows.Forms.Label();
			this.BtnChooseArea = new DevComponents.DotNetBar.ButtonX();
			this.BItemChooseArea = new DevComponents.DotNetBar.ButtonItem();
			this.BItemChooseAddress = new DevComponents.DotNetBar.ButtonItem();
			this.RBEnterArea = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.LPeriod = new System.Windows.Forms.Label();
			this.NPeriod = new System.Windows.Forms.NumericUpDown();
			this.RBVehicleStop = new System.Windows.Forms.RadioButton();
			this.RBVehicleStart = new System.Windows.Forms.RadioButton();
			this.GroupBoxPerson = new System.Windows.Forms.GroupBox();
			this.ChBoxSendPUSH = new System.Windows.Forms.CheckBox();
			this.ChBoxSendEmail = new System.Windows.Forms.CheckBox();
			this.ChBoxSendSMS = new System.Windows.Forms.CheckBox();
			this.BtnAdd = new DevComponents.DotNetBar.ButtonX();
			this.GroupBoxActive = new System.Windows.Forms.GroupBox();
			this.BtnDel = new DevComponents.DotNetBar.ButtonX();
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).BeginInit();
			this.GroupBoxParams.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NPeriod)).BeginInit();
			this.GroupBoxPerson.SuspendLayout();
			this.GroupBoxActive.SuspendLayout();
			this.SuspendLayout();
			// 
			// BrwsTable
			// 
			this.BrwsTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.BrwsTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.BrwsTable.ColumnModel = this.TableColumns;
			this.BrwsTable.FullRowSelect = true;
			this.BrwsTable.GridLines = XPTable.Models.GridLines.Both;
			this.BrwsTable.Location = new System.Drawing.Point(9, 19);
			this.BrwsTable.Name = "BrwsTable";
			this.BrwsTable.NoItemsText = "";
			this.BrwsTable.Size = new System.Drawing.Size(599, 151);
			this.BrwsTable.TabIndex = 0;
			this.BrwsTable.TableModel = this.TableRows;
			this.BrwsTable.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnSelectedNotifiChange);
			// 
			// TableColumns
			// 
			this.TableColumns.HeaderHeight = 32;
			// 
			// TableRows
			// 
			this.TableRows.RowHeight = 18;
			// 
			// LWorker
			// 
			this.LWorker.AutoSize = true;
			this.LWorker.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LWorker.Location = new System.Drawing.Point(12, 21);
			this.LWorker.Name = "LWorker";
			this.LWorker.Size = new System.Drawing.Size(35, 13);
			this.LWorker.TabIndex = 0;
			this.LWorker.Text = "label3";
			this.LWorker.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CBWorkers
			// 
			this.CBWorkers.DisplayMember = "Text";
			this.CBWorkers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBWorkers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBWorkers.FormattingEnabled = true;
			this.CBWorkers.ItemHeight = 17;
			this.CBWorkers.Location = new System.Drawing.Point(15, 37);
			this.CBWorkers.Name = "CBWorkers";
			this.CBWorkers.Size = new System.Drawing.Size(190, 23);
			this.CBWorkers.Sorted = true;
			this.CBWorkers.TabIndex = 1;
			this.CBWorkers.SelectedIndexChanged += new System.EventHandler(this.OnWorkerChange);
			// 
			// TBoxNumber
			// 
			this.TBoxNumber.Location = new System.Drawing.Point(15, 88);
			this.TBoxNumber.MaxLength = 16;
			this.TBoxNumber.Name = "TBoxNumber";
			this.TBoxNumber.Size = new System.Drawing.Size(190, 20);
			this.TBoxNumber.TabIndex = 3;
			// 
			// TBoxEmail
			// 
			this.TBoxEmail.Location = new System.Drawing.Point(15, 138);
			this.TBoxEmail.MaxLength = 149;
			this.TBoxEmail.Name = "TBoxEmail";
			this.TBoxEmail.ReadOnly = true;
			this.TBoxEmail.Size = new System.Drawing.Size(190, 20);
			this.TBoxEmail.TabIndex = 5;
			// 
			// GroupBoxParams
			// 
			this.GroupBoxParams.Controls.Add(this.LAreaName);
			this.GroupBoxParams.Controls.Add(this.BtnChooseArea);
			this.GroupBoxParams.Controls.Add(this.RBEnterArea);
			this.GroupBoxParams.Controls.Add(this.label2);
			this.GroupBoxParams.Controls.Add(this.LPeriod);
			this.GroupBoxParams.Controls.Add(this.NPeriod);
			this.GroupBoxParams.Controls.Add(this.RBVehicleStop);
			this.GroupBoxParams.Controls.Add(this.RBVehicleStart);
			this.GroupBoxParams.Location = new System.Drawing.Point(12, 12);
			this.GroupBoxParams.Name = "GroupBoxParams";
			this.GroupBoxParams.Size = new System.Drawing.Size(250, 191);
			this.GroupBoxParams.TabIndex = 0;
			this.GroupBoxParams.TabStop = false;
			this.GroupBoxParams.Text = "groupBox1";
			// 
			// LAreaName
			// 
			this.LAreaName.Location = new System.Drawing.Point(76, 90);
			this.LAreaName.Name = "LAreaName";
			this.LAreaName.Size = new System.Drawing.Size(168, 23);
			this.LAreaName.TabIndex = 7;
			this.LAreaName.Text = "-";
			this.LAreaName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BtnChooseArea
			// 
			this.BtnChooseArea.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnChooseArea.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnChooseArea.Enabled = false;
			this.BtnChooseArea.Location = new System.Drawing.Point(35, 88);
			this.BtnChooseArea.Name = "BtnChooseArea";
			this.BtnChooseArea.Size = new System.Drawing.Size(35, 27);
			this.BtnChooseArea.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnChooseArea.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
			this.BItemChooseArea,
			this.BItemChooseAddress});
			this.BtnChooseArea.TabIndex = 6;
			this.BtnChooseArea.Click += new System.EventHandler(this.OnBtnChooseAreaClick);
			// 
			// BItemChooseArea
			// 
			this.BItemChooseArea.GlobalItem = false;
			this.BItemChooseArea.Name = "BItemChooseArea";
			this.BItemChooseArea.Text = "--Wybierz obszar";
			this.BItemChooseArea.Click += new System.EventHandler(this.OnBtnChooseAreaClick);
			// 
			// BItemChooseAddress
			// 
			this.BItemChooseAddress.GlobalItem = false;
			this.BItemChooseAddress.Name = "BItemChooseAddress";
			this.BItemChooseAddress.Text = "--Wybierz adres";
			this.BItemChooseAddress.Click += new System.EventHandler(this.OnBItemChooseAddressClick);
			// 
			// RBEnterArea
			// 
			this.RBEnterArea.AutoSize = true;
			this.RBEnterArea.Location = new System.Drawing.Point(17, 67);
			this.RBEnterArea.Name = "RBEnterArea";
			this.RBEnterArea.Size = new System.Drawing.Size(85, 17);
			this.RBEnterArea.TabIndex = 2;
			this.RBEnterArea.TabStop = true;
			this.RBEnterArea.Text = "radioButton3";
			this.RBEnterArea.UseVisualStyleBackColor = true;
			this.RBEnterArea.CheckedChanged += new System.EventHandler(this.OnRBEnterAreaCheckedChange);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(220, 141);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(13, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "h";
			// 
			// LPeriod
			// 
			this.LPeriod.AutoSize = true;
			this.LPeriod.Location = new System.Drawing.Point(14, 139);
			this.LPeriod.Name = "LPeriod";
			this.LPeriod.Size = new System.Drawing.Size(35, 13);
			this.LPeriod.TabIndex = 4;
			this.LPeriod.Text = "label1";
			// 
			// NPeriod
			// 
			this.NPeriod.Location = new System.Drawing.Point(148, 138);
			this.NPeriod.Maximum = new decimal(new int[] {
			240,
			0,
			0,
			0});
			this.NPeriod.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.NPeriod.Name = "NPeriod";
			this.NPeriod.Size = new System.Drawing.Size(66, 20);
			this.NPeriod.TabIndex = 3;
			this.NPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NPeriod.Value = new decimal(new int[] {
			12,
			0,
			0,
			0});
			// 
			// RBVehicleStop
			// 
			this.RBVehicleStop.AutoSize = true;
			this.RBVehicleStop.Location = new System.Drawing.Point(17, 44);
			this.RBVehicleStop.Name = "RBVehicleStop";
			this.RBVehicleStop.Size = new System.Drawing.Size(85, 17);
			this.RBVehicleStop.TabIndex = 1;
			this.RBVehicleStop.TabStop = true;
			this.RBVehicleStop.Text = "radioButton2";
			this.RBVehicleStop.UseVisualStyleBackColor = true;
			// 
			// RBVehicleStart
			// 
			this.RBVehicleStart.AutoSize = true;
			this.RBVehicleStart.Checked = true;
			this.RBVehicleStart.Location = new System.Drawing.Point(17, 21);
			this.RBVehicleStart.Name = "RBVehicleStart";
			this.RBVehicleStart.Size = new System.Drawing.Size(85, 17);
			this.RBVehicleStart.TabIndex = 0;
			this.RBVehicleStart.TabStop = true;
			this.RBVehicleStart.Text = "radioButton1";
			this.RBVehicleStart.UseVisualStyleBackColor = true;
			// 
			// GroupBoxPerson
			// 
			this.GroupBoxPerson.Controls.Add(this.ChBoxSendPUSH);
			this.GroupBoxPerson.Controls.Add(this.ChBoxSendEmail);
			this.GroupBoxPerson.Controls.Add(this.ChBoxSendSMS);
			this.GroupBoxPerson.Controls.Add(this.CBWorkers);
			this.GroupBoxPerson.Controls.Add(this.TBoxNumber);
			this.GroupBoxPerson.Controls.Add(this.TBoxEmail);
			this.GroupBoxPerson.Controls.Add(this.LWorker);
			this.GroupBoxPerson.Location = new System.Drawing.Point(278, 12);
			this.GroupBoxPerson.Name = "GroupBoxPerson";
			this.GroupBoxPerson.Size = new System.Drawing.Size(221, 191);
			this.GroupBoxPerson.TabIndex = 1;
			this.GroupBoxPerson.TabStop = false;
			this.GroupBoxPerson.Text = "groupBox2";
			// 
			// ChBoxSendPUSH
			// 
			this.ChBoxSendPUSH.AutoSize = true;
			this.ChBoxSendPUSH.Enabled = false;
			this.ChBoxSendPUSH.Location = new System.Drawing.Point(15, 165);
			this.ChBoxSendPUSH.Name = "ChBoxSendPUSH";
			this.ChBoxSendPUSH.Size = new System.Drawing.Size(56, 17);
			this.ChBoxSendPUSH.TabIndex = 6;
			this.ChBoxSendPUSH.Text = "PUSH";
			this.ChBoxSendPUSH.UseVisualStyleBackColor = true;
			// 
			// ChBoxSendEmail
			// 
			this.ChBoxSendEmail.AutoSize = true;
			this.ChBoxSendEmail.Location = new System.Drawing.Point(15, 115);
			this.ChBoxSendEmail.Name = "ChBoxSendEmail";
			this.ChBoxSendEmail.Size = new System.Drawing.Size(80, 17);
			this.ChBoxSendEmail.TabIndex = 4;
			this.ChBoxSendEmail.Text = "checkBox2";
			this.ChBoxSendEmail.UseVisualStyleBackColor = true;
			this.ChBoxSendEmail.CheckedChanged += new System.EventHandler(this.OnSendEmailCheckedChange);
			// 
			// ChBoxSendSMS
			// 
			this.ChBoxSendSMS.AutoSize = true;
			this.ChBoxSendSMS.Checked = true;
			this.ChBoxSendSMS.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChBoxSendSMS.Location = new System.Drawing.Point(15, 66);
			this.ChBoxSendSMS.Name = "ChBoxSendSMS";
			this.ChBoxSendSMS.Size = new System.Drawing.Size(80, 17);
			this.ChBoxSendSMS.TabIndex = 2;
			this.ChBoxSendSMS.Text = "checkBox1";
			this.ChBoxSendSMS.UseVisualStyleBackColor = true;
			this.ChBoxSendSMS.CheckedChanged += new System.EventHandler(this.OnSendSMSCheckedChange);
			// 
			// BtnAdd
			// 
			this.BtnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnAdd.Location = new System.Drawing.Point(515, 113);
			this.BtnAdd.Name = "BtnAdd";
			this.BtnAdd.Size = new System.Drawing.Size(115, 27);
			this.BtnAdd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnAdd.TabIndex = 2;
			this.BtnAdd.Text = "add";
			this.BtnAdd.Click += new System.EventHandler(this.OnBtnAddClick);
			// 
			// GroupBoxActive
			// 
			this.GroupBoxActive.Controls.Add(this.BrwsTable);
			this.GroupBoxActive.Location = new System.Drawing.Point(12, 209);
			this.GroupBoxActive.Name = "GroupBoxActive";
			this.GroupBoxActive.Size = new System.Drawing.Size(618, 178);
			this.GroupBoxActive.TabIndex = 4;
			this.GroupBoxActive.TabStop = false;
			this.GroupBoxActive.Text = "groupBox1";
			// 
			// BtnDel
			// 
			this.BtnDel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnDel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnDel.Enabled = false;
			this.BtnDel.Location = new System.Drawing.Point(515, 149);
			this.BtnDel.Name = "BtnDel";
			this.BtnDel.Size = new System.Drawing.Size(115, 27);
			this.BtnDel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnDel.TabIndex = 3;
			this.BtnDel.Text = "del";
			this.BtnDel.Click += new System.EventHandler(this.OnBtnDelClick);
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 391);
			this.okCancelLogo1.LogoVisible = true;
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(642, 48);
			this.okCancelLogo1.TabIndex = 5;
			// 
			// FNotice
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(642, 439);
			this.Controls.Add(this.BtnDel);
			this.Controls.Add(this.GroupBoxActive);
			this.Controls.Add(this.BtnAdd);
			this.Controls.Add(this.GroupBoxPerson);
			this.Controls.Add(this.GroupBoxParams);
			this.Controls.Add(this.okCancelLogo1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FNotice";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FNotice";
			this.Load += new System.EventHandler(this.OnFormLoad);
			((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).EndInit();
			this.GroupBoxParams.ResumeLayout(false);
			this.GroupBoxParams.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.NPeriod)).EndInit();
			this.GroupBoxPerson.ResumeLayout(false);
			this.GroupBoxPerson.PerformLayout();
			this.GroupBoxActive.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
