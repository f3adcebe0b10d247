/*
 * Builds a panel that creates an application login for a worker. The user picks an organizational
 * unit in CBTreeUnits, which refills CBWorkers with that unit's eligible workers. Picking a worker
 * copies its lowercased acronym into the login and user-name boxes. The access-level list is
 * filled by Init from the logged-in user's own level, so Init must be called after construction
 * and before UserRightLevel is read. mUserRightChanged is shared between the fill routines and the
 * level combo's change handler, and records only edits made after the list was filled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.CardFiles.Canvas
{
	/// <summary>
	/// Panel for creating an employee's application login with an access level no higher than the
	/// current user's.
	/// </summary>
	public class PersonLoginCanv : UserControl, ILocalizable, ICanvas
	{
		/// <summary>
		/// Item of ComboBoxRLevel; ToString supplies the shown localized text.
		/// </summary>
		class UserRLevel
		{
			public UserRLevel(EUserRightLevel level, string name)
			{
				mName = name;
				mLevel = level;
			}
			public override string ToString()
			{
				return mName;
			}
			public EUserRightLevel RightLevel
			{
				get { return mLevel; }
			}
			
			private string mName;
			private EUserRightLevel mLevel;
		}

		/// <summary>
		/// Set by every SelectedIndexChanged of ComboBoxRLevel and cleared at the end of
		/// FillComboBoxRLevel; the caller can also read or reset it through UserRightChanged.
		/// </summary>
		private bool mUserRightChanged;

		#region VS generated
		private System.ComponentModel.IContainer components;
		private Label LabelRLevel;
		private Label LabelRepPass;
		private Label LabelPass;
		private Label LabelLogin;
		public ComboBoxEx ComboBoxRLevel;
		public SecureTextBox SecTextBoxRepPass;
		public SecureTextBox SecTextBoxPass;
		public TextBox TextBoxLogin;
		public TextBox TextBoxUserName;
		public ComboBoxEx CBWorkers;
		public ComboTreeUnits CBTreeUnits;
		private Label LabelUserName;
		private Label LabelWorker;
		private Label LabelOrgUnit;
		#endregion

		/// <summary>
		/// Localize runs after InitializeComponent because it writes to the labels created there;
		/// without a localizer the designer's texts remain.
		/// </summary>
		public PersonLoginCanv()
		{
			this.InitializeComponent();
			Localize();
		}

		/// <summary>
		/// Must run before use; the levels offered depend on the logged-in user's own level.
		/// </summary>
		public void Init()
		{
			FillComboBoxRLevel();
		}

		#region ILocalizable Members

		public void Localize()
		{
			if (LC.Localizer != null)
			{
				LabelRLevel.Text = LC.Localizer["CardFiles.LabelRLevel"];
				LabelUserName.Text = LC.Localizer["CardFiles.LabelUserName"];
				LabelRepPass.Text = LC.Localizer["TorlafenClient.RepeatPassword"];
				LabelPass.Text = LC.Localizer["TorlafenClient.Password"];
				LabelLogin.Text = LC.Localizer["TorlafenClient.Login"];
				LabelOrgUnit.Text = LC.Localizer["Common.LabJednOrg"];
				LabelWorker.Text = LC.Localizer["CardFiles.LabelWorker"];
			}
		}

		#endregion
		/// <summary>
		/// The list and any typed text are cleared first, so a worker from the previously chosen
		/// unit cannot remain selected.
		/// </summary>
		public void FillCBWorkes(int idOwner)
		{
			CBWorkers.Items.Clear();
			CBWorkers.Text = "";
			// A negative id means no unit is selected; the worker list stays empty.
			if (idOwner < 0)
				return;
			// Workers come from the shared cache; if it is missing or is not a WorkersCache, the
			// list simply stays empty.
			WorkersCache workerCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;
			if (workerCache == null)
				return;
			// Only unarchived workers of this unit without an application login can be chosen.
			foreach (WorkerCacheObj item in workerCache.Items)
				if (!item.IsAppUser && item.IdOwner == idOwner && !item.IsArchived)
					CBWorkers.Items.Add(item);
			// Nothing is preselected, so the login fields are only filled once the user picks a
			// worker.
			CBWorkers.SelectedIndex = -1;
		}

		/// <summary>
		/// Any item in ComboBoxRLevel that is not a UserRLevel makes both the getter and the setter
		/// throw; with nothing selected the getter reads NoRights.
		/// </summary>
		public EUserRightLevel UserRightLevel
		{
			get 
			{
				if (ComboBoxRLevel.SelectedItem != null)
				{
					UserRLevel rLevel = ComboBoxRLevel.SelectedItem as UserRLevel;
					if (rLevel == null)
						throw new Exception("Invalid parameter");
					return rLevel.RightLevel;
				}
				return EUserRightLevel.NoRights;
			}
			set
			{
				// NoRights clears the selection; a level not in the list leaves the current
				// selection unchanged.
				if (value == EUserRightLevel.NoRights)
				{
					ComboBoxRLevel.SelectedIndex = -1;
					return;
				}
				foreach(object o in ComboBoxRLevel.Items)
				{
					UserRLevel rLevel = o as UserRLevel;
					if (!(o is UserRLevel))
						throw new Exception("Invalid parameter");
					if (rLevel.RightLevel == value)
					{
						ComboBoxRLevel.SelectedItem = o;
						return;
					}
				}
			}
		}
		/// <summary>
		/// Lets the caller test whether the level was changed after filling, and clear that mark
		/// again.
		/// </summary>
		public bool UserRightChanged
		{
			get { return mUserRightChanged; }
			set { mUserRightChanged = value; }
		}

		private void FillComboBoxRLevel()
		{
			ComboBoxRLevel.Items.Clear();
			// Any other level of the current user leaves the list empty, and UserRightLevel then
			// reads NoRights.
			switch(AGS.Glob.User.UserLevel)
			{
					//Admin (the top level is UserInfo's TopLevel, every grant and unit)
				case EUserRightLevel.ServiceAdmin:
				case EUserRightLevel.ClientAdmin:
				case EUserRightLevel.TopLevel:
					SetupAllRights();
					break;
					//PowerUser
				case EUserRightLevel.PowerUser:
					SetupPowerUserRights();
					break;
					//Specialist
				case EUserRightLevel.Specialist:
					SetupSpecialistRights();
					break;
			}
			// The Setup calls above change SelectedIndex and so fire
			// ComboBoxRLevel_SelectedIndexChanged; resetting here means the flag only reports
			// changes the user makes afterwards.
			mUserRightChanged = false;
		}
		/// <summary>
		/// For a ClientAdmin the list is Limited, PowerUser, Specialist, ClientAdmin; for
		/// ServiceAdmin or TopLevel, ServiceUser and ServiceAdmin follow, giving six items.
		/// </summary>
		private void SetupAllRights()
		{
			ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.Limited, LC.Localizer["TorlafenClient.AppUser"]));
			ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.PowerUser, LC.Localizer["TorlafenClient.PowerUser"]));
			ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.Specialist, LC.Localizer["TorlafenClient.Specialist"]));
			ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.ClientAdmin, LC.Localizer["TorlafenClient.ClientAdmin"]));
			// The service levels are above the client administrator's own, so it is not offered them.
			if (AGS.Glob.User.UserLevel != EUserRightLevel.ClientAdmin)
			{
				ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.ServiceUser, LC.Localizer["TorlafenClient.ServiceUser"]));
				ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.ServiceAdmin, LC.Localizer["TorlafenClient.ServiceAdmin"]));
			}
			// Index 1 is PowerUser in every list, so that is the default offered.
			ComboBoxRLevel.SelectedIndex = 1;
		}
		/// <summary>
		/// A Specialist can grant up to its own level: three items, with PowerUser preselected at
		/// index 1.
		/// </summary>
		private void SetupSpecialistRights()
		{
			ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.Limited, LC.Localizer["TorlafenClient.AppUser"]));
			ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.PowerUser, LC.Localizer["TorlafenClient.PowerUser"]));
			ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.Specialist, LC.Localizer["TorlafenClient.Specialist"]));
			ComboBoxRLevel.SelectedIndex = 1;
		}
		/// <summary>
		/// A PowerUser gets only Limited and its own level; index 1 again selects PowerUser.
		/// </summary>
		private void SetupPowerUserRights()
		{
			ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.Limited, LC.Localizer["TorlafenClient.AppUser"]));
			ComboBoxRLevel.Items.Add(new UserRLevel(EUserRightLevel.PowerUser, LC.Localizer["TorlafenClient.PowerUser"]));
			ComboBoxRLevel.SelectedIndex = 1;
		}


		private void TextBoxLogin_TextChanged(object sender, EventArgs e)
		{
			// The user name follows every login edit, overwriting anything typed into it before.
			TextBoxUserName.Text = TextBoxLogin.Text;
		}

		/// <summary>
		/// Any selection change counts, including one made in code through the UserRightLevel
		/// setter.
		/// </summary>
		private void ComboBoxRLevel_SelectedIndexChanged(object sender, EventArgs e)
		{
			mUserRightChanged = true;
		}

		private void CBWorkers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The hard cast relies on FillCBWorkes adding only WorkerCacheObj items; a null
			// selection after the list is cleared or reset to -1 returns below.
			WorkerCacheObj worker = (WorkerCacheObj)CBWorkers.SelectedItem;
			//to musi być. Combo bowiem może stracić focus przez kliknięcie w worker do którego nie ma uprawnień
			if (worker == null)
				return;
			// Setting the login fires TextBoxLogin_TextChanged, which already copies it to the
			// user name; the next line writes the same value again. Example: acronym ABC gives
			// login and user name abc, lowercased with the current culture.
			TextBoxLogin.Text = worker.Acronym.ToLower();
			TextBoxUserName.Text = worker.Acronym.ToLower();
		}

		private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
		{
			// SelectedUnitId starts at -1 when no unit is chosen, which FillCBWorkes treats as an
			// empty worker list.
			FillCBWorkes(CBTreeUnits.SelectedUnitId);
		}
		#region VS generated
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's container is released here; base.Dispose disposes the child
			// controls through the Controls collection.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComboBoxRLevel = new ComboBoxEx();
			SecTextBoxRepPass = new SecureTextBox();
			SecTextBoxPass = new SecureTextBox();
			LabelRLevel = new Label();
			TextBoxLogin = new TextBox();
			LabelRepPass = new Label();
			LabelPass = new Label();
			LabelLogin = new Label();
			TextBoxUserName = new TextBox();
			LabelUserName = new Label();
			LabelWorker = new Label();
			CBWorkers = new ComboBoxEx();
			CBTreeUnits = new ComboTreeUnits(this.components);
			LabelOrgUnit = new Label();
			this.SuspendLayout();
			//
			// ComboBoxRLevel
			//
			this.ComboBoxRLevel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ComboBoxRLevel.DisplayMember = "Text";
			this.ComboBoxRLevel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ComboBoxRLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxRLevel.FormattingEnabled = true;
			this.ComboBoxRLevel.ItemHeight = 16;
			this.ComboBoxRLevel.Location = new System.Drawing.Point(154, 233);
			this.ComboBoxRLevel.Name = "ComboBoxRLevel";
			this.ComboBoxRLevel.Size = new System.Drawing.Size(295, 22);
			this.ComboBoxRLevel.TabIndex = 4;
			this.ComboBoxRLevel.SelectedIndexChanged += new EventHandler(this.ComboBoxRLevel_SelectedIndexChanged);
			//
			// SecTextBoxRepPass
			//
			this.SecTextBoxRepPass.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.SecTextBoxRepPass.Location = new System.Drawing.Point(154, 169);
			this.SecTextBoxRepPass.Name = "SecTextBoxRepPass";
			this.SecTextBoxRepPass.PasswordChar = '*';
			this.SecTextBoxRepPass.SecureText = ((System.Security.SecureString)(new System.Security.SecureString()));
			this.SecTextBoxRepPass.ShowDialogWhenPasting = false;
			this.SecTextBoxRepPass.Size = new System.Drawing.Size(295, 20);
			this.SecTextBoxRepPass.TabIndex = 2;
			this.SecTextBoxRepPass.UseSystemPasswordChar = true;
			//
			// SecTextBoxPass
			//
			this.SecTextBoxPass.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.SecTextBoxPass.Location = new System.Drawing.Point(154, 137);
			this.SecTextBoxPass.Name = "SecTextBoxPass";
			this.SecTextBoxPass.PasswordChar = '*';
			this.SecTextBoxPass.SecureText = ((System.Security.SecureString)(new System.Security.SecureString()));
			this.SecTextBoxPass.ShowDialogWhenPasting = false;
			this.SecTextBoxPass.Size = new System.Drawing.Size(295, 20);
			this.SecTextBoxPass.TabIndex = 1;
			this.SecTextBoxPass.UseSystemPasswordChar = true;
			// 
			// LabelRLevel
			// 
			this.LabelRLevel.Location = new System.Drawing.Point(20, 233);
			this.LabelRLevel.Name = "LabelRLevel";
			this.LabelRLevel.Size = new System.Drawing.Size(128, 23);
			this.LabelRLevel.TabIndex = 15;
			this.LabelRLevel.Text = "Poziom uprawnień";
			this.LabelRLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxLogin
			// 
			this.TextBoxLogin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.TextBoxLogin.Location = new System.Drawing.Point(154, 105);
			this.TextBoxLogin.Name = "TextBoxLogin";
			this.TextBoxLogin.Size = new System.Drawing.Size(295, 20);
			this.TextBoxLogin.TabIndex = 0;
			this.TextBoxLogin.TextChanged += new EventHandler(this.TextBoxLogin_TextChanged);
			// 
			// LabelRepPass
			// 
			this.LabelRepPass.Location = new System.Drawing.Point(17, 167);
			this.LabelRepPass.Name = "LabelRepPass";
			this.LabelRepPass.Size = new System.Drawing.Size(131, 23);
			this.LabelRepPass.TabIndex = 13;
			this.LabelRepPass.Text = "Powtórz hasło";
			this.LabelRepPass.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelPass
			// 
			this.LabelPass.Location = new System.Drawing.Point(17, 135);
			this.LabelPass.Name = "LabelPass";
			this.LabelPass.Size = new System.Drawing.Size(131, 23);
			this.LabelPass.TabIndex = 12;
			this.LabelPass.Text = "Hasło";
			this.LabelPass.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelLogin
			// 
			this.LabelLogin.Location = new System.Drawing.Point(17, 103);
			this.LabelLogin.Name = "LabelLogin";
			this.LabelLogin.Size = new System.Drawing.Size(131, 23);
			this.LabelLogin.TabIndex = 11;
			this.LabelLogin.Text = "Login";
			this.LabelLogin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxUserName
			// 
			this.TextBoxUserName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.TextBoxUserName.Location = new System.Drawing.Point(154, 201);
			this.TextBoxUserName.Name = "TextBoxUserName";
			this.TextBoxUserName.Size = new System.Drawing.Size(295, 20);
			this.TextBoxUserName.TabIndex = 3;
			// 
			// LabelUserName
			// 
			this.LabelUserName.Location = new System.Drawing.Point(17, 201);
			this.LabelUserName.Name = "LabelUserName";
			this.LabelUserName.Size = new System.Drawing.Size(131, 23);
			this.LabelUserName.TabIndex = 19;
			this.LabelUserName.Text = "Nazwa użytkownika";
			this.LabelUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelWorker
			// 
			this.LabelWorker.Location = new System.Drawing.Point(24, 75);
			this.LabelWorker.Name = "LabelWorker";
			this.LabelWorker.Size = new System.Drawing.Size(124, 13);
			this.LabelWorker.TabIndex = 10;
			this.LabelWorker.Text = "Pracownik";
			this.LabelWorker.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBWorkers
			// 
			this.CBWorkers.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.CBWorkers.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.CBWorkers.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.CBWorkers.DisplayMember = "Text";
			this.CBWorkers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBWorkers.FormattingEnabled = true;
			this.CBWorkers.ItemHeight = 17;
			this.CBWorkers.Location = new System.Drawing.Point(154, 70);
			this.CBWorkers.Name = "CBWorkers";
			this.CBWorkers.Size = new System.Drawing.Size(295, 23);
			this.CBWorkers.TabIndex = 1;
			this.CBWorkers.SelectedIndexChanged += new System.EventHandler(this.CBWorkers_SelectedIndexChanged);
			// 
			// CBTreeUnits
			// 
			this.CBTreeUnits.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
			this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
			this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBTreeUnits.ButtonDropDown.Visible = true;
			this.CBTreeUnits.ImageIndex = 0;
			this.CBTreeUnits.LicenseKey = "YOUR-LICENSE-KEY";
			this.CBTreeUnits.Location = new System.Drawing.Point(154, 34);
			this.CBTreeUnits.Name = "CBTreeUnits";
			this.CBTreeUnits.SelectedUnit = null;
			this.CBTreeUnits.SelectedUnitId = -1;
			this.CBTreeUnits.ShowFindTextBox = true;
			this.CBTreeUnits.Size = new System.Drawing.Size(295, 23);
			this.CBTreeUnits.TabIndex = 0;
			this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
			// 
			// LabelOrgUnit
			// 
			this.LabelOrgUnit.Location = new System.Drawing.Point(24, 40);
			this.LabelOrgUnit.Name = "LabelOrgUnit";
			this.LabelOrgUnit.Size = new System.Drawing.Size(124, 13);
			this.LabelOrgUnit.TabIndex = 7;
			this.LabelOrgUnit.Text = "Jednostka organizacyjna";
			this.LabelOrgUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PersonLoginCanv
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.LabelWorker);
			this.Controls.Add(this.CBWorkers);
			this.Controls.Add(this.TextBoxUserName);
			this.Controls.Add(this.CBTreeUnits);
			this.Controls.Add(this.LabelOrgUnit);
			this.Controls.Add(this.LabelUserName);
			this.Controls.Add(this.ComboBoxRLevel);
			this.Controls.Add(this.SecTextBoxRepPass);
			this.Controls.Add(this.SecTextBoxPass);
			this.Controls.Add(this.LabelRLevel);
			this.Controls.Add(this.TextBoxLogin);
			this.Controls.Add(this.LabelRepPass);
			this.Controls.Add(this.LabelPass);
			this.Controls.Add(this.LabelLogin);
			this.Name = "PersonLoginCanv";
			this.Size = new System.Drawing.Size(498, 280);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Implemented explicitly, so that ICanvas reads and writes the control's own Name
		/// property.
		/// </summary>
		string ICanvas.Name
		{
			get { return Name; }
			set { this.Name=value; }
		}

		#endregion
	}
}
