/*
 * Provides the settings page for road-card auto-fill: it loads the road-card configuration through
 * a provider and shows the auto-fill switch, three limits on unassigned remainders, the target for
 * remainders and two template choices. On save it writes them back as XML into a global
 * configuration record. InitContent sets Enabled from the auto-fill permission and hides the
 * template controls below System rights. SetContent fills the controls, and GetContent validates
 * them and saves. The two methods share autoFillConfig, so GetContent expects SetContent to have
 * run first; otherwise fields it does not write come from a fresh DTO.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using WebApiLibrary.Permissions;

namespace Torlafen.CardFiles.RoadCards
{
	public class RoadCardCfgCanv : UserControl, IConfigCanvas, ILocalizable
	{
		/// <summary>
		/// Built over the same baseGlobalConfig instance that GetContent later fills with XML and
		/// adds or modifies.
		/// </summary>
		Config.RoadCardConfigProvider configProvider;
		/// <summary>
		/// Replaced by the loaded object in SetContent; GetContent writes UI values into it, so
		/// fields it skips keep their loaded values.
		/// </summary>
		public BradeZaWebApi.Application.Shared.RoadCards.AutoFillConfigDto autoFillConfig = new BradeZaWebApi.Application.Shared.RoadCards.AutoFillConfigDto();
		public Torlafen.Kernel.BaseGlobalConfig baseGlobalConfig = new BaseGlobalConfig();
		/// <summary>
		/// Read in InitContent; only the System level keeps the template combos visible.
		/// </summary>
		private Torlafen.DataTypes.EUserRightLevel currentUserRights;

		public RoadCardCfgCanv()
		{
			InitializeComponent();

			// Stays disabled until InitContent applies the permission check.
			Enabled = false;
			// Matches the checkbox, which starts unchecked.
			EnableControls(false);

			Localize();
			configProvider = new Config.RoadCardConfigProvider(baseGlobalConfig);
			// Fills each combo once, in enum order, so SetContent can select among these items by
			// TemplateType.
			FillComboSapTemplate();
			FillComboPrintRoadCardTemplate();
		}

		private void FillComboSapTemplate()
		{
			foreach (BradeZaWebApi.Application.Shared.RoadCards.SapExportTemplateType templateType in Enum.GetValues(typeof(BradeZaWebApi.Application.Shared.RoadCards.SapExportTemplateType)))
			{
				ComboSapTemplate.Items.Add(new SapTemplateComboItem(templateType));
			}
		}

		private void FillComboPrintRoadCardTemplate()
		{
			foreach (BradeZaWebApi.Application.Shared.RoadCards.PrintRoadCardTemplateType templateType in Enum.GetValues(typeof(BradeZaWebApi.Application.Shared.RoadCards.PrintRoadCardTemplateType)))
			{
				ComboPrintTemplate.Items.Add(new PrintRoadCardTemplateComboItem(templateType));
			}
		}

		public string MenuItemName
		{
			get
			{
				// A fixed caption; Localize below is empty, so it is not translated.
				return "Karta drogowa";
			}
		}
		public void InitContent()
		{
			currentUserRights = AGS.Glob.User.UserLevel;

			// Enabled also serves as the permission flag that GetContent checks before saving
			// anything.
			Enabled = WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(UserPermission.RoadCards_ConfigurationAutoFill);
			// Makes each combo show the Text property of the nested item objects.
			ComboSapTemplate.DisplayMember = "Text";
			ComboPrintTemplate.DisplayMember = "Text";

			// The combos stay filled and selected even when hidden, so GetContent writes back the
			// stored templates unchanged.
			if (currentUserRights != Torlafen.DataTypes.EUserRightLevel.System)
			{
				ComboSapTemplate.Visible = false;
				LabelSapTemplate.Visible = false;
				ComboPrintTemplate.Visible = false;
				LabelPrintTemplate.Visible = false;
			}
		}
		public void SetContent()
		{
			// Only AutoFillConfig is kept in a field; the template types are read straight from
			// this object below.
			var cnt = configProvider.GetRoadCardConfig();
			autoFillConfig = cnt.AutoFillConfig;
			try
			{
				// Changing Checked raises CheckedChanged, which calls EnableControls; an unchanged
				// false value keeps the state set in the constructor.
				CheckBoxEnable.Checked = autoFillConfig.Enabled;
				// NumericUpDown throws when a stored value is outside its range (0–10000 km, 0–744
				// h, 0–44640 min). The catch below then only logs, and the controls not yet set
				// keep their designer defaults, including both template combos.
				NumMaxUnassignedKilometers.Value = (decimal)autoFillConfig.MaxUnassignedKilometers;
				NumMaxUnassignedMachineHours.Value = (decimal)autoFillConfig.MaxUnassignedMachineHours;
				NumMaxUnassignedMinutes.Value = (decimal)autoFillConfig.MaxUnassignedMinutes;

				// Both radio buttons share one container, so checking one clears the other; the
				// designer starts with AssignToLastTask checked.
				if (autoFillConfig.AssignToLastTask)
					RadioButtonAssignToLastTask.Checked = true;
				else
					RadioButtonAssignProportionally.Checked = true;

				// FirstOrDefault yields null for a stored type not in the list, which leaves the
				// combo with no selection.
				ComboSapTemplate.SelectedItem = ComboSapTemplate.Items.Cast<SapTemplateComboItem>().FirstOrDefault(x => x.TemplateType == cnt.SapExportTemplateType);

				ComboPrintTemplate.SelectedItem = ComboPrintTemplate.Items.Cast<PrintRoadCardTemplateComboItem>().FirstOrDefault(x => x.TemplateType == cnt.PrintRoadCardTemplateType);
			}
			catch (Exception ex)
			{
				// The exception is not rethrown, so the caller cannot tell that loading stopped
				// partway.
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
			}

		}

		public bool GetContent()
		{
			// Without the auto-fill permission nothing is saved, not even the template choices,
			// yet the call still reports success.
			if (!Enabled)
				return true;

			// The switch itself is always saved, even when it is turned off.
			autoFillConfig.Enabled = CheckBoxEnable.Checked;

			// When auto-fill is off, the limits and target keep the values loaded in SetContent,
			// so the UI values are ignored.
			if (autoFillConfig.Enabled)
			{
				autoFillConfig.MaxUnassignedKilometers = (double)NumMaxUnassignedKilometers.Value;
				autoFillConfig.MaxUnassignedMachineHours = (double)NumMaxUnassignedMachineHours.Value;
				autoFillConfig.MaxUnassignedMinutes = (int)NumMaxUnassignedMinutes.Value;
				// True means the remainder goes to the last cost; false means it is spread across
				// all costs in proportion.
				autoFillConfig.AssignToLastTask = RadioButtonAssignToLastTask.Checked;

				// At least one limit must be positive. Returning false leaves the stored
				// configuration untouched.
				if (autoFillConfig.MaxUnassignedKilometers <= 0 && autoFillConfig.MaxUnassignedMachineHours <= 0 && autoFillConfig.MaxUnassignedMinutes <= 0)
				{
					// For example, 0 km, 0 h and 30 min passes, while 0, 0 and 0 shows this
					// message and saves nothing.
					TorlafenMessageBox.Show("Zdefiniuj niezerową wartość dla przynajmniej jednego rodzaju pozostałości.", "Konfiguracja - Karta drogowa");
					return false;
				}
			}

			// Reloads the stored configuration so that only the fields below are overwritten and
			// the rest keep their saved values.
			var cnt = configProvider.GetRoadCardConfig();
			// Puts the field object into the reloaded configuration, replacing the stored
			// auto-fill block as a whole.
			cnt.AutoFillConfig = autoFillConfig;
			// No selection, for example a stored value missing from the enum, is saved as None;
			// for the print template it is saved as Default.
			cnt.SapExportTemplateType = (ComboSapTemplate.SelectedItem as SapTemplateComboItem)?.TemplateType ?? BradeZaWebApi.Application.Shared.RoadCards.SapExportTemplateType.None;
			cnt.PrintRoadCardTemplateType = (ComboPrintTemplate.SelectedItem as PrintRoadCardTemplateComboItem)?.TemplateType ?? BradeZaWebApi.Application.Shared.RoadCards.PrintRoadCardTemplateType.Default;

			// The XML is assigned before the user check, so without a logged-in user it stays only
			// in memory.
			baseGlobalConfig.Config = FentaTo.XmlSerializationSupport.Instance.SerializeToXml(cnt, true, true);

			if (AGS.Glob.User == null)
			{
				// Reports success although nothing was written to storage.
				return true;
			}

			// A null id means no row exists yet, so the first save inserts and later saves modify.
			if (baseGlobalConfig.IdGlobalConfig.IsNull)
				baseGlobalConfig.AddGlobalConfig();
			else
				baseGlobalConfig.ModGlobalConfig();

			return true;
		}
		/// <summary>
		/// Only the parameterless SetContent and GetContent are supported.
		/// </summary>
		public void SetContent(object cnt)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Like the overload above, this always throws.
		/// </summary>
		public bool GetContent(ref object cnt)
		{
			throw new NotSupportedException();
		}
		public void Localize()
		{
		}
		void CheckBoxEnable_CheckedChanged(object sender, EventArgs e)
		{
			// Wired up in InitializeComponent; toggling the checkbox enables or disables the limit
			// and target controls together.
			EnableControls(CheckBoxEnable.Checked);
		}
		/// <summary>
		/// The template combos and their labels are left out here, so they stay usable while
		/// auto-fill is off.
		/// </summary>
		void EnableControls(bool value)
		{
			LabelDistance.Enabled = value;
			LabelTime.Enabled = value;
			LabelMinute.Enabled = value;
			LabelKm.Enabled = value;
			NumMaxUnassignedMinutes.Enabled = value;
			NumMaxUnassignedKilometers.Enabled = value;
			LabelMachineHours.Enabled = value;
			NumMaxUnassignedMachineHours.Enabled = value;
			LabeHour.Enabled = value;
			label1.Enabled = value;
			RadioButtonAssignToLastTask.Enabled = value;
			RadioButtonAssignProportionally.Enabled = value;
			label2.Enabled = value;
			label3.Enabled = value;
		}

		#region Nested types

		/// <summary>
		/// Wraps an enum value for the combo, which shows Text through DisplayMember. Unmapped
		/// values display as "(brak)".
		/// </summary>
		class SapTemplateComboItem
		{
			/// <summary>
			/// Set once in the constructor and shown through DisplayMember.
			/// </summary>
			public string Text { get; private set; }
			public BradeZaWebApi.Application.Shared.RoadCards.SapExportTemplateType TemplateType { get; private set; }

			public SapTemplateComboItem(BradeZaWebApi.Application.Shared.RoadCards.SapExportTemplateType type)
			{
				TemplateType = type;
				SetText();
			}

			private void SetText()
			{
				// None and any value without a case fall through to the same "(brak)" text.
				switch (TemplateType)
				{
					case BradeZaWebApi.Application.Shared.RoadCards.SapExportTemplateType.TaltevanOperator:
						Text = "Taltevan Operator";
						break;
					case BradeZaWebApi.Application.Shared.RoadCards.SapExportTemplateType.TaltevanSerwis:
						Text = "Taltevan Serwis";
						break;
					case BradeZaWebApi.Application.Shared.RoadCards.SapExportTemplateType.None:
					default:
						Text = "(brak)";
						break;
				}
			}
		}

		/// <summary>
		/// Same pattern as SapTemplateComboItem: Default and any value without a case share one
		/// fixed text.
		/// </summary>
		class PrintRoadCardTemplateComboItem
		{
			public string Text { get; private set; }
			public BradeZaWebApi.Application.Shared.RoadCards.PrintRoadCardTemplateType TemplateType { get; private set; }

			public PrintRoadCardTemplateComboItem(BradeZaWebApi.Application.Shared.RoadCards.PrintRoadCardTemplateType type)
			{
				TemplateType = type;
				SetText();
			}

			private void SetText()
			{
				// Only TaltevanOperator has its own text; every other value shows the
				// default-template caption.
				switch (TemplateType)
				{
					case BradeZaWebApi.Application.Shared.RoadCards.PrintRoadCardTemplateType.TaltevanOperator:
						Text = "Taltevan Operator";
						break;
					case BradeZaWebApi.Application.Shared.RoadCards.PrintRoadCardTemplateType.Default:
					default:
						Text = "Domyślny szablon";
						break;
				}
			}
		}

		#endregion

		#region protected override void Dispose(bool disposing)
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Explicit interface member that forwards to Control.Name, which InitializeComponent sets
		/// to "RoadCardCfgCanv".
		/// </summary>
		string Torlafen.Kernel.IConfigCanvas.Name {
			get{return this.Name;}
			set{this.Name = value;}
		}
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label LabelPrintTemplate;
		private System.Windows.Forms.ComboBox ComboPrintTemplate;
		private System.Windows.Forms.ComboBox ComboSapTemplate;
		private System.Windows.Forms.Label LabelSapTemplate;
		private Torlafen.Kernel.BevelLine BevelConnection;
		private System.Windows.Forms.Label LabelDistance;
		private System.Windows.Forms.FolderBrowserDialog FolderBrowserDlg;
		private System.Windows.Forms.Label LabelTime;
		private System.Windows.Forms.Label LabelMinute;
		private System.Windows.Forms.Label LabelKm;
		private System.Windows.Forms.NumericUpDown NumMaxUnassignedMinutes;
		private System.Windows.Forms.NumericUpDown NumMaxUnassignedKilometers;
		private TableLayoutPanel tableLayoutPanel1;
		private CheckBox CheckBoxEnable;
		private Label LabelMachineHours;
		private NumericUpDown NumMaxUnassignedMachineHours;
		private Label LabeHour;
		private Label label1;
		private RadioButton RadioButtonAssignToLastTask;
		private RadioButton RadioButtonAssignProportionally;
		private Label label2;
		private Label label3;

		/// <summary>
		/// Designer layout: the limit fields start at 20 km, 1 h and 60 min. These values stay in
		/// place whenever SetContent stops before overwriting them.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelDistance = new System.Windows.Forms.Label();
			this.FolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.LabelTime = new System.Windows.Forms.Label();
			this.LabelMinute = new System.Windows.Forms.Label();
			this.LabelKm = new System.Windows.Forms.Label();
			this.NumMaxUnassignedMinutes = new System.Windows.Forms.NumericUpDown();
			this.NumMaxUnassignedKilometers = new System.Windows.Forms.NumericUpDown();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.LabelMachineHours = new System.Windows.Forms.Label();
			this.CheckBoxEnable = new System.Windows.Forms.CheckBox();
			this.NumMaxUnassignedMachineHours = new System.Windows.Forms.NumericUpDown();
			this.LabeHour = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.RadioButtonAssignToLastTask = new System.Windows.Forms.RadioButton();
			this.RadioButtonAssignProportionally = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.LabelSapTemplate = new System.Windows.Forms.Label();
			this.ComboSapTemplate = new System.Windows.Forms.ComboBox();
			this.ComboPrintTemplate = new System.Windows.Forms.ComboBox();
			this.LabelPrintTemplate = new System.Windows.Forms.Label();
			this.BevelConnection = new Torlafen.Kernel.BevelLine();
			((System.ComponentModel.ISupportInitialize)(this.NumMaxUnassignedMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumMaxUnassignedKilometers)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumMaxUnassignedMachineHours)).BeginInit();
			this.SuspendLayout();
			// 
			// LabelDistance
			// 
			this.LabelDistance.AutoSize = true;
			this.LabelDistance.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelDistance.Location = new System.Drawing.Point(70, 76);
			this.LabelDistance.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.LabelDistance.Name = "LabelDistance";
			this.LabelDistance.Size = new System.Drawing.Size(160, 32);
			this.LabelDistance.TabIndex = 26;
			this.LabelDistance.Text = "Licznika kilometrów*";
			this.LabelDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LabelTime
			// 
			this.LabelTime.AutoSize = true;
			this.LabelTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelTime.Location = new System.Drawing.Point(70, 140);
			this.LabelTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.LabelTime.Name = "LabelTime";
			this.LabelTime.Size = new System.Drawing.Size(160, 32);
			this.LabelTime.TabIndex = 26;
			this.LabelTime.Text = "Czasów*";
			this.LabelTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LabelMinute
			// 
			this.LabelMinute.AutoSize = true;
			this.LabelMinute.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelMinute.Location = new System.Drawing.Point(318, 140);
			this.LabelMinute.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.LabelMinute.Name = "LabelMinute";
			this.LabelMinute.Size = new System.Drawing.Size(43, 32);
			this.LabelMinute.TabIndex = 26;
			this.LabelMinute.Text = "min.";
			this.LabelMinute.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LabelKm
			// 
			this.LabelKm.AutoSize = true;
			this.LabelKm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelKm.Location = new System.Drawing.Point(318, 76);
			this.LabelKm.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.LabelKm.Name = "LabelKm";
			this.LabelKm.Size = new System.Drawing.Size(43, 32);
			this.LabelKm.TabIndex = 26;
			this.LabelKm.Text = "km";
			this.LabelKm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NumMaxUnassignedMinutes
			// 
			this.NumMaxUnassignedMinutes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.NumMaxUnassignedMinutes.Location = new System.Drawing.Point(238, 145);
			this.NumMaxUnassignedMinutes.Margin = new System.Windows.Forms.Padding(4);
			this.NumMaxUnassignedMinutes.Maximum = new decimal(new int[] {
            44640,
            0,
            0,
            0});
			this.NumMaxUnassignedMinutes.Name = "NumMaxUnassignedMinutes";
			this.NumMaxUnassignedMinutes.Size = new System.Drawing.Size(72, 22);
			this.NumMaxUnassignedMinutes.TabIndex = 55;
			this.NumMaxUnassignedMinutes.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
			// 
			// NumMaxUnassignedKilometers
			// 
			this.NumMaxUnassignedKilometers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.NumMaxUnassignedKilometers.Location = new System.Drawing.Point(238, 81);
			this.NumMaxUnassignedKilometers.Margin = new System.Windows.Forms.Padding(4);
			this.NumMaxUnassignedKilometers.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.NumMaxUnassignedKilometers.Name = "NumMaxUnassignedKilometers";
			this.NumMaxUnassignedKilometers.Size = new System.Drawing.Size(72, 22);
			this.NumMaxUnassignedKilometers.TabIndex = 55;
			this.NumMaxUnassignedKilometers.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.ColumnCount = 6;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.LabelMachineHours, 2, 4);
			this.tableLayoutPanel1.Controls.Add(this.LabelDistance, 2, 3);
			this.tableLayoutPanel1.Controls.Add(this.LabelMinute, 4, 5);
			this.tableLayoutPanel1.Controls.Add(this.NumMaxUnassignedMinutes, 3, 5);
			this.tableLayoutPanel1.Controls.Add(this.NumMaxUnassignedKilometers, 3, 3);
			this.tableLayoutPanel1.Controls.Add(this.LabelKm, 4, 3);
			this.tableLayoutPanel1.Controls.Add(this.LabelTime, 2, 5);
			this.tableLayoutPanel1.Controls.Add(this.CheckBoxEnable, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.NumMaxUnassignedMachineHours, 3, 4);
			this.tableLayoutPanel1.Controls.Add(this.LabeHour, 4, 4);
			this.tableLayoutPanel1.Controls.Add(this.label1, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.RadioButtonAssignToLastTask, 2, 9);
			this.tableLayoutPanel1.Controls.Add(this.RadioButtonAssignProportionally, 2, 10);
			this.tableLayoutPanel1.Controls.Add(this.label2, 1, 8);
			this.tableLayoutPanel1.Controls.Add(this.label3, 2, 6);
			this.tableLayoutPanel1.Controls.Add(this.LabelSapTemplate, 1, 11);
			this.tableLayoutPanel1.Controls.Add(this.ComboSapTemplate, 2, 12);
			this.tableLayoutPanel1.Controls.Add(this.ComboPrintTemplate, 2, 14);
			this.tableLayoutPanel1.Controls.Add(this.LabelPrintTemplate, 1, 13);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(21, 37);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 16;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(503, 465);
			this.tableLayoutPanel1.TabIndex = 56;
			// 
			// LabelMachineHours
			// 
			this.LabelMachineHours.AutoSize = true;
			this.LabelMachineHours.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelMachineHours.Location = new System.Drawing.Point(70, 108);
			this.LabelMachineHours.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.LabelMachineHours.Name = "LabelMachineHours";
			this.LabelMachineHours.Size = new System.Drawing.Size(160, 32);
			this.LabelMachineHours.TabIndex = 57;
			this.LabelMachineHours.Text = "Licznika motogodzin*";
			this.LabelMachineHours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CheckBoxEnable
			// 
			this.CheckBoxEnable.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.CheckBoxEnable, 6);
			this.CheckBoxEnable.Location = new System.Drawing.Point(4, 4);
			this.CheckBoxEnable.Margin = new System.Windows.Forms.Padding(4);
			this.CheckBoxEnable.Name = "CheckBoxEnable";
			this.CheckBoxEnable.Size = new System.Drawing.Size(249, 21);
			this.CheckBoxEnable.TabIndex = 57;
			this.CheckBoxEnable.Text = "Włącz automatyczne rozpisywanie ";
			this.CheckBoxEnable.UseVisualStyleBackColor = true;
			this.CheckBoxEnable.CheckedChanged += new System.EventHandler(this.CheckBoxEnable_CheckedChanged);
			// 
			// NumMaxUnassignedMachineHours
			// 
			this.NumMaxUnassignedMachineHours.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.NumMaxUnassignedMachineHours.Location = new System.Drawing.Point(238, 113);
			this.NumMaxUnassignedMachineHours.Margin = new System.Windows.Forms.Padding(4);
			this.NumMaxUnassignedMachineHours.Maximum = new decimal(new int[] {
            744,
            0,
            0,
            0});
			this.NumMaxUnassignedMachineHours.Name = "NumMaxUnassignedMachineHours";
			this.NumMaxUnassignedMachineHours.Size = new System.Drawing.Size(72, 22);
			this.NumMaxUnassignedMachineHours.TabIndex = 58;
			this.NumMaxUnassignedMachineHours.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// LabeHour
			// 
			this.LabeHour.AutoSize = true;
			this.LabeHour.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabeHour.Location = new System.Drawing.Point(318, 108);
			this.LabeHour.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.LabeHour.Name = "LabeHour";
			this.LabeHour.Size = new System.Drawing.Size(43, 32);
			this.LabeHour.TabIndex = 57;
			this.LabeHour.Text = "godz.";
			this.LabeHour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.label1, 3);
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(37, 44);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(273, 32);
			this.label1.TabIndex = 57;
			this.label1.Text = "Dla maksymalnej pozostałości:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RadioButtonAssignToLastTask
			// 
			this.RadioButtonAssignToLastTask.AutoSize = true;
			this.RadioButtonAssignToLastTask.Checked = true;
			this.tableLayoutPanel1.SetColumnSpan(this.RadioButtonAssignToLastTask, 4);
			this.RadioButtonAssignToLastTask.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RadioButtonAssignToLastTask.Location = new System.Drawing.Point(70, 252);
			this.RadioButtonAssignToLastTask.Margin = new System.Windows.Forms.Padding(4);
			this.RadioButtonAssignToLastTask.Name = "RadioButtonAssignToLastTask";
			this.RadioButtonAssignToLastTask.Size = new System.Drawing.Size(429, 24);
			this.RadioButtonAssignToLastTask.TabIndex = 59;
			this.RadioButtonAssignToLastTask.TabStop = true;
			this.RadioButtonAssignToLastTask.Text = "ostatniego kosztu";
			this.RadioButtonAssignToLastTask.UseVisualStyleBackColor = true;
			// 
			// RadioButtonAssignProportionally
			// 
			this.RadioButtonAssignProportionally.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.RadioButtonAssignProportionally, 4);
			this.RadioButtonAssignProportionally.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RadioButtonAssignProportionally.Location = new System.Drawing.Point(70, 284);
			this.RadioButtonAssignProportionally.Margin = new System.Windows.Forms.Padding(4);
			this.RadioButtonAssignProportionally.Name = "RadioButtonAssignProportionally";
			this.RadioButtonAssignProportionally.Size = new System.Drawing.Size(429, 24);
			this.RadioButtonAssignProportionally.TabIndex = 60;
			this.RadioButtonAssignProportionally.Text = " wszystkich kosztów w sposób proporcjonalny";
			this.RadioButtonAssignProportionally.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.label2, 5);
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label2.Location = new System.Drawing.Point(37, 216);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(462, 32);
			this.label2.TabIndex = 61;
			this.label2.Text = "Dodaj pozostałość do:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.label3, 4);
			this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label3.Location = new System.Drawing.Point(70, 172);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(429, 32);
			this.label3.TabIndex = 62;
			this.label3.Text = "*warość 0 powoduje wyłączenie rozpisywania.";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LabelSapTemplate
			// 
			this.LabelSapTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.LabelSapTemplate, 2);
			this.LabelSapTemplate.Location = new System.Drawing.Point(37, 316);
			this.LabelSapTemplate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
			this.LabelSapTemplate.Name = "LabelSapTemplate";
			this.LabelSapTemplate.Size = new System.Drawing.Size(193, 28);
			this.LabelSapTemplate.TabIndex = 63;
			this.LabelSapTemplate.Text = "Szablon eksportu do SAP";
			this.LabelSapTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ComboSapTemplate
			// 
			this.ComboSapTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboSapTemplate.FormattingEnabled = true;
			this.ComboSapTemplate.Location = new System.Drawing.Point(70, 348);
			this.ComboSapTemplate.Margin = new System.Windows.Forms.Padding(4);
			this.ComboSapTemplate.Name = "ComboSapTemplate";
			this.ComboSapTemplate.Size = new System.Drawing.Size(160, 24);
			this.ComboSapTemplate.TabIndex = 64;
			// 
			// ComboPrintTemplate
			// 
			this.ComboPrintTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboPrintTemplate.FormattingEnabled = true;
			this.ComboPrintTemplate.Location = new System.Drawing.Point(70, 412);
			this.ComboPrintTemplate.Margin = new System.Windows.Forms.Padding(4);
			this.ComboPrintTemplate.Name = "ComboPrintTemplate";
			this.ComboPrintTemplate.Size = new System.Drawing.Size(160, 24);
			this.ComboPrintTemplate.TabIndex = 66;
			// 
			// LabelPrintTemplate
			// 
			this.LabelPrintTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.LabelPrintTemplate, 2);
			this.LabelPrintTemplate.Location = new System.Drawing.Point(37, 380);
			this.LabelPrintTemplate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
			this.LabelPrintTemplate.Name = "LabelPrintTemplate";
			this.LabelPrintTemplate.Size = new System.Drawing.Size(193, 28);
			this.LabelPrintTemplate.TabIndex = 65;
			this.LabelPrintTemplate.Text = "Szablon wydruku kart";
			this.LabelPrintTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BevelConnection
			// 
			this.BevelConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.BevelConnection.Angle = 90;
			this.BevelConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelConnection.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelConnection.Location = new System.Drawing.Point(21, 7);
			this.BevelConnection.Margin = new System.Windows.Forms.Padding(4);
			this.BevelConnection.Name = "BevelConnection";
			this.BevelConnection.Size = new System.Drawing.Size(503, 22);
			this.BevelConnection.TabIndex = 17;
			this.BevelConnection.Text = "Automatyczne rozpisywanie pozostałości w kosztach";
			// 
			// RoadCardCfgCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.BevelConnection);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "RoadCardCfgCanv";
			this.Size = new System.Drawing.Size(543, 492);
			((System.ComponentModel.ISupportInitialize)(this.NumMaxUnassignedMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumMaxUnassignedKilometers)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumMaxUnassignedMachineHours)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
