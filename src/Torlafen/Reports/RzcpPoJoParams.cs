/*
 * Parameter panel where the user checks organisational units in a tree and picks a date range.
 * Reading Parameters runs CheckData, which copies the UTC range and the checked unit ids into one
 * reused RzcpPoJoParamsObj. If nothing is checked, CheckData shows a warning and the getter
 * returns null. Writing Parameters stores the object and checks its units in the tree. Because the
 * same instance is returned on every read, consumers such as RzcpPoJoDataSet copy it.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using Torlafen.Plugins;
using System.Linq;

namespace Torlafen.Reports
{
    public class RzcpPoJoParams : ReportParams, ILocalizable, IFormInitialize
    {
        //pola
        private System.ComponentModel.IContainer components;
        private Torlafen.Kernel.BevelLine BevelLUnit;
        private Torlafen.CommonComp.TreeControls.FilteredOrganizationUnitsTreeView TreeUnits;
        private RzcpPoJoParamsObj mReportParams = new RzcpPoJoParamsObj();

        /// <summary>
        /// konstruktor
        /// </summary>
        public RzcpPoJoParams()
        {
            InitializeComponent();
            Localize();

        }
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];
            }
        }

        /// <summary>
        /// inicjalizacja formatki
        /// </summary>
        /// <returns>TRUE jesli inicjalizacja zakonczona powodzeniem</returns>
        public override bool InitContent()
        {
            // The tree is set up with auto-checking checkboxes, and the default dates use the same
            // symbol the form passes to its base.
            TreeUnits.Initialize(FilteredOrganizationUnitsTreeView.InitializeOption.CheckBoxesAutoCheckOn);
            SetDefaultDates("RZCP_PO_JO");

            return true;
        }


        /// <summary>
        /// odczytuje aktualne dane z formatki
        /// </summary>  
        /// <returns>TRUE jesli odczyt powiedzie sie</returns> 
        private bool CheckData()
        {
            if (mReportParams == null)
            {
                mReportParams = new RzcpPoJoParamsObj();
            }

            // Dates are taken as UTC; the chart header converts them back to local time for
            // display.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            
            // An empty selection shows a warning and returns false, which makes the Parameters
            // getter return null.
            mReportParams.OrgUnits = TreeUnits.GetCheckedGroupsIDs().ToArray();
            if (mReportParams.OrgUnits == null || mReportParams.OrgUnits.Length == 0)
            {
                TorlafenMessageBox.Show(
                            LC.Localizer["StdReports.NotSelectedUnit"],
                            LC.Localizer["Messages.Warning"],
                            MessageBoxButtons.OK,
                            MessageBoxIconA.Warning);
                return false; 
            }

            return true;
        }


        /// <summary>
        /// procedura ustawia zawartosc formatki
        /// </summary>
        public override void SetContent(IReportParameters par)
        {
            if (par == null) return;

            base.SetContent(par);

            // Checks the tree groups whose ids appear in OrgUnits.
            TreeUnits.CheckGroups(((RzcpPoJoParamsObj)par).OrgUnits);
        }


        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In design mode the getter returns null without reading the tree.
                if (!base.DesignMode)
                {
                    if (CheckData())
                    {
                        return mReportParams;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {
                // Any other parameter type fails at the cast. A null value stores null and
                // SetContent returns early; CheckData creates a fresh object on the next read.
                this.mReportParams = (RzcpPoJoParamsObj)value;
                SetContent(value);
            }
        }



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
            this.components = new System.ComponentModel.Container();
            this.BevelLUnit = new Torlafen.Kernel.BevelLine();
            this.TreeUnits = new Torlafen.CommonComp.TreeControls.FilteredOrganizationUnitsTreeView();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.TreeUnits);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Size = new System.Drawing.Size(345, 535);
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
            this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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
            this.TreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TreeUnits.Location = new System.Drawing.Point(3, 24);
            this.TreeUnits.Name = "TreeUnits";
            this.TreeUnits.Size = new System.Drawing.Size(339, 499);
            this.TreeUnits.TabIndex = 52;
            // 
            // RzcpPoJoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "RzcpPoJoParams";
            this.Text = "RzcpPoJoParams";
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
