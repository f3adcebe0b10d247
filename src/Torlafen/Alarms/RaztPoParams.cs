/*
 * Gathers the report parameters from the panel's controls into a RaztPoParamsObj. InitContent
 * fills the unit tree, default dates, logic choices and alarm list, and must run before Parameters
 * is read, since CheckData reads the logic combo's selected item. Reading Parameters validates and
 * refills the shared parameter object. Assigning it stores the object and pushes its values back
 * into the controls through SetContent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using FentaTo;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.DBTools;

using ExtendedListBoxItem = DevComponents.DotNetBar.ExtendedListBoxItem;
using DevComponents.AdvTree;

namespace Torlafen.Alarms
{
	/// <summary>
	/// Parameter panel: unit, date range, alarm types and the rule for combining conditions.
	/// </summary>
	public class RaztPoParams : ReportParams, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		private ComboTreeUnits CBTreeUnits;
		private BevelLine BevelLUnit;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxLogic;
		private BevelLine BLineAlarm;
		private AlarmList AlarmTypeList;


		#region IReportParams Members

		/// <summary>
		/// Reused throughout: each successful read of Parameters returns this same instance,
		/// refilled from the controls, so a caller holding it sees later edits. RaztPoDataSet
		/// copies it on assignment.
		/// </summary>
		private RaztPoParamsObj mReportParams = new RaztPoParamsObj();

		public RaztPoParams()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            Localize();
		}

		private void CBTreeUnits_SelectionChanged( object sender, AdvTreeNodeEventArgs e )
		{
			int id = CBTreeUnits.SelectedUnitId;
		}

		public void Localize()
		{
            BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];
            BLineAlarm.Text = LC.Localizer["AlarmMod.RepBLineAlarms"];
		}

		public override bool InitContent()
		{
			CBTreeUnits.RefreshTree();
			// The default range is keyed by the fixed report code, the same code the form passes
			// to the base class.
			SetDefaultDates("RAZT_PO");

			// Item order matters: SetContent maps Alternative to index 0 and everything else to
			// index 1.
			CBoxLogic.Items.Add( new EventLogicItem( EEventLogic.Alternative, LC.Localizer["AlarmMod.EELAlternative"] ) );
            CBoxLogic.Items.Add(new EventLogicItem(EEventLogic.Conjunction, LC.Localizer["AlarmMod.EELConjunction"] ) );
			// Index 0 makes Alternative the default and gives CheckData a non-null SelectedItem to
			// cast.
			CBoxLogic.SelectedIndex = 0;

			AlarmTypeList.RefreshList( true, CacheRefreshType.OnInitialisation );

			return true;
		}



		/// <summary>
		/// Copies the controls into mReportParams. Returns false after warning the user when no
		/// unit or no alarm type is chosen.
		/// </summary>
		private bool CheckData()
		{
			// The setter can store null; this recreates the object so a later read still fills it.
			if (mReportParams == null)
				mReportParams = new RaztPoParamsObj();

			// ReadData passes these to @start and @stop and clips each event to this window.
			mReportParams.DateStart = DtRange.StartUTC;
			mReportParams.DateStop = DtRange.StopUTC;

			mReportParams.UnitId = CBTreeUnits.SelectedUnitId;
			mReportParams.OrgUnitName = CBTreeUnits.SelectedUnitName;
			// NullInt marks that no unit is selected.
			if (mReportParams.UnitId == SqlStmt.NullInt)
			{
				TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedUnit"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
		
			// Safe to cast because InitContent always selects an item.
			mReportParams.EventLogic = ( (EventLogicItem)CBoxLogic.SelectedItem ).EventLogic;
			// Stored as the control returns it; a null or empty list fails the check below, after
			// the other fields are already overwritten.
			mReportParams.Alarms = AlarmTypeList.CheckedAlarmTypes;

			if (mReportParams.Alarms == null || mReportParams.Alarms.Count <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["AlarmMod.NotSelectedAlarmType"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			return true;
		}

		public override void SetContent(IReportParameters par)
		{
			// A null set leaves the controls unchanged.
			if (par == null)
				return;
			base.SetContent(par);
			// Each cast needs a RaztPoParamsObj; any other parameter type throws here.
			CBTreeUnits.SelectedUnitId = ( (RaztPoParamsObj)par ).UnitId;
			AlarmTypeList.CheckedAlarmTypes = ( (RaztPoParamsObj)par ).Alarms;

			// Any logic value other than Alternative selects Conjunction at index 1.
			if ( ( ( RaztPoParamsObj )par ).EventLogic == EEventLogic.Alternative )
				CBoxLogic.SelectedIndex = 0;
			else
				CBoxLogic.SelectedIndex = 1;
		}

		[Browsable(false)] 
		public override IReportParameters Parameters 
		{
			// Null in the designer or when validation fails. Callers must treat null as "do not
			// run".
			get { return DesignMode ? null : CheckData() ? mReportParams : null; }
			set
			{
				// Stored before SetContent, so a later read rebuilds it from the controls.
				mReportParams = (RaztPoParamsObj)value;
				SetContent(value); 
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the base class releases its own
			// resources.
			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.BevelLUnit = new Torlafen.Kernel.BevelLine();
            this.CBoxLogic = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.BLineAlarm = new Torlafen.Kernel.BevelLine();
            this.AlarmTypeList = new Torlafen.Alarms.AlarmList(this.components);
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.CBoxLogic);
            this.BackPanel.Controls.Add(this.BLineAlarm);
            this.BackPanel.Controls.Add(this.AlarmTypeList);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Size = new System.Drawing.Size(345, 522);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(345, 108);
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.CBTreeUnits.Location = new System.Drawing.Point(3, 24);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(339, 23);
            this.CBTreeUnits.TabIndex = 49;
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // 
            // BevelLUnit
            // 
            this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLUnit.Angle = 90;
            this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
            this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUnit.Location = new System.Drawing.Point(3, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new System.Drawing.Size(339, 18);
            this.BevelLUnit.TabIndex = 48;
            this.BevelLUnit.Text = "Jedn. org.";
            // 
            // CBoxLogic
            // 
            this.CBoxLogic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBoxLogic.DisplayMember = "Text";
            this.CBoxLogic.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxLogic.DropDownHeight = 200;
            this.CBoxLogic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxLogic.FormattingEnabled = true;
            this.CBoxLogic.IntegralHeight = false;
            this.CBoxLogic.ItemHeight = 14;
            this.CBoxLogic.Location = new System.Drawing.Point(3, 73);
            this.CBoxLogic.Name = "CBoxLogic";
            this.CBoxLogic.Size = new System.Drawing.Size(339, 20);
            this.CBoxLogic.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxLogic.TabIndex = 61;
            // 
            // BLineAlarm
            // 
            this.BLineAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineAlarm.Angle = 90;
            this.BLineAlarm.BackColor = System.Drawing.Color.Transparent;
            this.BLineAlarm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineAlarm.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineAlarm.Location = new System.Drawing.Point(3, 53);
            this.BLineAlarm.Name = "BLineAlarm";
            this.BLineAlarm.Size = new System.Drawing.Size(339, 18);
            this.BLineAlarm.TabIndex = 58;
            this.BLineAlarm.Text = "Alarmy";
            // 
            // AlarmTypeList
            // 
            this.AlarmTypeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AlarmTypeList.CheckedAlarmTypes = null;
            this.AlarmTypeList.CheckOnClick = true;
            this.AlarmTypeList.FormattingEnabled = true;
            this.AlarmTypeList.Location = new System.Drawing.Point(3, 95);
            this.AlarmTypeList.Name = "AlarmTypeList";
            this.AlarmTypeList.Size = new System.Drawing.Size(339, 409);
            this.AlarmTypeList.TabIndex = 57;
            // 
            // RaztPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 630);
            this.Name = "RaztPoParams";
            this.Text = "RaztPoParams";
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
