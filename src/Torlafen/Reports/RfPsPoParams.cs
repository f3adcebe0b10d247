/*
 * Collects the RFPS_PO report's date range and organizational unit from a panel and hands them out
 * as an RfPsPoParamsObj. Reading Parameters runs CheckData, which copies the UTC date range and
 * the selected unit into the one shared mReportParams object and returns it, or shows a warning
 * and yields null when no unit is picked. Setting Parameters replaces that object and pushes it
 * back into the unit tree through SetContent. InitContent must run first so the tree and default
 * dates are loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
	/// <summary>
	/// Panel parametrów raportu RFPS_PO.
	/// </summary>
	public class RfPsPoParams : ReportParams, ILocalizable, IFormInitialize
	{
		#region formpart

		private AreaTags mAreaTags;
		private System.ComponentModel.IContainer components;
		private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
		private Torlafen.Kernel.BevelLine BevelLUnit;


		public RfPsPoParams()
		{
			// InitializeComponent must come before Localize, which writes to BevelLUnit created
			// there.
			InitializeComponent();
			Localize();
		}		

		private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
		{
			int newUnitId = CBTreeUnits.SelectedUnitId;
		}
		#endregion

		/// <summary>
		/// Localize components. 
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];
			}
		}

		/// <summary>
		/// The getter hands out this same instance, so a later read overwrites fields of an object
		/// already returned.
		/// </summary>
		RfPsPoParamsObj mReportParams = new RfPsPoParamsObj();

		public override bool InitContent()
		{
			CBTreeUnits.RefreshTree();
			SetDefaultDates("RFPS_PO");
			this.mAreaTags = new AreaTags();
			return true;
		}

		#region GetData from components
		private bool CheckData()
		{
			// Recreated here after the setter stored null, since SetContent ignores null and
			// leaves the field empty.
			if (mReportParams == null) mReportParams = new RfPsPoParamsObj();
			mReportParams.DateStart = DtRange.StartUTC;
			mReportParams.DateStop = DtRange.StopUTC;
			mReportParams.UnitId = CBTreeUnits.SelectedUnitId;
			mReportParams.OrgUnitName = CBTreeUnits.SelectedUnitName;
			// nie wybrano jednostki organizacyjnej
			if (mReportParams.UnitId == SqlStmt.NullInt)
			{
				TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedUnit"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Information);
				// False makes the Parameters getter return null instead of a half-filled object.
				return false;
			}
			// Areas is emptied on every read, so the returned object never carries areas.
			mReportParams.Areas.Clear();
			return true;
		}
		#endregion


		#region implementacja IReportParam
		/// <summary>
		/// Set reports parameters of component.
		/// </summary>
		/// <param name="par"></param>
		public override void SetContent(IReportParameters par)
		{
			if (par == null) return;
			base.SetContent(par);
			// The cast throws InvalidCastException for any parameter type other than
			// RfPsPoParamsObj.
			CBTreeUnits.SelectedUnitId = ((RfPsPoParamsObj)par).UnitId;
		}

		/// <summary>
		/// Serwis parametrow raportu
		/// </summary>
		[Browsable(false)]
		public override IReportParameters Parameters
		{
			get
			{
				// In the designer no controls are read and null is returned.
				if (!this.DesignMode)
				{
					if (CheckData())
						return mReportParams;
					else
						return null;
				}
				else
				{
					return null;
				}
			}
			set
			{
				mReportParams = (RfPsPoParamsObj)value;
				SetContent(value);
			}
		}


		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(components);
			BevelLUnit = new Torlafen.Kernel.BevelLine();
			BackPanel.SuspendLayout();
			SuspendLayout();
			// 
			// BackPanel
			// 
			BackPanel.Controls.Add(CBTreeUnits);
			BackPanel.Controls.Add(BevelLUnit);
			BackPanel.Size = new System.Drawing.Size(346, 535);
			BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			BackPanel.Style.GradientAngle = 90;
			// 
			// DtRangeCanv
			// 
			DtRangeCanv.Size = new System.Drawing.Size(346, 108);
			// 
			// CBTreeUnits
			// 
			this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
			this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
			this.CBTreeUnits.ButtonDropDown.Visible = true;
			this.CBTreeUnits.ImageIndex = 0;
			this.CBTreeUnits.LicenseKey = "LICENSE-KEY-PLACEHOLDER";
			this.CBTreeUnits.Location = new System.Drawing.Point(3, 24);
			this.CBTreeUnits.Name = "CBTreeUnits";
			this.CBTreeUnits.SelectedUnitId = -1;
			this.CBTreeUnits.Size = new System.Drawing.Size(340, 23);
			this.CBTreeUnits.TabIndex = 49;
			this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
			// 
			// BevelLUnit
			// 
			this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.BevelLUnit.Angle = 90;
			this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
			this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLUnit.Location = new System.Drawing.Point(3, 0);
			this.BevelLUnit.Name = "BevelLUnit";
			this.BevelLUnit.Size = new System.Drawing.Size(340, 18);
			this.BevelLUnit.TabIndex = 48;
			this.BevelLUnit.Text = "Jedn. org.";
			// 
			// RfPsPoParams
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(346, 643);
			this.Name = "RfPsPoParams";
			this.Text = "RokOoParams";
			BackPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
