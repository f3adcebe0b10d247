/*
 * Parameter panel for the report: the user picks a date range and organisational groups in a
 * checkbox tree, and these become an RzzpdJoParamsObj. Reading Parameters runs CheckData, which
 * refills one shared mReportParams object from DtRange and the tree. If no group is checked, it
 * warns and returns null. Setting Parameters stores the object and passes it to SetContent, which
 * re-checks its groups in the tree. InitContent prepares the tree with auto-checking checkboxes
 * and applies the default dates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using System.Linq;

namespace Torlafen.Reports
{
	public class RzzpdJoParams : ReportParams, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		private BevelLine BevelLUnit;
		private FilteredOrganizationUnitsTreeView TreeUnits;
		RzzpdJoParamsObj mReportParams = new RzzpdJoParamsObj();

		/// <summary>
		/// konstruktors
		/// </summary>
		public RzzpdJoParams()
		{
			InitializeComponent();
			Localize();
		}

		public void Localize()
		{
			this.BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];
		}

		public override bool InitContent()
		{
			// Only groups are loaded into the tree, so the checked IDs are group IDs, which
			// ReadData matches against idOwner.
			TreeUnits.Initialize(FilteredOrganizationUnitsTreeView.InitializeOption.CheckBoxesAutoCheckOn);
			this.SetDefaultDates("RZZPD_JO");
			return true;
		}

		/// <summary>
		/// aizpilda parametru struktūru
		/// </summary>
		/// <returns></returns>
		private Boolean CheckData()
		{
			// The setter can set the parameters to null, so the object is recreated here.
			if (mReportParams == null)
			{
				mReportParams = new RzzpdJoParamsObj();
			}
			// Dates are taken in UTC; the chart header converts them back to local time.
			mReportParams.DateStart = this.DtRange.StartUTC;
			mReportParams.DateStop = this.DtRange.StopUTC;
			mReportParams.OrgUnits = TreeUnits.GetCheckedGroupsIDs().ToArray();
			// With no unit checked, a warning is shown and Parameters returns null. This check
			// runs on every read of Parameters.
			if ((mReportParams.OrgUnits == null) || (mReportParams.OrgUnits.Length == 0))
			{
				TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedUnit"], LC.Localizer["Messages.Warning"],
				                    MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
				return false;
			}
			// SelParams is set only once the check passes, so after a failed read it keeps the
			// names from the previous successful one.
			mReportParams.SelParams = TreeUnits.GetCheckedOrganizationUnitsNames();
			return true;
		}

		/// <summary>
		/// uzstāda
		/// </summary>
		/// <param name="par"></param>
		public override void SetContent(IReportParameters par)
		{
			if (par == null)
			{
				return;
			}
			base.SetContent(par);
			// Another parameter type still goes through base.SetContent but leaves the tree's
			// checks as they are.
			RzzpdJoParamsObj prm = par as RzzpdJoParamsObj;
			if (prm == null)
			{
				return;
			}
			// This restores the checked groups from the IDs in OrgUnits.
			TreeUnits.CheckGroups(prm.OrgUnits);
		}

		[Browsable(false)]
		public override IReportParameters Parameters
		{
			get
			{
				// In the designer no parameters are built, so CheckData and its message box do not
				// run.
				if (!DesignMode)
				{
					if (CheckData())
					{
						// The same object is returned on every call; RzzpdJoDataSet copies it when
						// it is stored.
						return mReportParams;
					}
					else
					{
						return null;
					}
				}
				else
				{
					return null;
				}
			}
			set
			{
				// A direct cast, so another parameter type throws here, unlike SetContent. A null
				// value is stored, and SetContent then returns at once.
				mReportParams = (RzzpdJoParamsObj)value;
				SetContent(value);
			}
		}

		private void RzzpdJoParams_Load(object sender, EventArgs e)
		{

		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.BevelLUnit = new BevelLine();
			this.TreeUnits = new FilteredOrganizationUnitsTreeView();
			this.BackPanelDt.SuspendLayout();
			this.BackPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// BackPanelDt
			//
			this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
			this.BackPanelDt.Style.Alignment = StringAlignment.Center;
			this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarText;
			this.BackPanelDt.Style.GradientAngle = 90;
			//
			// BackPanel
			//
			this.BackPanel.Controls.Add(this.TreeUnits);
			this.BackPanel.Controls.Add(this.BevelLUnit);
			this.BackPanel.Size = new System.Drawing.Size(345, 513);
			this.BackPanel.Style.Alignment = StringAlignment.Center;
			this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarText;
			this.BackPanel.Style.GradientAngle = 90;
			//
			// DtRangeCanv
			//
			this.DtRangeCanv.Size = new System.Drawing.Size(345, 130);
			//
			// BevelLUnit
			//
			this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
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
			// TreeUnits
			//
			this.TreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.TreeUnits.DefaultChecked = true;
			this.TreeUnits.GroupsFilterWatermarkText = "";
			this.TreeUnits.Location = new System.Drawing.Point(0, 20);
			this.TreeUnits.Name = "TreeUnits";
			this.TreeUnits.ObjectsFilterWatermarkText = "";
			this.TreeUnits.ShowArchived = false;
			this.TreeUnits.ShowArchivedLocalizeText = "ShowArchived";
			this.TreeUnits.Size = new System.Drawing.Size(345, 390);
			this.TreeUnits.TabIndex = 76;
			this.TreeUnits.UserCanDisplayArchivedItems = true;
			//
			// RzzpdJoParams
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(345, 643);
			this.Name = "RzzpdJoParams";
			this.Text = "RzzpdJoParams";
			this.Load += new System.EventHandler(this.RzzpdJoParams_Load);
			this.BackPanelDt.ResumeLayout(false);
			this.BackPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
