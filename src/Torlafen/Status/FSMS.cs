/*
 * Runs a dialog for sending SMS messages and viewing them on three tabs: the conversation with one
 * number, received messages and sent messages. The caller sets the starting worker, number or tab
 * through the InitContent overloads before the form loads. OnFormLoad then sets the signature
 * limits, builds the table columns, fills the worker combo, preselects a worker and subscribes to
 * the connection's confirmation and reply events. A send validates and normalizes the text, saves
 * a record, hands it to the connection and adds a row, and later confirmations update that row's
 * status. A one-second timer reloads the visible tab once mNextRefresh has passed, and every list
 * load pushes that time a minute ahead.
 */
namespace Torlafen.Status
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	using Torlafen.ClientConn;
	using Torlafen.CommonComp;
	using Torlafen.DataTypes;
	using Torlafen.Devices;
	using Torlafen.Kernel;
	using Torlafen.LangTools;
	using Torlafen.ResData.Properties;
	using Torlafen.SMS;

	using FentaTo.Log;

	/// <summary>
	/// Worker selection, the number box and the conversation list drive each other through change
	/// events, so setting any one of them from code can reload the conversation.
	/// </summary>
	public class FSMS : Form, ILocalizable
	{
		#region Components

		private XPTable.Models.Table TalkTable;
		private System.ComponentModel.IContainer components;
		private OkCancelLogo okCancelLogo1;
		/// <summary>
		/// AddColumns adds the same column objects to this model and to RecvColumns and
		/// SendedColumns, so all three tables share one column layout.
		/// </summary>
		private XPTable.Models.ColumnModel TableColumns;
		private XPTable.Models.TableModel TableRows;
		/// <summary>
		/// Enabled in the designer with a 1000 ms interval, so it ticks from construction until
		/// OnFormClosing stops it.
		/// </summary>
		private Timer RefreshTimer;
		private TabControl TabsSMS;
		private TabPage TalkPage;
		private TabPage ReceivedPage;
		private DevComponents.DotNetBar.ButtonX BtnSend;
		private XPTable.Models.Table ReceivedTable;
		private Label LWorker;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBWorkers;
		private Label LNumber;
		private Label LMessage;
		private TextBox TBoxMessage;
		private TextBox TBoxNumber;
		private TabPage SendedPage;
		private XPTable.Models.Table SendedTable;
		private XPTable.Models.ColumnModel RecvColumns;
		private XPTable.Models.TableModel RecvRows;
		private XPTable.Models.ColumnModel SendedColumns;
		private XPTable.Models.TableModel SendedRows;
		private CheckBox ChBoxJoinSign;
		private DevComponents.DotNetBar.SuperTooltip Tooltips;
		private ContextMenuStrip ReceivedMenu;
		private ToolStripMenuItem SendReplyMItem;

		#endregion

		#region Fields

		/// <summary>
		/// Zero means no measure object was given; SelectWorker then falls back to mNumber.
		/// </summary>
		private int mMeasureObjectID;
		/// <summary>
		/// Zero means no RFID was given; any other value takes precedence over the measure object
		/// and the number in SelectWorker.
		/// </summary>
		private long mRFID;
		/// <summary>
		/// Used only when both mRFID and mMeasureObjectID are zero.
		/// </summary>
		private string mNumber = "";
		/// <summary>
		/// When set, OnFormLoad opens the received tab instead of the conversation.
		/// </summary>
		private bool mShowReceived;
		/// <summary>
		/// Static, so one value is shared by every instance of the form and by any other code that
		/// reads it.
		/// </summary>
		public static bool CheckReaded;
		/// <summary>
		/// Initialized at construction, so the timer reloads nothing during the first minute unless
		/// a tab change, worker selection or reply loads a list earlier.
		/// </summary>
		private DateTime mNextRefresh = DateTime.Now.AddMinutes(1);

		#endregion

		#region Constructor

		public FSMS()
		{
			// Localize writes to controls created by InitializeComponent, so it must run second.
			InitializeComponent();
			Localize();
		}

		#endregion

		#region ILocalizable Members

		public void Localize()
		{
			// Without a localizer the designer's placeholder texts stay on the controls.
			if (LC.Localizer == null)
				return;

			this.Icon = Torlafen.ResData.Properties.Resources.SMS;
			this.Text = LC.Localizer["StatusMod.SendigSMSTitle"];
			this.TalkPage.Text = LC.Localizer["StatusMod.TalkSMSTitle"];
			this.ReceivedPage.Text = LC.Localizer["StatusMod.ReceivedSMSTitle"];
			this.SendedPage.Text = LC.Localizer["StatusMod.SendedSMSTitle"];
			this.BtnSend.Text = LC.Localizer["Common.Button_Send"];
			this.LWorker.Text = LC.Localizer["CardFiles.LabelWorker"];
			this.LNumber.Text = LC.Localizer["CardFiles.LabelCellPhone"];
			// The default limit of 159 matches the designer's MaxLength on TBoxMessage. OnFormLoad
			// and OnSignCheckChange replace it when a signature is appended.
			this.LMessage.Text = string.Format(LC.Localizer["StatusMod.SMSMessage"], 159);
			this.ChBoxJoinSign.Text = LC.Localizer["StatusMod.JoinSMSSign"];
			this.SendReplyMItem.Text = LC.Localizer["StatusMod.SendReplySMS"];
			this.okCancelLogo1.ButtonCancel.Text = LC.Localizer["Common.Button_Close"];
			this.Tooltips.SetSuperTooltip(this.ChBoxJoinSign,
											new DevComponents.DotNetBar.SuperTooltipInfo(
												LC.Localizer["StatusMod.SMSSignTitle"],
												"",
												LC.Localizer["StatusMod.SMSSignHint"],
												null, null,
												DevComponents.DotNetBar.eTooltipColor.Silver));
		}

		#endregion

		#region Events

		private void OnFormLoad(object sender, EventArgs e)
		{
			// Only the Cancel button, relabelled as Close in Localize, is left to close the
			// dialog.
			okCancelLogo1.ButtonOK.Visible = false;
			// The designer starts the box checked, so with no acronym this line unchecks it and
			// raises OnSignCheckChange. That handler returns at once for an empty acronym, leaving
			// the message limit at 159.
			ChBoxJoinSign.Checked = !string.IsNullOrEmpty(AGS.Glob.User.Acronym);
			ChBoxJoinSign.Enabled = !string.IsNullOrEmpty(AGS.Glob.User.Acronym);
		
			if (ChBoxJoinSign.Enabled)
			{
				ChBoxJoinSign.Text = LC.Localizer["StatusMod.JoinSMSSign"] + string.Format(" (#{0})", AGS.Glob.User.Acronym);
				// Changing Checked here raises OnSignCheckChange, which sets the limits and writes
				// the same value back to config. The block below covers the case where the box
				// stays checked and no event fires.
				ChBoxJoinSign.Checked = AGS.Config.GetValue("/Status/SignSMS", true);
				if (ChBoxJoinSign.Checked) 
				{
					// The signature is appended as " #" plus the acronym, so the text limit leaves
					// room for those two characters and the acronym within 159. With a 3-letter
					// acronym the box takes 154 characters, and adding " #" and the acronym brings
					// the total to 159.
					int size = 157 - AGS.Glob.User.Acronym.Length;
					LMessage.Text = string.Format(LC.Localizer["StatusMod.SMSMessage"], size);
					TBoxMessage.MaxLength = size;
				}
			}

			// The order matters. Columns exist before any rows are added, and the combo is filled
			// before SelectWorker picks from it. A selection in SelectWorker raises
			// OnWorkerChange, which already loads the conversation.
			AddColumns();
			FillCBWorkes();
			SelectWorker();
			// Index 1 is the received tab. Changing it raises OnSMSTabChange, which loads that
			// list.
			if (mShowReceived)
				TabsSMS.SelectedIndex = 1;
			// Both handlers check InvokeRequired and marshal themselves onto the UI thread, and
			// OnFormClosing removes both subscriptions.
			AGS.CliConn.UserSMSConfirmEvent +=new ClientConn2.UserSMSConfirmDelegate(OnUserSMSConfirm);
			AGS.CliConn.UserSMSReplyEvent +=new ClientConn2.UserSMSReplyDelegate(OnUserSMSReply);
		}

		/// <summary>
		/// Delegate types used only to pass the two server handlers to BeginInvoke.
		/// </summary>
		private delegate void SMSConfirmDelegate(int idSMS, byte status);
		private delegate void SMSReplyDelegate(int idUser, string number, string msg);

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Stopped first so no tick reloads a table while the form closes.
			RefreshTimer.Stop();
			// A new delegate instance still unsubscribes, because delegates compare equal by
			// target and method.
			AGS.CliConn.UserSMSConfirmEvent -=new ClientConn2.UserSMSConfirmDelegate(OnUserSMSConfirm);
			AGS.CliConn.UserSMSReplyEvent -=new ClientConn2.UserSMSReplyDelegate(OnUserSMSReply);
		}

		private void OnWorkerChange(object sender, EventArgs e)
		{
			// An index of -1 means no worker is selected, for example right after FillCBWorkes, so
			// there is no number to copy.
			if (CBWorkers.SelectedIndex == -1)
				return;
			WorkerCacheObj worker = (WorkerCacheObj) CBWorkers.SelectedItem;
			// Assigning the number raises OnPhoneChange first. When it finds this same worker it
			// changes nothing, so the conversation is loaded once, by the next line.
			TBoxNumber.Text = worker.CellPhone;
			SetupTalkList();
		}

		private void OnPhoneChange(object sender, EventArgs e)
		{
			// Lookup starts only at 9 characters, so partial numbers do not reload the list on
			// every keystroke.
			if (TBoxNumber.Text.Length < 9)
				return;

			WorkerCacheObj worker = FindWorker(TBoxNumber.Text.Trim());
			if (worker != null)
			{
				// Selecting a worker makes OnWorkerChange overwrite the number, which raises this
				// handler again. That second pass finds the same worker, so the comparison ends
				// the cycle.
				if (CBWorkers.SelectedItem == null || CBWorkers.SelectedItem.GetHashCode() != worker.GetHashCode())
					CBWorkers.SelectedItem = worker;
			}
			else
				SetupTalkList();
		}

		private void OnBtnSendClick(object sender, EventArgs e)
		{
			SendSMS();
			// Focus returns to the message box so the next message can be typed at once.
			TBoxMessage.Focus();
		}

		#endregion

		#region Processing methods

		private void SendSMS()
		{
			// TestData shows its own message box when it rejects the input.
			if (!TestData())
				return;

			if (!AGS.CliConn.IsConnected)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["StatusMod.SMSSending"]);
				return;
			}

			string message = TBoxMessage.Text.Trim();
			if (ChBoxJoinSign.Checked && !string.IsNullOrEmpty(AGS.Glob.User.Acronym))
				message += " #" + AGS.Glob.User.Acronym;
			// A new record starts with IdSMS 0 in the wait state, so it shows as sending until a
			// confirmation arrives or 15 minutes pass.
			BaseSMSSave sms = new BaseSMSSave();
			sms.IdSMS = 0;
			sms.State = (byte)SMSState.wait;
			sms.SendTime = AGS.Servers.NowUTC;
			// Falls back to local UTC when the server time is not available. SendTime must be UTC
			// because the 15-minute timeout compares it with DateTime.UtcNow.
			if (sms.SendTime == DateTime.MinValue)
				sms.SendTime = DateTime.UtcNow;
			// Normalization runs after the signature is appended, so the signature is
			// transliterated and filtered too.
			sms.Message = Normalize(message);
			sms.Number = PreparePhone(TBoxNumber.Text.Trim());
			sms.Type = (byte)SMSType.sended;
			// PreparePhone keeps only digits, so "+48 601 234 567" becomes "48601234567" and then
			// "601234567" here.
			if (sms.Number.IndexOf("48") == 0)
				sms.Number = sms.Number.Substring(2);
			// Delivery confirmations are matched to rows by IdSMS in RefreshList, so the record is
			// saved before it is handed to the connection.
			if (sms.Save())
			{
				// When Save returns false nothing is shown and the typed text stays in the box.
				if (AGS.CliConn.SendSMS(sms.IdSMS, sms.Number, sms.Message, sms.SendTime))
				{
					// The row is added only after the connection accepts the message, and the box
					// is cleared only then, so a failed send keeps the text for another try.
					AddToList(sms, TableRows, true);
					TBoxMessage.Text = "";
				}
				else
					TorlafenMessageBox.Show(LC.Localizer["StatusMod.SendingSMSError"], LC.Localizer["StatusMod.SMSSending"]);
			}
		}

		private void OnSMSTabChange(object sender, EventArgs e)
		{
			// Every tab switch reloads the newly shown list and so also postpones the timer's
			// reload.
			RefreshTabs();
		}

		private void  OnRefreshTimerTick(object sender, EventArgs e)
		{
			// The timer ticks every second, but a reload runs only after mNextRefresh has passed.
			// Every Setup*List call pushes mNextRefresh a minute ahead, so tab changes and replies
			// postpone the automatic reload.
			if (mNextRefresh < DateTime.Now)
			{
				// On the conversation tab an invalid number gives nothing to load, so only the
				// next attempt is rescheduled.
				if (TabsSMS.SelectedIndex == 0 && !IsCorrect(TBoxNumber.Text))
				{
					mNextRefresh = DateTime.Now.AddMinutes(1);
					return;
				}
			
				RefreshTabs();
			}
		}

		private void OnSignCheckChange(object sender, EventArgs e)
		{
			// With no acronym the checkbox is disabled and the limits stay at 159.
			if (string.IsNullOrEmpty(AGS.Glob.User.Acronym))
				return;

			if (ChBoxJoinSign.Checked)
			{
				int size = 157 - AGS.Glob.User.Acronym.Length;
				LMessage.Text = string.Format(LC.Localizer["StatusMod.SMSMessage"], size);
				// Lowering MaxLength does not shorten text already in a TextBox, so the text is
				// cut by hand. With a 3-letter acronym the limit is 154, and a 159-character text
				// keeps its first 154 characters.
				if (TBoxMessage.Text.Length > size)
					TBoxMessage.Text = TBoxMessage.Text.Substring(0, size);
				TBoxMessage.MaxLength = size;
			}
			else
			{
				LMessage.Text = string.Format(LC.Localizer["StatusMod.SMSMessage"], 159);
				TBoxMessage.MaxLength = 159;
			}
			// OnFormLoad reads the same key, so the choice carries over to the next time the form
			// opens.
			AGS.Config.PutValue("/Status/SignSMS", ChBoxJoinSign.Checked);
		}

		private void OnSendReplyMItemClick(object sender, EventArgs e)
		{
			// With no selection or several selected rows it is unclear which sender to answer, so
			// the click is ignored.
			if (ReceivedTable.SelectedItems.Length != 1)
				return;

			BaseSMS sms = ReceivedTable.SelectedItems[0].Tag as BaseSMS;
			if (sms == null)
				return;

			// Setting the number raises OnPhoneChange, which selects a matching worker or loads
			// the conversation. Switching to tab 0 then raises OnSMSTabChange, which reloads it
			// again.
			TBoxNumber.Text = sms.Number;
			TBoxMessage.Text = "";
			TabsSMS.SelectedIndex = 0;
		}

		#endregion

		#region Server message

		private void OnUserSMSConfirm(int idSMS, byte status)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke queues the call and returns at once, so the thread raising the event
				// does not wait for the UI.
				this.BeginInvoke(new SMSConfirmDelegate(OnUserSMSConfirm), idSMS, status);
				return;
			}

			// The status byte is cast straight to SMSState, and values outside the enum reach the
			// default branches of the status helpers.
			RefreshList(idSMS, (SMSState)status);
		}

		private void OnUserSMSReply(int idUser, string number, string msg)
		{
			if (this.InvokeRequired)
			{
				// Replies addressed to other users are dropped before being marshalled to the UI
				// thread.
				if (AGS.Glob.User.IdUser == idUser)
					this.BeginInvoke(new SMSReplyDelegate(OnUserSMSReply), idUser, number, msg);
				return;
			}

			// The conversation is reloaded for whatever number is in the box, whichever number the
			// reply came from and whichever tab is shown.
			SetupTalkList();
		}

		#endregion

		#region Init methods

		/// <summary>
		/// The InitContent overloads are read in OnFormLoad, so they must be called before the form
		/// is shown.
		/// </summary>
		public void InitContent(int idMo, long rfid)
		{
			mMeasureObjectID = idMo;
			mRFID = rfid;
		}

		public void InitContent(string number)
		{
			mNumber = number;
		}

		public void InitContent(bool showReceived)
		{
			mShowReceived = showReceived;
		}

		#endregion

		#region Setup methods

		/// <summary>
		/// The combo is the only worker list that FindWorker and SelectWorker search, so workers
		/// left out here can never be matched by number.
		/// </summary>
		private void FillCBWorkes()
		{
			CBWorkers.Items.Clear();
			CBWorkers.Text = "";
			// If the cache is missing the combo stays empty and no worker can be selected.
			WorkersCache workers = AGS.CacheMgr.GetCache(CardFiles.Worker) as WorkersCache;
			if (workers == null)
				return;
			foreach (WorkerCacheObj worker in workers.Items)
			{
				// Archived workers are left out, so they cannot be chosen or matched by number.
				if (!worker.IsArchived)
					CBWorkers.Items.Add(worker);
			}
			// Leaves no worker selected until SelectWorker runs.
			CBWorkers.SelectedIndex = -1;
		}

		private void SelectWorker()
		{
			// An RFID takes precedence, then the measure object's car admin, then a plain number.
			if (mRFID == 0)
			{
				if (mMeasureObjectID != 0)
				{
					BaseVehiclesRead reader = new BaseVehiclesRead();
					// A returned id of zero is treated as no car admin, and nothing is selected.
					int idWorker = reader.GetCarAdmin(mMeasureObjectID);
					if (idWorker != 0)
					{
						WorkersCache workers = AGS.CacheMgr.GetCache(CardFiles.Worker) as WorkersCache;
						if (workers == null)
							return;
						// Selecting raises OnWorkerChange, which copies the worker's number and
						// loads the conversation.
						CBWorkers.SelectedItem = workers.TryGetItem(idWorker);
					}
				}
				else if (!string.IsNullOrEmpty(mNumber))
				{
					WorkerCacheObj worker = FindWorker(mNumber);
					if (worker != null)
					{
						for (int i = 0; i < CBWorkers.Items.Count; i++)
						{
							WorkerCacheObj item = (WorkerCacheObj)CBWorkers.Items[i];
							// Items are matched by Index, not by reference, because FindWorker may
							// return a different instance.
							if (item.Index == worker.Index)
							{
								CBWorkers.SelectedItem = item;
								break;
							}
						}
					}
					else
						// A number of no known worker goes into the number box as it is.
						TBoxNumber.Text = mNumber;
				}
			}
			else
			{
				for (int i = 0; i < CBWorkers.Items.Count; i++)
				{
					WorkerCacheObj item = (WorkerCacheObj)CBWorkers.Items[i];
					// The combo is sorted, so the first worker in sorted order who has this active
					// RFID wins.
					if (item.HaveActiveRfid(mRFID))
					{
						CBWorkers.SelectedItem = item;
						break;
					}
				}
			}
		}

		private void AddColumns()
		{
			// Taller rows make room for wrapped message text. They are set before the localizer
			// check so they apply either way.
			TableRows.RowHeight = 52;
			RecvRows.RowHeight = 52;
			SendedRows.RowHeight = 52;

			// Column headers come from the localizer, so without one no columns are added.
			if (LC.Localizer == null)
				return;

			// One image column without text holds the status icon. The cell order in AddToList
			// (icon, status text, time, receiver, message) must match this column order, and
			// RefreshList relies on cells 0 and 1.
			XPTable.Models.Column col = new XPTable.Models.ImageColumn("", 32);
			col.Sortable = false;
			col.Alignment = XPTable.Models.ColumnAlignment.Center;
			((XPTable.Models.ImageColumn)col).DrawText = false;
			TableColumns.Columns.Add(col);
			RecvColumns.Columns.Add(col);
			SendedColumns.Columns.Add(col);

			col = new XPTable.Models.TextColumn(LC.Localizer["StatusMod.SMSState"], 65);
			col.Sortable = false;
			TableColumns.Columns.Add(col);
			RecvColumns.Columns.Add(col);
			SendedColumns.Columns.Add(col);

			// Shows SendTime in the given format and is centred.
			col = new XPTable.Models.UTCColumn(LC.Localizer["StatusMod.SendSMSDate"], 70);
			col.Sortable = false;
			col.Format = "yyyy-MM-dd HH:mm:ss";
			col.Alignment = XPTable.Models.ColumnAlignment.Center;
			TableColumns.Columns.Add(col);
			RecvColumns.Columns.Add(col);
			SendedColumns.Columns.Add(col);

			col = new XPTable.Models.TextColumn(LC.Localizer["Common.ReceiverSender"], 115);
			col.Sortable = false;
			TableColumns.Columns.Add(col);
			RecvColumns.Columns.Add(col);
			SendedColumns.Columns.Add(col);

			col = new XPTable.Models.TextColumn(LC.Localizer["StatusMod.SMSMessageTitle"], 320);
			col.Sortable = false;
			TableColumns.Columns.Add(col);
			RecvColumns.Columns.Add(col);
			SendedColumns.Columns.Add(col);
		}

		private void RefreshTabs()
		{
			// The indices follow the designer's tab order: 0 conversation, 1 received, 2 sent. Any
			// other index loads nothing.
			switch (TabsSMS.SelectedIndex)
			{
				case 0:
					SetupTalkList();
					break;
				case 1:
					SetupReceivedList();
					break;
				case 2:
					SetupSendedList();
					break;
			}
		}

		private void SetupTalkList()
		{
			mNextRefresh = DateTime.Now.AddMinutes(1);

			// Clearing in its own update block repaints the table empty before the slower load
			// begins.
			TalkTable.BeginUpdate();
			TableRows.Rows.Clear();
			TalkTable.EndUpdate();
			TalkTable.BeginUpdate();
			try
			{
				int unReaded;
				BaseSMSRead reader = new BaseSMSRead();
				// Loads up to 100 messages for the number as typed, untrimmed. A null result
				// leaves the table empty, and the finally block still ends the update.
				List<BaseSMS> smses = reader.GetSMSList(100, TBoxNumber.Text, out unReaded);
				if (smses == null)
					return;
				foreach (BaseSMS sms in smses)
					AddToList(sms, TableRows, true);
				// This form only ever sets the shared flag; nothing here clears it.
				if (unReaded > 0)
					CheckReaded = true;
			}
			catch (Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
			}
			finally
			{
				TalkTable.EndUpdate();
			}
		}

		private void SetupReceivedList()
		{
			mNextRefresh = DateTime.Now.AddMinutes(1);

			ReceivedTable.BeginUpdate();
			RecvRows.Rows.Clear();
			ReceivedTable.EndUpdate();
			ReceivedTable.BeginUpdate();
			try
			{
				int unReaded;
				BaseSMSRead reader = new BaseSMSRead();
				// Up to 150 received messages, independent of the number box.
				List<BaseSMS> smses = reader.GetSMSList(150, SMSType.received, out unReaded);
				if (smses == null)
					return;
				foreach (BaseSMS sms in smses)
					AddToList(sms, RecvRows, false);
				if (unReaded > 0)
					CheckReaded = true;
			}
			catch (Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
			}
			finally
			{
				ReceivedTable.EndUpdate();
			}
		}

		private void SetupSendedList()
		{
			mNextRefresh = DateTime.Now.AddMinutes(1);

			SendedTable.BeginUpdate();
			SendedRows.Rows.Clear();
			SendedTable.EndUpdate();
			SendedTable.BeginUpdate();
			try
			{
				int unReaded;
				BaseSMSRead reader = new BaseSMSRead();
				// Up to 150 sent messages. The unread count is not used here.
				List<BaseSMS> smses = reader.GetSMSList(150, SMSType.sended, out unReaded);
				if (smses == null)
					return;
				foreach (BaseSMS sms in smses)
					AddToList(sms, SendedRows, false);
			}
			catch (Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
			}
			finally
			{
				SendedTable.EndUpdate();
			}
		}

		private void AddToList(BaseSMS sms, XPTable.Models.TableModel rows, bool talk)
		{
			// A new style is made for each row, so shading one row never changes another.
			XPTable.Models.CellStyle style = new XPTable.Models.CellStyle();
			style.WordWrap = true;
			style.Padding = new XPTable.Models.CellPadding(1, 1, 1, 1);
			// In the conversation, received messages are shaded. In the other lists, only received
			// messages still in the wait state are shaded.
			if (talk)
				style.BackColor = (sms.Type == (byte)SMSType.sended) ? SystemColors.Window : AGS.Const.TextBoxBgColor;
			else if (sms.Type == (byte)SMSType.received && sms.State == (byte)SMSState.wait)
				style.BackColor = AGS.Const.TextBoxBgColor;

			XPTable.Models.Row row = new XPTable.Models.Row();
			// The icon cell gets no style and so no shading or word wrap.
			row.Cells.Add(new XPTable.Models.Cell("", GetStatusImage((SMSState)sms.State, (SMSType)sms.Type, sms.SendTime)));
			row.Cells.Add(new XPTable.Models.Cell(GetStatusText((SMSState)sms.State, (SMSType)sms.Type, sms.SendTime), style));
			row.Cells.Add(new XPTable.Models.Cell(sms.SendTime, style));
			row.Cells.Add(new XPTable.Models.Cell(GetReceiver(sms.Number), style));
			row.Cells.Add(new XPTable.Models.Cell(sms.Message, style));
			// RefreshList and the reply menu read the record back from the tag.
			row.Tag = sms;
			if (talk)
				row.BackColor = (sms.Type == (byte)SMSType.sended) ? SystemColors.Window : AGS.Const.TextBoxBgColor;
			else if (sms.Type == (byte)SMSType.received && sms.State == (byte)SMSState.wait)
				row.BackColor = AGS.Const.TextBoxBgColor;

			// Inserting at index 0 puts the most recently added row first, including a message
			// just sent.
			rows.Rows.Insert(0, row);

		}

		/// <summary>
		/// Every row carrying this IdSMS is updated, not only the first, and the loop stops at
		/// nothing.
		/// </summary>
		private void RefreshList(int idSMS, SMSState state)
		{
			TalkTable.BeginUpdate();
			// Only the conversation table is updated in place. The other tabs show a new state on
			// their next reload.
			for (int i = 0; i < TableRows.Rows.Count; i++)
			{
				XPTable.Models.Row row = TableRows.Rows[i];
				BaseSMS sms = (BaseSMS)row.Tag;
				if (sms.IdSMS == idSMS)
				{
					// The state is also written to the record, so later redraws and the 15-minute
					// check see the confirmed state.
					sms.State = (byte)state;
					// A confirmation of ok shows the sent icon even when the wait had already
					// passed 15 minutes and showed an error.
					row.Cells[0].Image = GetStatusImage(state, (SMSType)sms.Type, sms.SendTime);
					row.Cells[1].Text = GetStatusText(state, (SMSType)sms.Type, sms.SendTime);
				}
			}
			TalkTable.EndUpdate();
		}

		private string GetStatusText(SMSState state, SMSType type, DateTime sendTime)
		{
			// Received messages always show the reply text, whatever their state.
			if (type == SMSType.received)
				return LC.Localizer["StatusMod.SMSReply"];
			if (state == SMSState.wait)
			{
				// A sent message still waiting after 15 minutes is reported as failed.
				// GetStatusImage applies the same rule, so text and icon agree.
				if ((DateTime.UtcNow - sendTime).TotalMinutes > 15)
					return LC.Localizer["StatusMod.SMSError"];
			}

			switch (state)
			{
				case SMSState.wait:
					return LC.Localizer["StatusMod.SendingSMS"];
				case SMSState.ok:
					return LC.Localizer["StatusMod.SMSSended"];
				case SMSState.error:
					return LC.Localizer["StatusMod.SMSError"];
				case SMSState.noLimit:
					return LC.Localizer["StatusMod.SMSLimitReached"];
				// States outside the listed four show an empty status cell.
				default:
					return "";
			}
		}

		/// <summary>
		/// Mirrors GetStatusText. Error and noLimit share one icon, so only the text tells them
		/// apart.
		/// </summary>
		private System.Drawing.Image GetStatusImage(SMSState state, SMSType type, DateTime sendTime)
		{
			if (type == SMSType.received)
				return Resources.SMS16;
			if (state == SMSState.wait)
			{
				if ((DateTime.UtcNow - sendTime).TotalMinutes > 15)
					return Resources.ErrorCircle16;
			}

			switch (state)
			{
				case SMSState.wait:
					return Resources.SendingSMS16;
				case SMSState.ok:
					return Resources.SMSSended16;
				case SMSState.error:
					return Resources.ErrorCircle16;
				case SMSState.noLimit:
					return Resources.ErrorCircle16;
				default:
					// A null image leaves the icon cell empty.
					return null;
			}
		}

		/// <summary>
		/// A known worker is shown as name and surname with the number on a second line.
		/// </summary>
		private string GetReceiver(string num)
		{
			// The number is shown as stored on the message, not as reformatted by PreparePhone.
			WorkerCacheObj worker = FindWorker(num);
			if (worker != null)
				return string.Format("{0} {1}\r\n{2}", worker.Name, worker.LastName, num);
			return num;
		}

		private WorkerCacheObj FindWorker(string num)
		{
			// Invalid numbers never match a worker, and numbers shorter than nine characters never
			// get this far from OnPhoneChange.
			if (!IsCorrect(num))
				return null;
			num = PreparePhone(num);
			for (int i = 0; i < CBWorkers.Items.Count; i++)
			{
				WorkerCacheObj worker = (WorkerCacheObj)CBWorkers.Items[i];
				if (string.IsNullOrEmpty(worker.CellPhone))
					continue;
				// Workers whose stored number fails IsCorrect are skipped rather than compared.
				if (!IsCorrect(worker.CellPhone))
					continue;
				string phone = PreparePhone(worker.CellPhone);
				// Numbers match when either one contains the other, so "48601234567" finds a
				// worker stored as "601234567". The first match in combo order wins.
				if (num.IndexOf(phone) >= 0 || phone.IndexOf(num) >= 0)
					return worker;
			}
			return null;
		}

		#endregion

		#region Utils methods

		/// <summary>
		/// Only checks the input, and the text actually sent is built again in SendSMS.
		/// </summary>
		private bool TestData()
		{
			string num = TBoxNumber.Text.Trim();
			if (string.IsNullOrEmpty(num) || !IsCorrect(num))
			{
				TorlafenMessageBox.Show(LC.Localizer["StatusMod.NumberIncorect"], LC.Localizer["StatusMod.SMSSending"]);
				return false;
			}
			string msg = TBoxMessage.Text.Trim();
			// Control characters are stripped before the empty check, so a message of only line
			// breaks is rejected.
			msg = RemoveSpecialChars(msg);
			if (string.IsNullOrEmpty(msg))
			{
				TorlafenMessageBox.Show(LC.Localizer["StatusMod.EmptySMSMessage"], LC.Localizer["StatusMod.SMSSending"]);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Drops every character below space, such as line breaks and tabs, so a message made only
		/// of them counts as empty.
		/// </summary>
		private string RemoveSpecialChars(string text)
		{
			string msg = "";
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; ++i)
			{
				// Characters from space upward are kept, including non-ASCII letters, which
				// Normalize later handles.
				if (chars[i] >= ' ')
					msg += chars[i];
			}
			return msg;
		}

		/// <summary>
		/// Polish letters become their base letters, for example "Łódź" becomes "Lodz". Anything
		/// outside space..'}' is then dropped, including line breaks and other non-ASCII
		/// characters.
		/// </summary>
		private string Normalize(string text)
		{
			string msg = "";
			char[] chars = text.ToCharArray();
			foreach (char ch in chars)
			{
				char next = ch;
				switch (next)
				{
					case 'ą': next = 'a'; break;
					case 'ć': next = 'c'; break;
					case 'ę': next = 'e'; break;
					case 'ł': next = 'l'; break;
					case 'ń': next = 'n'; break;
					case 'ó': next = 'o'; break;
					case 'ś': next = 's'; break;
					case 'ż': next = 'z'; break;
					case 'ź': next = 'z'; break;
					case 'Ą': next = 'A'; break;
					case 'Ć': next = 'C'; break;
					case 'Ę': next = 'E'; break;
					case 'Ł': next = 'L'; break;
					case 'Ń': next = 'N'; break;
					case 'Ó': next = 'O'; break;
					case 'Ś': next = 'S'; break;
					case 'Ż': next = 'Z'; break;
					case 'Ź': next = 'Z'; break;
				}
				// The range ends at '}', so '~' and every character above it are dropped. For
				// example "Zażółć\n" becomes "Zazolc".
				if (next >= ' ' && next <= '}')
					msg += next;
			}
			return msg;
		}

		/// <summary>
		/// Only digits, spaces and '+' are accepted. After stripping an optional 0048, a number
		/// starting with 00 needs at least 6 digits after its first four. Otherwise it needs 9
		/// digits, or 11 starting with 48, and the national part must start with 5 to 8. An empty
		/// string fails the length check.
		/// </summary>
		private bool IsCorrect(string num)
		{
			char[] chars = num.ToCharArray();
			for (int i = 0; i < chars.Length; ++i)
			{
				// Spaces and '+' are allowed anywhere in the text, not only at the start.
				if (chars[i] == ' ' || chars[i] == '+')
					continue;
				if (chars[i] < '0' || chars[i] > '9')
					return false;
			}
			num = PreparePhone(num);
			// For example "+48 601 234 567" becomes "48601234567" and takes the 11-digit branch,
			// while "0048601234567" is cut to "601234567" here and passes as 9 digits starting
			// with 6.
			if (num.IndexOf("0048") == 0)
				num = num.Substring(4);
			if (num.IndexOf("00") == 0)
			{
				// For example "00491701234567" has 14 digits, leaving 10 after the first four,
				// which is at least 6, so it passes.
				if (num.Length - 4 < 6)
					return false;
			}
			else
			{
				if (num.Length != 9 && num.Length != 11)
					return false;
				if (num.Length == 11 && num.IndexOf("48") == 0)
					num = num.Substring(2);
				// The 9-digit check runs after any leading 48 is removed, so "48901234567" and
				// "412345678" are both rejected.
				if (num[0] < '5' || num[0] == '9')
					return false;
			}
			return true;
		}

		/// <summary>
		/// Keeps ASCII digits only, so "+48 601-234-567" becomes "48601234567".
		/// </summary>
		private string PreparePhone(string num)
		{
			string text = "";
			char[] chars = num.ToCharArray();
			for (int i = 0; i < chars.Length; ++i)
			{
				// Only ASCII '0' to '9' are kept; other Unicode digits are dropped.
				if (chars[i] >= '0' && chars[i] <= '9')
					text += chars[i];
			}
			return text;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// The container owns the timer and the context menu, which were created with it in
			// InitializeComponent.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Wires the handlers: number text changes to OnPhoneChange, combo selection to
		/// OnWorkerChange, the checkbox to OnSignCheckChange, and tab changes to OnSMSTabChange.
		/// CBWorkers is sorted, so its items appear in sorted order rather than cache order.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.TableColumns = new XPTable.Models.ColumnModel();
			this.TableRows = new XPTable.Models.TableModel();
			this.RefreshTimer = new Timer(this.components);
			this.TabsSMS = new TabControl();
			this.TalkPage = new TabPage();
			this.ChBoxJoinSign = new CheckBox();
			this.BtnSend = new DevComponents.DotNetBar.ButtonX();
			this.TalkTable = new XPTable.Models.Table();
			this.LWorker = new Label();
			this.CBWorkers = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.LNumber = new Label();
			this.LMessage = new Label();
			this.TBoxMessage = new TextBox();
			this.TBoxNumber = new TextBox();
			this.ReceivedPage = new TabPage();
			this.ReceivedTable = new XPTable.Models.Table();
			this.RecvColumns = new XPTable.Models.ColumnModel();
			this.ReceivedMenu = new ContextMenuStrip(this.components);
			this.SendReplyMItem = new ToolStripMenuItem();
			this.RecvRows = new XPTable.Models.TableModel();
			this.SendedPage = new TabPage();
			this.SendedTable = new XPTable.Models.Table();
			this.SendedColumns = new XPTable.Models.ColumnModel();
			this.SendedRows = new XPTable.Models.TableModel();
			this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
			this.okCancelLogo1 = new OkCancelLogo();
			this.TabsSMS.SuspendLayout();
			this.TalkPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TalkTable)).BeginInit();
			this.ReceivedPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ReceivedTable)).BeginInit();
			this.ReceivedMenu.SuspendLayout();
			this.SendedPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SendedTable)).BeginInit();
			this.SuspendLayout();
			// 
			// TableColumns
			// 
			this.TableColumns.HeaderHeight = 32;
			// 
			// TableRows
			// 
			this.TableRows.RowHeight = 20;
			// 
			// RefreshTimer
			// 
			this.RefreshTimer.Enabled = true;
			this.RefreshTimer.Interval = 1000;
			this.RefreshTimer.Tick += new System.EventHandler(this.OnRefreshTimerTick);
			// 
			// TabsSMS
			// 
			this.TabsSMS.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.TabsSMS.Controls.Add(this.TalkPage);
			this.TabsSMS.Controls.Add(this.ReceivedPage);
			this.TabsSMS.Controls.Add(this.SendedPage);
			this.TabsSMS.Location = new System.Drawing.Point(12, 7);
			this.TabsSMS.Name = "TabsSMS";
			this.TabsSMS.SelectedIndex = 0;
			this.TabsSMS.Size = new System.Drawing.Size(662, 430);
			this.TabsSMS.TabIndex = 10010;
			this.TabsSMS.SelectedIndexChanged += new System.EventHandler(this.OnSMSTabChange);
			// 
			// TalkPage
			// 
			this.TalkPage.Controls.Add(this.ChBoxJoinSign);
			this.TalkPage.Controls.Add(this.BtnSend);
			this.TalkPage.Controls.Add(this.TalkTable);
			this.TalkPage.Controls.Add(this.LWorker);
			this.TalkPage.Controls.Add(this.CBWorkers);
			this.TalkPage.Controls.Add(this.LNumber);
			this.TalkPage.Controls.Add(this.LMessage);
			this.TalkPage.Controls.Add(this.TBoxMessage);
			this.TalkPage.Controls.Add(this.TBoxNumber);
			this.TalkPage.Location = new System.Drawing.Point(4, 22);
			this.TalkPage.Name = "TalkPage";
			this.TalkPage.Padding = new Padding(3);
			this.TalkPage.Size = new System.Drawing.Size(654, 404);
			this.TalkPage.TabIndex = 0;
			this.TalkPage.Text = "tabPage1";
			this.TalkPage.UseVisualStyleBackColor = true;
			// 
			// ChBoxJoinSign
			// 
			this.ChBoxJoinSign.AutoSize = true;
			this.ChBoxJoinSign.Checked = true;
			this.ChBoxJoinSign.CheckState = CheckState.Checked;
			this.ChBoxJoinSign.Location = new System.Drawing.Point(152, 134);
			this.ChBoxJoinSign.Name = "ChBoxJoinSign";
			this.ChBoxJoinSign.Size = new System.Drawing.Size(80, 17);
			this.ChBoxJoinSign.TabIndex = 10018;
			this.ChBoxJoinSign.Text = "checkBox1";
			this.ChBoxJoinSign.UseVisualStyleBackColor = true;
			this.ChBoxJoinSign.CheckedChanged += new System.EventHandler(this.OnSignCheckChange);
			// 
			// BtnSend
			// 
			this.BtnSend.AccessibleRole = AccessibleRole.PushButton;
			this.BtnSend.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.BtnSend.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnSend.Location = new System.Drawing.Point(571, 68);
			this.BtnSend.Name = "BtnSend";
			this.BtnSend.Size = new System.Drawing.Size(75, 60);
			this.BtnSend.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnSend.TabIndex = 10017;
			this.BtnSend.Text = "send";
			this.BtnSend.Click += new EventHandler(this.OnBtnSendClick);
			// 
			// TalkTable
			// 
			this.TalkTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.TalkTable.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.TalkTable.ColumnModel = this.TableColumns;
			this.TalkTable.FullRowSelect = true;
			this.TalkTable.GridLines = XPTable.Models.GridLines.Both;
			this.TalkTable.Location = new System.Drawing.Point(6, 157);
			this.TalkTable.Name = "TalkTable";
			this.TalkTable.NoItemsText = "";
			this.TalkTable.Size = new System.Drawing.Size(640, 241);
			this.TalkTable.TabIndex = 10016;
			this.TalkTable.TableModel = this.TableRows;
			// 
			// LWorker
			// 
			this.LWorker.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.LWorker.Location = new System.Drawing.Point(6, 6);
			this.LWorker.Name = "LWorker";
			this.LWorker.Size = new System.Drawing.Size(140, 23);
			this.LWorker.TabIndex = 10015;
			this.LWorker.Text = "label3";
			this.LWorker.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBWorkers
			// 
			this.CBWorkers.DisplayMember = "Text";
			this.CBWorkers.DrawMode = DrawMode.OwnerDrawFixed;
			this.CBWorkers.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CBWorkers.FormattingEnabled = true;
			this.CBWorkers.ItemHeight = 17;
			this.CBWorkers.Location = new System.Drawing.Point(152, 6);
			this.CBWorkers.Name = "CBWorkers";
			this.CBWorkers.Size = new System.Drawing.Size(169, 23);
			this.CBWorkers.Sorted = true;
			this.CBWorkers.TabIndex = 10014;
			this.CBWorkers.SelectedIndexChanged += new EventHandler(this.OnWorkerChange);
			// 
			// LNumber
			// 
			this.LNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.LNumber.Location = new System.Drawing.Point(6, 37);
			this.LNumber.Name = "LNumber";
			this.LNumber.Size = new System.Drawing.Size(140, 23);
			this.LNumber.TabIndex = 10013;
			this.LNumber.Text = "label2";
			this.LNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LMessage
			// 
			this.LMessage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.LMessage.Location = new System.Drawing.Point(6, 66);
			this.LMessage.Name = "LMessage";
			this.LMessage.Size = new System.Drawing.Size(140, 23);
			this.LMessage.TabIndex = 10012;
			this.LMessage.Text = "label1";
			this.LMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxMessage
			// 
			this.TBoxMessage.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.TBoxMessage.Location = new System.Drawing.Point(152, 68);
			this.TBoxMessage.MaxLength = 159;
			this.TBoxMessage.Multiline = true;
			this.TBoxMessage.Name = "TBoxMessage";
			this.TBoxMessage.Size = new System.Drawing.Size(413, 60);
			this.TBoxMessage.TabIndex = 10011;
			//
			// TBoxNumber
			// 
			this.TBoxNumber.Location = new System.Drawing.Point(152, 39);
			this.TBoxNumber.MaxLength = 16;
			this.TBoxNumber.Name = "TBoxNumber";
			this.TBoxNumber.Size = new System.Drawing.Size(169, 20);
			this.TBoxNumber.TabIndex = 10010;
			this.TBoxNumber.TextChanged += new System.EventHandler(this.OnPhoneChange);
			// 
			// ReceivedPage
			// 
			this.ReceivedPage.Controls.Add(this.ReceivedTable);
			this.ReceivedPage.Location = new System.Drawing.Point(4, 22);
			this.ReceivedPage.Name = "ReceivedPage";
			this.ReceivedPage.Padding = new Padding(3);
			this.ReceivedPage.Size = new System.Drawing.Size(654, 404);
			this.ReceivedPage.TabIndex = 1;
			this.ReceivedPage.Text = "tabPage2";
			this.ReceivedPage.UseVisualStyleBackColor = true;
			// 
			// ReceivedTable
			// 
			this.ReceivedTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.ReceivedTable.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.ReceivedTable.ColumnModel = this.RecvColumns;
			this.ReceivedTable.ContextMenuStrip = this.ReceivedMenu;
			this.ReceivedTable.FullRowSelect = true;
			this.ReceivedTable.GridLines = XPTable.Models.GridLines.Both;
			this.ReceivedTable.Location = new System.Drawing.Point(7, 6);
			this.ReceivedTable.Name = "ReceivedTable";
			this.ReceivedTable.NoItemsText = "";
			this.ReceivedTable.Size = new System.Drawing.Size(641, 392);
			this.ReceivedTable.TabIndex = 10017;
			this.ReceivedTable.TableModel = this.RecvRows;
			// 
			// RecvColumns
			// 
			this.RecvColumns.HeaderHeight = 32;
			// 
			// ReceivedMenu
			// 
			this.ReceivedMenu.Items.AddRange(new ToolStripItem[] {
            this.SendReplyMItem});
			this.ReceivedMenu.Name = "ReceivedMenu";
			this.ReceivedMenu.Size = new System.Drawing.Size(135, 26);
			// 
			// SendReplyMItem
			// 
			this.SendReplyMItem.Name = "SendReplyMItem";
			this.SendReplyMItem.Size = new System.Drawing.Size(134, 22);
			this.SendReplyMItem.Text = "Odpowiedz";
			this.SendReplyMItem.Click += new System.EventHandler(this.OnSendReplyMItemClick);
			// 
			// RecvRows
			// 
			this.RecvRows.RowHeight = 20;
			// 
			// SendedPage
			// 
			this.SendedPage.Controls.Add(this.SendedTable);
			this.SendedPage.Location = new System.Drawing.Point(4, 22);
			this.SendedPage.Name = "SendedPage";
			this.SendedPage.Padding = new Padding(3);
			this.SendedPage.Size = new System.Drawing.Size(654, 404);
			this.SendedPage.TabIndex = 2;
			this.SendedPage.Text = "tabPage1";
			this.SendedPage.UseVisualStyleBackColor = true;
			// 
			// SendedTable
			// 
			this.SendedTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.SendedTable.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.SendedTable.ColumnModel = this.SendedColumns;
			this.SendedTable.FullRowSelect = true;
			this.SendedTable.GridLines = XPTable.Models.GridLines.Both;
			this.SendedTable.Location = new System.Drawing.Point(7, 6);
			this.SendedTable.Name = "SendedTable";
			this.SendedTable.NoItemsText = "";
			this.SendedTable.Size = new System.Drawing.Size(641, 392);
			this.SendedTable.TabIndex = 10018;
			this.SendedTable.TableModel = this.SendedRows;
			// 
			// SendedColumns
			// 
			this.SendedColumns.HeaderHeight = 32;
			// 
			// SendedRows
			// 
			this.SendedRows.RowHeight = 20;
			//
			// Tooltips
			//
			this.Tooltips.HoverDelayMultiplier = 1;
			this.Tooltips.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(250, 24);
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 443);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(686, 48);
			this.okCancelLogo1.TabIndex = 3;
			// 
			// FSMS
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(686, 491);
			this.Controls.Add(this.TabsSMS);
			this.Controls.Add(this.okCancelLogo1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FSMS";
			this.ShowInTaskbar = false;
			this.Text = "FSMS";
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
			this.TabsSMS.ResumeLayout(false);
			this.TalkPage.ResumeLayout(false);
			this.TalkPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.TalkTable)).EndInit();
			this.ReceivedPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ReceivedTable)).EndInit();
			this.ReceivedMenu.ResumeLayout(false);
			this.SendedPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SendedTable)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
