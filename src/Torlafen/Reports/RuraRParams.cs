using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.CommonComp;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
    /// <summary>
    /// Content for parameters panel for report Statystyka użytkowania systemu
    /// </summary>
    public class RuraRParams : ReportParams, ILocalizable, Torlafen.Plugins.IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        private BevelLine BevelLUnit;

        /// <summary>
        /// Created with the panel, so the null branch in CheckData is reached only after the setter
        /// assigned null.
        /// </summary>
        private RuraRParamsObj mReportParams = new RuraRParamsObj();

        /// <summary>
        /// Constructor - called only by the Designer. If panel content changes,
        /// then control of Designer must be turned off.
        /// </summary>
        public RuraRParams()
        {
            InitializeComponent();
            Localize();
        }

        #region ILocalizable Members

        public void Localize()
        {
            // Nothing is translated here, so BevelLUnit keeps its designer text.
            if (LC.Localizer == null)            
                return;
        }
        #endregion
        #region ReportParams Members

        /// <summary>
        /// Initialization of control after its creation
        /// </summary>
        /// <returns></returns>
        public override bool InitContent()
        {
            // domyślny zakres dat ustawiony na cały rok
            SetDefaultDates("RURA_R", EReportDefDates.Year, EPeriods.FullYear);
            return true;
        }

        /// <summary>
        /// Content is controlled - the OK button can be depressed if all fields
        /// contain proper values. First, mReportParams is touched, then new
        /// data is retrieved from GUI items and put into internal structures. 
        /// if check fails, report will end without being recalculated.
        /// </summary>
        /// <returns>false if some needs are not met - then dialog should not
        /// pass control to the active report object</returns>
        private bool CheckData()
        {
            // mReportParams is initialized since panel creation.

             if (mReportParams == null)
                mReportParams = new RuraRParamsObj();

            // Retrieve values from widgets.
            mReportParams.DateStart = DtRange.StartUTC;
            // Both dates are stored as UTC, and RuraRTable converts them back with ToLocalTime for
            // the header. CheckData has no failing path, so Parameters returns null only in design
            // mode.
            mReportParams.DateStop = DtRange.StopUTC;            

            return true;
        }

        /// <summary>
        /// Content of panel parameters is always set when panel gets displayed
        /// or is being refreshed.
        /// </summary>
        /// <param name="par"></param>
        public override void SetContent(IReportParameters par)
        {
            // A null leaves the panel's current contents unchanged.
            if(par == null)
                return;
            base.SetContent(par);
        }
        /// <summary>
        /// Parameters for report - set right after execution of CheckData() in
        /// pressing "OK" (but ila result fails!).
        /// </summary>
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In design mode the widgets are not read, and the designer gets null.
                if (!DesignMode)
                {
                    // Each get rewrites and returns the same instance. The dataset setter copies
                    // it, so later reads do not change an existing report.
                    if (CheckData() == true)
                        return mReportParams;
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {
                // Any other parameter type throws on this cast. A null is accepted, SetContent
                // ignores it, and the next get recreates the object.
                mReportParams = (RuraRParamsObj)value;
                    SetContent((IReportParameters)value);
            }
        }

        #endregion
        #region Component Designer generated code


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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.TabControlPanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.TabControlPanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Size = new System.Drawing.Size(345, 456);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.TabControlPanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.TabControlPanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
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
            // RuraRParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 564);
            this.Name = "RuraRParams";
            this.Text = "RuraRParams";
            this.BackPanelDt.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
