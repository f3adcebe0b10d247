/*
 * Shows a single fuel change on a chart in a fixed-size dialog, using the diagnostic raw-data
 * canvas when the constructor is asked for it. InitContent must then be called to load the
 * algorithm parameters, the time bounds and the change itself.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Service
{
    /// <summary>
    /// Окно с графиком заправки
    /// </summary>
    public partial class FFuelChangeChart : Form, ILocalizable, IFormPlugin
    {
        private FuelChangeChartCanv FuelChartView;

        public FFuelChangeChart(bool showRawData)
        {
            InitializeComponent();
            // The canvas is created here rather than in the designer because its type depends on
            // showRawData, so it is sized and added by hand.
            FuelChartView = showRawData ? new DiagnosticFuelChangeChartCanv() : new FuelChangeChartCanv();

            SuspendLayout();
            // 
            // FuelChartView
            // 
            FuelChartView.Location = new System.Drawing.Point(0, 0);
            FuelChartView.Name = "FuelChartView";
            FuelChartView.ShowBigWidnowBtn = false;
            FuelChartView.TabIndex = 0;
            // 992 by 618 is the 992 by 666 client area minus the 48-pixel button strip docked at
            // the bottom; the anchors keep the canvas filling that space when the form resizes.
            FuelChartView.Size = new System.Drawing.Size(992, 618);
            FuelChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(FuelChartView);
            ResumeLayout();
            Localize();
        }

        internal void InitContent(string algParams, FuelChange change, int bounds)
        {
            FuelChartView.ShowBigWidnowBtn = false;
            FuelChartView.Init();
            FuelChartView.SetFuelParams(algParams);
            FuelChartView.SetTimeBounds(bounds);
            FuelChartView.ShowFuelChange(change);
            
            // Only the diagnostic canvas handles the form closing; each call to InitContent adds
            // another subscription.
            if (FuelChartView is DiagnosticFuelChangeChartCanv)
                FormClosing += ((DiagnosticFuelChangeChartCanv)FuelChartView).OnFormClosing;
        }

        /// <summary>
        /// Translete form and all controls on `to display language`
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["Service.FFuelChangeChartTitle"];
            }
        }
        #region Implementation of IFormPlugin

        public FormInfo Info { get; set; }

        public Icon FormIcon
        {
            get { return null; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }
        #endregion
    }
}
