/*
 * Form page that collects the RSLOT_N report parameters. InitContent fills the trailer list and
 * the length box, and SetContent shows a stored RslotNParamsObj. Reading Parameters runs
 * CheckData, which copies the controls into the single mReportParams instance, or shows a warning
 * and yields null.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.GpsReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;

    /// <summary>
    /// Parameters of the RSLOT_N report: one trailer, the period, and the shortest trip length
    /// kept (RslotNDataSet keeps trips with Len &lt;= distance and stores Len back in the config).
    /// </summary>
    public class RslotNParams : ReportParams, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Refilled by every CheckData call and replaced by the Parameters setter. The same
        /// instance is handed out on each successful read, so later edits on the page change it in
        /// place.
        /// </summary>
        RslotNParamsObj mReportParams = new RslotNParamsObj();

        private System.ComponentModel.IContainer components = null;
        private BevelLine BevelLTrailer;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboTrailer;
        private BevelLine BevelLLen;
        private NumericUpDown NumLen;

        public RslotNParams()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes into the bevel lines created there.
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                BevelLTrailer.Text = LC.Localizer["StdReports.Trailer"];
                BevelLLen.Text = LC.Localizer["StdReports.RepRouteLen"];
            }
        }

        public override bool InitContent()
        {
            SetDefaultDates("RSLOT_N", EReportDefDates.StartYesterday_EndYesterday, Reports.EPeriods.Custom);
            ComboTrailer.BeginUpdate();
            ComboTrailer.Items.Clear();
            // Archived trailers are skipped. If the cache is missing, the list stays empty and
            // CheckData refuses every request.
            TrailersCache cache = AGS.CacheMgr.GetCache(CardFiles.Trailers) as TrailersCache;
            if (cache != null)
                foreach (TrailerObj t in cache.Items)
                    if (!t.Archived)
                        ComboTrailer.Items.Add(t);
            ComboTrailer.EndUpdate();
            // The stored length is read from the RSLOT_PO key and clamped to 0..NumLen.Maximum
            // before the decimal cast, because NumericUpDown rejects values outside its range. For
            // example, 250000 becomes 100000 and -5 becomes 0.
            NumLen.Value = (decimal)Math.Min((double)NumLen.Maximum, Math.Max(0d, AGS.Config.GetValue<double>("/Reports/RSLOT_PO/RouteLen", 0d)));
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            RslotNParamsObj p = par as RslotNParamsObj;
            // Other parameter types are ignored without touching the base dates.
            if (p == null)
                return;
            base.SetContent(par);
            // Every item whose Index matches is selected in turn, so with duplicates the last one
            // wins and with no match the earlier selection stays.
            foreach (object o in ComboTrailer.Items)
                if (((TrailerObj)o).Index == p.TrailerID)
                    ComboTrailer.SelectedItem = o;
            // Len must lie within 0..100000, the NumLen range, or the assignment throws.
            NumLen.Value = (decimal)p.Len;
        }

        bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new RslotNParamsObj();
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            TrailerObj trailer = ComboTrailer.SelectedItem as TrailerObj;
            if (trailer == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            mReportParams.TrailerID = trailer.Index;
            mReportParams.TrailerName = trailer.ToString();
            mReportParams.Len = (double)NumLen.Value;
            return true;
        }

        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // Returns null in the designer, or when no trailer is chosen after the warning has
                // been shown.
                if (!DesignMode && CheckData())
                    return mReportParams;
                return null;
            }
            set
            {
                mReportParams = (RslotNParamsObj)value;
                SetContent(value);
            }
        }

        /// <summary>
        /// Designer layout. BevelLLen gets no text here, so its caption comes only from Localize.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BevelLTrailer = new Torlafen.Kernel.BevelLine();
            this.ComboTrailer = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.BevelLLen = new Torlafen.Kernel.BevelLine();
            this.NumLen = new System.Windows.Forms.NumericUpDown();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            this.BackPanel.Controls.Add(this.BevelLTrailer);
            this.BackPanel.Controls.Add(this.ComboTrailer);
            this.BackPanel.Controls.Add(this.BevelLLen);
            this.BackPanel.Controls.Add(this.NumLen);
            this.BackPanel.Size = new System.Drawing.Size(348, 535);
            this.BevelLTrailer.Location = new System.Drawing.Point(7, 1);
            this.BevelLTrailer.Size = new System.Drawing.Size(338, 18);
            this.BevelLTrailer.Text = "Naczepa";
            this.ComboTrailer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboTrailer.Location = new System.Drawing.Point(7, 24);
            this.ComboTrailer.Name = "ComboTrailer";
            this.ComboTrailer.Size = new System.Drawing.Size(338, 21);
            this.BevelLLen.Location = new System.Drawing.Point(7, 53);
            this.BevelLLen.Size = new System.Drawing.Size(338, 18);
            this.NumLen.DecimalPlaces = 1;
            this.NumLen.Maximum = 100000;
            this.NumLen.Location = new System.Drawing.Point(7, 76);
            this.NumLen.Name = "NumLen";
            this.NumLen.Size = new System.Drawing.Size(120, 20);
            this.ClientSize = new System.Drawing.Size(348, 643);
            this.Name = "RslotNParams";
            this.Text = "RslotNParams";
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
