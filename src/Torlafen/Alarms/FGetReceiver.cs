/*
 * Dialog for choosing one worker as an alarm message receiver, plus the channels (e-mail, SMS,
 * PUSH) used to notify them. Selecting a unit in the unit tree combo refills the worker combo from
 * the workers cache. Archived workers, workers of other units and anyone already in the receiver
 * list passed to SetContent are left out. Save runs CheskData, which on success stores the chosen
 * worker's Index in Result; the channel flags are then read through MsgType. The second SetContent
 * overload preselects a fixed worker and locks both combos, so only the channels can change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FentaTo;
using System.ComponentModel;

namespace Torlafen.Alarms
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Formatka wyboru odbiorcy komunikatów alarmu
	/// </summary>
	public class FGetReceiver : System.Windows.Forms.Form, ILocalizable, Plugins.IFormInitialize
	{

		#region Główne kontrolki kanwy poleceń

		private DevComponents.DotNetBar.Controls.ComboBoxEx CBWorkers;
        private CommonComp.ComboTreeUnits CBTreeUnits;
        private Label LabelOrgUnit;
        private CheckBox ChBoxEmail;
        private CheckBox ChBoxSMS;
        private Label LabelMsgType;
        private CheckBox ChBoxPUSH;
        private CommonComp.SaveCancelLogo saveCancelLogo1;
        private Label LabelWorker;
		
		#endregion
		
		#region Pola klasy
		
		/// <summary>
		/// Holds 0 until CheskData succeeds; it is read through Result.
		/// </summary>
		int mResult; //! indetyfikator wybranego użytkownika
		
		
		/// <summary>
		/// Lista odbiorców komunikatów
		/// </summary>
		List<AlarmReceiver> mReceiverList;
		
		#endregion

		private IContainer components;
		
		/// <summary>
		/// konstruktor
		/// </summary>
		public FGetReceiver()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Lokalizacja tekstów
			Localize();
		}
		
		
		/// <summary>
		/// Funkcja zwracająca identyfikator wybranego użytkownika
		/// </summary>
		public int Result
		{
			get {
				return mResult;
			}
		}
		
		/// <summary>
		/// Lokalizacja tekstów
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				Text = LC.Localizer["AlarmMod.FAddReceiverTitle"];
				LabelOrgUnit.Text = LC.Localizer["Common.LabJednOrg"];
				LabelWorker.Text = LC.Localizer["CardFiles.LabelWorker"];
				LabelMsgType.Text = LC.Localizer["AlarmMod.LabelMsgType"];
				ChBoxEmail.Text = LC.Localizer["AlarmMod.LabelMsgEmail"];
				ChBoxSMS.Text = LC.Localizer["AlarmMod.LabelMsgSMS"];
                ChBoxPUSH.Text = LC.Localizer["AlarmMod.LabelMsgPUSH"];
            }
		}
		
		#region Funkcje interfejsu

		public bool InitContent()
		{
			// Loads the unit tree; the worker combo stays empty until a unit is selected, because
			// only the SelectionChanged handler fills it.
			CBTreeUnits.RefreshTree(-1);
			return true;
		}
		
		#endregion Funkcje interfejsu
		
		/// <summary>
		/// Ukrycie panelu typów komunikatów
		/// </summary>
		internal void HideMsgTypes()
		{
			// Each box is unchecked as well as hidden, so MsgType returns no channels even though
			// the designer starts with e-mail checked.
			ChBoxEmail.Visible =false;
			ChBoxEmail.Checked = false;
			ChBoxSMS.Visible = false;
			ChBoxSMS.Checked = false;
			ChBoxPUSH.Visible = false;
			ChBoxPUSH.Checked = false;
			LabelMsgType.Visible = false;
		}

		/// <summary>
		/// Ustawia listę aktualnych odbiorców alarmu, aby nie mogły być wybierane do dodwania
		/// </summary>
		internal void SetContent(int id, List<AlarmReceiver> list)
		{
			// The list is stored before the unit changes, so any worker refill caused by the new
			// selection already excludes these receivers; a null list excludes nobody.
			mReceiverList = list;
			CBTreeUnits.SelectedUnitId = id;
		}
		
		/// <summary>
		/// Ustawia na liście użytkownika o podanym idzie
		/// </summary>
		internal void SetContent(int idWorker, AlarmMsgType msgType)
		{
			// If the cache or the worker is missing, the method returns without locking anything,
			// and the form stays fully editable.
			WorkersCache cache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
			if (cache == null)
				return;
			WorkerCacheObj worker = cache.TryGetItem(idWorker);
			if (worker == null)
				return;
			// The unit is set before the worker because a combo's SelectedItem can only pick an
			// item present in its list. Both combos are then disabled, leaving only the message
			// types editable.
			CBTreeUnits.SelectedUnitId = worker.IdOwner;
			CBWorkers.SelectedItem = worker;
			CBTreeUnits.Enabled = false;
			CBWorkers.Enabled = false;
			MsgType = msgType;
		}
		
		#region Reakcje na zdarzenia w kontrolkach okna
		
		private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
		{
			FillCBWorkes(CBTreeUnits.SelectedUnitId);
		}
		
		#endregion Reakcje na zdarzenia w kontrolkach okna

		private void saveCancelLogo1_ClickSave(object sender, EventArgs e)
		{
			// Setting DialogResult to None keeps the modal dialog open so the user can correct the
			// input, while OK closes it.
			if (CheskData())
				DialogResult = DialogResult.OK;
			else
				DialogResult = DialogResult.None ;
		}
		
		private bool CheskData()
		{
			// FillCBWorkes always resets the selection to -1, so a worker must be picked
			// explicitly before saving.
			if (CBWorkers.SelectedIndex < 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ErrNullWorker"],
				                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			// A missing e-mail address or cell phone only raises a warning: answering Yes
			// continues and No aborts the save. The SMS check follows the same pattern, and PUSH
			// has no such check.
			if (ChBoxEmail.Checked && string.IsNullOrEmpty(((WorkerCacheObj)CBWorkers.SelectedItem).Email))
			    if (TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ErrNullWorkerEmail"],
			                            LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == System.Windows.Forms.DialogResult.No)
			        return false;
			
			if (ChBoxSMS.Checked && string.IsNullOrEmpty(((WorkerCacheObj)CBWorkers.SelectedItem).CellPhone))
			    if (TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ErrNullWorkerPhone"],
			                            LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == System.Windows.Forms.DialogResult.No)
			        return false;
			
			
			// The stored value is the worker's cache Index, the same value IsInList compares with
			// AlarmReceiver.IdUser.
			mResult = ((WorkerCacheObj)CBWorkers.SelectedItem).Index;
			return true;
		}

		private void saveCancelLogo1_ClickHelp(object sender, EventArgs e)
		{
			AGS.ShowHelp(this, "FAddReceiver");
		}

		/// <summary>
		/// Uzupełnia comboboxa z pracownikami aktualnie zaznaczonej jednostki organizacyjnej
		/// </summary>
		/// <param name="idOwner">idetyfikator zaznaczonej jednostki org.</param>
		private void FillCBWorkes(int idOwner)
		{

			// Items and text are cleared first so that a worker from the previously selected unit
			// never stays selected.
			CBWorkers.Items.Clear();
			CBWorkers.Text = "";
			
			// A negative id means no unit is selected, so the combo is left empty.
			if (idOwner < 0)
				return;
			
			WorkersCache cache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
			if (cache == null)
				return;

			// A worker is listed only if not archived, not already a receiver, and owned by
			// exactly this unit, since plain equality does not include any child units.
			foreach (WorkerCacheObj worker in cache.Items)
				if (!worker.IsArchived && !IsInList(worker.Index) && worker.IdOwner == idOwner)
					CBWorkers.Items.Add(worker);
			
			CBWorkers.SelectedIndex = -1;
		}
		
		/// <summary>
		/// Funkcja czy istnieje odbiorca o podanym idzie
		/// </summary>
		/// <param name="id">id użytkownika</param>
		/// <returns></returns>
		bool IsInList(int id)
		{
			// Linear scan over the current receivers; a null list means nobody is excluded.
			if (mReceiverList == null)
				return false;
			foreach (AlarmReceiver item in mReceiverList)
				if (item.IdUser == id)
					return true;
			return false;
		}
	

		
		public AlarmMsgType MsgType
		{
			get{
				// Flags start from NoMsg and each checked box ORs in its channel; for example,
				// e-mail and PUSH checked give EMail | PUSH.
				AlarmMsgType msgType = AlarmMsgType.NoMsg;
				if (ChBoxEmail.Checked)
					msgType |= AlarmMsgType.EMail;
				if (ChBoxSMS.Checked)
					msgType |= AlarmMsgType.SMS;
				if (ChBoxPUSH.Checked)
					msgType |= AlarmMsgType.PUSH;
				return msgType;
			}
			set {
				// Each box is checked only when every bit of its channel flag is set in value, so
				// a value without that flag unchecks it.
				ChBoxEmail.Checked = ((int)value & (int)AlarmMsgType.EMail) == (int)AlarmMsgType.EMail;
				ChBoxSMS.Checked = ((int)value & (int)AlarmMsgType.SMS) == (int)AlarmMsgType.SMS;
				ChBoxPUSH.Checked = ((int)value & (int)AlarmMsgType.PUSH) == (int)AlarmMsgType.PUSH;
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
			this.LabelWorker = new System.Windows.Forms.Label();
			this.CBWorkers = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
			this.LabelOrgUnit = new System.Windows.Forms.Label();
			this.ChBoxEmail = new System.Windows.Forms.CheckBox();
			this.ChBoxSMS = new System.Windows.Forms.CheckBox();
			this.LabelMsgType = new System.Windows.Forms.Label();
			this.ChBoxPUSH = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// saveCancelLogo1
			// 
			this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.saveCancelLogo1.Location = new System.Drawing.Point(0, 128);
			this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.saveCancelLogo1.Name = "saveCancelLogo1";
			this.saveCancelLogo1.Size = new System.Drawing.Size(453, 48);
			this.saveCancelLogo1.TabIndex = 0;
			this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickSave);
			this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
			// 
			// LabelWorker
			// 
			this.LabelWorker.Location = new System.Drawing.Point(11, 68);
			this.LabelWorker.Name = "LabelWorker";
			this.LabelWorker.Size = new System.Drawing.Size(124, 13);
			this.LabelWorker.TabIndex = 14;
			this.LabelWorker.Text = "Pracownik";
			this.LabelWorker.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBWorkers
			// 
			this.CBWorkers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.CBWorkers.DisplayMember = "Text";
			this.CBWorkers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBWorkers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBWorkers.FormattingEnabled = true;
			this.CBWorkers.ItemHeight = 17;
			this.CBWorkers.Location = new System.Drawing.Point(141, 63);
			this.CBWorkers.Name = "CBWorkers";
			this.CBWorkers.Size = new System.Drawing.Size(300, 23);
			this.CBWorkers.TabIndex = 12;
			// 
			// CBTreeUnits
			// 
			this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
			this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
			this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBTreeUnits.ButtonDropDown.Visible = true;
			this.CBTreeUnits.ImageIndex = 0;
			this.CBTreeUnits.LicenseKey = "00000000-0000-0000-0000-000000000000";
			this.CBTreeUnits.Location = new System.Drawing.Point(141, 27);
			this.CBTreeUnits.Name = "CBTreeUnits";
			this.CBTreeUnits.SelectedUnit = null;
			this.CBTreeUnits.SelectedUnitId = -1;
			this.CBTreeUnits.Size = new System.Drawing.Size(300, 23);
			this.CBTreeUnits.TabIndex = 11;
			this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
			// 
			// LabelOrgUnit
			// 
			this.LabelOrgUnit.Location = new System.Drawing.Point(11, 33);
			this.LabelOrgUnit.Name = "LabelOrgUnit";
			this.LabelOrgUnit.Size = new System.Drawing.Size(124, 13);
			this.LabelOrgUnit.TabIndex = 13;
			this.LabelOrgUnit.Text = "Jednostka organizacyjna";
			this.LabelOrgUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ChBoxEmail
			// 
			this.ChBoxEmail.AutoSize = true;
			this.ChBoxEmail.Checked = true;
			this.ChBoxEmail.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChBoxEmail.Location = new System.Drawing.Point(141, 98);
			this.ChBoxEmail.Name = "ChBoxEmail";
			this.ChBoxEmail.Size = new System.Drawing.Size(53, 17);
			this.ChBoxEmail.TabIndex = 15;
			this.ChBoxEmail.Text = "e-mail";
			this.ChBoxEmail.UseVisualStyleBackColor = true;
			// 
			// ChBoxSMS
			// 
			this.ChBoxSMS.AutoSize = true;
			this.ChBoxSMS.Location = new System.Drawing.Point(205, 98);
			this.ChBoxSMS.Name = "ChBoxSMS";
			this.ChBoxSMS.Size = new System.Drawing.Size(49, 17);
			this.ChBoxSMS.TabIndex = 16;
			this.ChBoxSMS.Text = "SMS";
			this.ChBoxSMS.UseVisualStyleBackColor = true;
			// 
			// LabelMsgType
			// 
			this.LabelMsgType.Location = new System.Drawing.Point(11, 99);
			this.LabelMsgType.Name = "LabelMsgType";
			this.LabelMsgType.Size = new System.Drawing.Size(124, 13);
			this.LabelMsgType.TabIndex = 17;
			this.LabelMsgType.Text = "Typ komunikatu";
			this.LabelMsgType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ChBoxPUSH
			// 
			this.ChBoxPUSH.AutoSize = true;
			this.ChBoxPUSH.Location = new System.Drawing.Point(269, 98);
			this.ChBoxPUSH.Name = "ChBoxPUSH";
			this.ChBoxPUSH.Size = new System.Drawing.Size(56, 17);
			this.ChBoxPUSH.TabIndex = 18;
			this.ChBoxPUSH.Text = "PUSH";
			this.ChBoxPUSH.UseVisualStyleBackColor = true;
			// 
			// FGetReceiver
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(453, 176);
			this.Controls.Add(this.ChBoxPUSH);
			this.Controls.Add(this.LabelMsgType);
			this.Controls.Add(this.ChBoxSMS);
			this.Controls.Add(this.ChBoxEmail);
			this.Controls.Add(this.LabelWorker);
			this.Controls.Add(this.CBWorkers);
			this.Controls.Add(this.CBTreeUnits);
			this.Controls.Add(this.LabelOrgUnit);
			this.Controls.Add(this.saveCancelLogo1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FGetReceiver";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FAddReceiver";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion	
	}
}
