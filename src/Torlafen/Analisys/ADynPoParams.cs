/*
 * A parameter panel that combines the inherited date range with a tree of checked vehicles and
 * exposes both as one ADynPoParamsObj. Reading Parameters copies the UTC start and stop and the
 * checked vehicle IDs into the held object. If no vehicle is checked, it shows a warning and
 * returns null. Every successful read returns the same object, so a later read overwrites what an
 * earlier caller holds. Writing Parameters replaces the held object and pushes its vehicle
 * selection back into the tree through SetContent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Analisys
{
    public class ADynPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        private BevelLine BevelLUnit;
        private Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView VehiclesTree;

        ADynPoParamsObj mReportParams = new ADynPoParamsObj();

        public ADynPoParams()
        {
            InitializeComponent();
            Localize();
        }

        public void Localize()
        {
            BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
        }
        
        public override bool InitContent()
        {
            // The tree is initialized before the default ADYN_PO dates are set; this method always
            // reports success.
            VehiclesTree.Initialize();
            SetDefaultDates("ADYN_PO");
            return true;
        }

        bool CheckData()
        {
            // Заполнение данных
            if (mReportParams == null)
            {
                // The Parameters setter may have stored null, so a fresh object is created to give
                // the fill below a target.
                mReportParams = new ADynPoParamsObj();
            }
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;

            // When the check fails, the dates and the empty ID list have already been written to
            // the held object.
            mReportParams.VehicleIds = VehiclesTree.GetCheckedObjectsIDs();
            // Проверка введенных данных. 
            if (mReportParams.VehicleIds == null || !mReportParams.VehicleIds.Any())
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Установка значений на панеле.
        /// </summary>
        /// <param name="par"></param>
        public override void SetContent(Torlafen.Kernel.IReportParameters par)
        {
            if (par == null)
            {
                return;
            }
            base.SetContent(par);
            // A non-null value of any other IReportParameters type makes this cast throw
            // InvalidCastException.
            var p = (ADynPoParamsObj)par;
            VehiclesTree.CheckGroups(p.VehicleIds);
        }
        #region IParams Members
        /// <summary>
        /// Создание объекта, содержащего параметры отчета.
        /// </summary>
        [Browsable(false)]
        public override Torlafen.Kernel.IReportParameters Parameters
        {
            get
            {
                // In the designer, no control is read and no message box is shown.
                if (!this.DesignMode)
                {
                    return CheckData() ? mReportParams : null;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                mReportParams = (ADynPoParamsObj)value;
                SetContent(value);
            }
        }
        #endregion
        #region Dispose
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
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BevelLUnit = new Torlafen.Kernel.BevelLine();
            this.VehiclesTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
            // 
            // 
            // 
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.VehiclesTree);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Size = new System.Drawing.Size(345, 535);
            // 
            // 
            // 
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
            this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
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
            // VehiclesTree
            // 
            this.VehiclesTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.VehiclesTree.Location = new System.Drawing.Point(3, 24);
            this.VehiclesTree.Name = "TreeUnits";
            this.VehiclesTree.Size = new System.Drawing.Size(339, 499);
            this.VehiclesTree.TabIndex = 52;
            // 
            // ADynPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "ADynPoParams";
            this.Text = "ADynPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
