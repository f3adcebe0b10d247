/*
 * Collects a report date range in a panel built on ReportParams and returns it as a
 * RuraUParamsObj. InitContent fills the range with default dates. Outside the designer, each read
 * of Parameters copies the current DtRange start and stop into the one object held in
 * mReportParams. Writing Parameters stores the given object and passes it to the base panel
 * through SetContent, which skips null.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;

using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.DBTools;
using Torlafen.Plugins;
using Torlafen.LangTools;

using FentaTo.Log;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using Torlafen.BaseForms;

namespace Torlafen.Reports
{
	/// <summary>
	/// Parameter panel for this report; only the date range is collected.
	/// </summary>
	public class RuraUParams : ReportParams, ILocalizable, IFormInitialize
	{
		#region Atrybuty

		private IContainer components;
        /// <summary>
        /// Built with the panel so a read before any write has an object to fill. The Parameters
        /// setter may replace it.
        /// </summary>
        private RuraUParamsObj mReportParams = new RuraUParamsObj();
        private BevelLine BevelLUnit;

		#endregion

		#region Konstruktory
		public RuraUParams()
		{
			InitializeComponent();
            Localize();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Metody i funkcje

		#region Metody i atrybuty publiczne

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
        }

        public override bool InitContent()
        {
            // Uses the same "RURA_U" key that the form passes to its base constructor.
            SetDefaultDates("RURA_U", EReportDefDates.allPast, EPeriods.FullYear);
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
            {
                return;
            }

            // Only non-null parameters reach the base panel. The cast to RuraUParamsObj happens in
            // the Parameters setter, not here.
            base.SetContent(par);
        }

		#endregion

		#region Metody i atrybuty prywatne

		/// <summary>
		/// Always returns true, so Parameters is never null outside design mode.
		/// </summary>
		private bool CheckData()
		{
            if (mReportParams == null)
            {
                mReportParams = new RuraUParamsObj();
            }
            // The dates are stored as UTC; the chart header converts them back with ToLocalTime.
            mReportParams.DateStart = DtRange.StartUTC;
            // DtRange is read on every call, so the returned dates match the panel at the moment
            // Parameters is read.
            mReportParams.DateStop = DtRange.StopUTC;

            return true;
        }

        private void InitializeComponent()
        {
            this.BevelLUnit = new Torlafen.Kernel.BevelLine();
            this.BackPanelDt.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Size = new System.Drawing.Size(345, 456);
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
            // BevelLUnit
            // 
            this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLUnit.Angle = 90;
            this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
            this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUnit.Location = new System.Drawing.Point(3, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new System.Drawing.Size(339, 18);
            this.BevelLUnit.TabIndex = 48;
            this.BevelLUnit.Text = "Wybierz użytkownika";
            // 
            // RuraUParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 564);
            this.Name = "RuraUParams";
            this.Text = "RuraUParams";
            this.BackPanelDt.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

		#region Properties
		/// <summary>
		/// Browsable(false) keeps this property out of the designer's property grid.
		/// </summary>
		[Browsable(false)]
        public override IReportParameters Parameters
		{
			get
			{
                // In the designer no parameters are built, so DtRange is never read there.
                if (DesignMode == false)
                {
                    if (CheckData())
                    {
                        // Always the same instance; RuraUDataSet.Parameters copies it, so running
                        // reports don't change.
                        return mReportParams;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return (null);
                }
			}
            set
            {
                // Must be a RuraUParamsObj. A null is stored and then rebuilt by CheckData on the
                // next read.
                mReportParams = (RuraUParamsObj)value;
                // SetContent gets the original argument, so a null value is stored above and then
                // returns early there.
                SetContent(value);
            }
		}
		#endregion

		#endregion
	}
}
