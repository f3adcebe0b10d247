/*
 * Parameter panel for the RSCP_KPO report, where the user picks a date range, one vehicle in
 * ObjectSelector and an aggregating value in CBAggreg. Selecting exactly one vehicle refills the
 * combo and preselects the stored aggregate, falling back to engine hours. Double-clicking a
 * vehicle generates the report. Reading Parameters validates the inputs through CheckData and
 * copies them into one RscpKpoParamsObj, and setting Parameters restores the selection from a
 * saved object. The same object is held in mReportParams and returned on every successful read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class RscpKpoParams : ReportParamsControl, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        public MObjectSelector ObjectSelector;
        private Torlafen.Kernel.BevelLine BevelAggregParam;
        private Torlafen.CommonComp.ComboAggregationValues CBAggreg;
        /// <summary>
        /// Created up front so the VehicleChanged handler can read a preferred aggregate before any
        /// parameters are set. The Parameters setter may replace it, even with null.
        /// </summary>
        RscpKpoParamsObj mReportParams = new RscpKpoParamsObj();

        public RscpKpoParams()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// Zdarzenia
        /// </summary>
        #region Zdarzenia

        // Zmiana zaznaczenia pojazdu w komponencie ObjectSelector
        private void ObjectSelector_VehicleChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // Jeżeli nie zaznaczono, albo zaznaczono więcje niż jeden pojazd
            if (e.NewSelectedIndicies.Length != 1)
            {
                // Wyczyszczenie stanu komponenta
                CBAggreg.Items.Clear();
                return;
            }

            // Exactly one vehicle is selected at this point: the combo is reloaded for it, then
            // the engine-hours entry from the aggregation cache is appended when the cache holds
            // it.
            CBAggreg.RefreshForMO(ObjectSelector.SelectedVehicle, true, 0);

            // Wybór agregatu wejściowego raportu
            AggregationValuesCache aggregCache =
                AGS.CacheMgr.GetCache(CardFiles.AggregationValues) as AggregationValuesCache;
            if (aggregCache != null)
            {
                // Pobranie parametru o podanym ID
                AggregateValueObj obj = aggregCache.TryGetItem((int)EAggregateValues.EngineHours);
                if (obj != null)
                {
                    // Dodanie parametru
                    CBAggreg.Items.Add(obj);
                }
            }

            // The stored aggregate is tried first; when that leaves no selection, engine hours is
            // chosen below.
            if (mReportParams != null)
            {
                CBAggreg.SelectedID = mReportParams.AggValue;
            }

            // Jeżeli nie ma preferowanego agregatu, to wybór motogodzin
            if (!CBAggreg.SelectedID.HasValue)
            {
                CBAggreg.SelectedID = (int)EAggregateValues.EngineHours;
            }
        }

        // Podwójne kliknięcie w komponencie ObjectSelector
        private void ObjectSelector_VehiclesListDoubleClick(object sender, EventArgs e)
        {
            // Jeżeli jakiś pojazd jest wybrany
            if (ObjectSelector.SelectedVehicle > 0)
            {
                // Generowanie raportu
                GenerateReport();
                return;
            }
        }

        #endregion

        /// <summary>
        /// Lokalizacja
        /// </summary>
        #region Lokalizacja

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                BevelAggregParam.Text = LC.Localizer["StdReports.RepBevelAgParam"];
            }
        }

        #endregion

        /// <summary>
        /// Właściwości i metody
        /// </summary>
        #region Właściwości i metody

        // Inicjalizacja obiektu
        public override bool InitContent()
        {
            // Applies the default date range for the RSCP_KPO symbol before the vehicle selector
            // loads its content.
            SetDefaultDates("RSCP_KPO");
            ObjectSelector.InitContent();
            return true;
        }

        // Weryfikacja poprawności wszystkich danych wejściowych dialogu
        private bool CheckData()
        {
            // Rebuilt when the setter left it null, so the checks below always have an object to
            // fill.
            if (mReportParams == null)
                mReportParams = new RscpKpoParamsObj();

            // Daty raportu
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;

            // Dates and vehicle are written before validation, so a failed check still leaves them
            // in mReportParams. Only negative IDs are rejected; the selector's designer default is
            // -1.
            mReportParams.MOID = ObjectSelector.SelectedVehicle;
            mReportParams.VehicleName = ObjectSelector.SelectedMOName;
            // Pojazd
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // Typ agregatu wejściowego raportu
            if (!CBAggreg.SelectedID.HasValue)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedAgg"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            else
            {
                mReportParams.AggValue = CBAggreg.SelectedID.Value;
                // AggName is taken from the selected combo item, cast to AggregateValueObj.
                mReportParams.AggName = ((AggregateValueObj)CBAggreg.SelectedItem).Name;
            }
            return true;
        }

        // Oparcie parametrów dla przywołanego raportu
        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;

            base.SetContent(par);

            RscpKpoParamsObj param = (RscpKpoParamsObj)par;

            // The vehicle's owning unit is looked up in the measure-object cache. Without the
            // cache or the vehicle record, the selector and combo are left unchanged.
            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;

            if (moCache == null)
                return;

            MeasureObjectObj mo = moCache.GetItem(param.MOID);
            if (mo == null)
                return;

            // The unit is taken from the vehicle's owner and set before the vehicle itself.
            ObjectSelector.SelectedUnitId = mo.IdOwner;
            ObjectSelector.SelectedVehicle = param.MOID;

            CBAggreg.SelectedID = param.AggValue;
        }

        // Właściwość: parametry raportu
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In designer mode no validation runs and null is returned. Otherwise each read
                // calls CheckData, which may show a warning box, and returns the same
                // mReportParams instance rather than a new one.
                if (!DesignMode)
                {
                    if (CheckData())
                    {
                        return mReportParams;
                    }
                }
                return null;
            }
            set
            {
                // mReportParams is replaced before SetContent, so a VehicleChanged raised while
                // the selection is restored already reads the new AggValue. A null value clears
                // it, and SetContent then returns at once.
                mReportParams = (RscpKpoParamsObj)value;
                SetContent(value);
            }
        }

        #endregion Właściwości i metody

        // Zwolnienie zasobów
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialize

        private void InitializeComponent()
        {
            this.ObjectSelector = new MObjectSelector();
            this.BevelAggregParam = new Torlafen.Kernel.BevelLine();
            this.CBAggreg = new Torlafen.CommonComp.ComboAggregationValues();
            this.BackPanel.SuspendLayout();
            this.BackDtPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(365, 126);
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.ObjectSelector);
            this.BackPanel.Controls.Add(this.BevelAggregParam);
            this.BackPanel.Controls.Add(this.CBAggreg);
            this.BackPanel.Location = new System.Drawing.Point(0, 126);
            this.BackPanel.Size = new System.Drawing.Size(365, 436);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // BackDtPanel
            // 
            this.BackDtPanel.Size = new System.Drawing.Size(365, 126);
            this.BackDtPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackDtPanel.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.BackDtPanel.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.BackDtPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            this.BackDtPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.BackDtPanel.Style.GradientAngle = 90;
            // 
            // ObjectSelector
            // 
            this.ObjectSelector.BackColor = System.Drawing.Color.Transparent;
            this.ObjectSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ObjectSelector.Location = new System.Drawing.Point(0, 0);
            this.ObjectSelector.Name = "ObjectSelector";
            this.ObjectSelector.SelectedUnitId = -1;
            this.ObjectSelector.SelectedVehicle = -1;
            this.ObjectSelector.Size = new System.Drawing.Size(365, 391);
            this.ObjectSelector.TabIndex = 0;
            this.ObjectSelector.VehiclesListDoubleClick += new System.EventHandler(this.ObjectSelector_VehiclesListDoubleClick);
            this.ObjectSelector.VehicleChanged += new XPTable.Events.SelectionEventHandler(this.ObjectSelector_VehicleChanged);
            // 
            // BevelAggregParam
            // 
            this.BevelAggregParam.Angle = 90;
            this.BevelAggregParam.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BevelAggregParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelAggregParam.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelAggregParam.Location = new System.Drawing.Point(0, 391);
            this.BevelAggregParam.Name = "BevelAggregParam";
            this.BevelAggregParam.Size = new System.Drawing.Size(365, 23);
            this.BevelAggregParam.TabIndex = 1;
            this.BevelAggregParam.Text = "Parametr agregujący";
            // 
            // CBAggreg
            // 
            this.CBAggreg.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CBAggreg.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBAggreg.DropDownHeight = 150;
            this.CBAggreg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBAggreg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBAggreg.FormattingEnabled = true;
            this.CBAggreg.IntegralHeight = false;
            this.CBAggreg.ItemHeight = 16;
            this.CBAggreg.Location = new System.Drawing.Point(0, 414);
            this.CBAggreg.MaxDropDownItems = 25;
            this.CBAggreg.Name = "CBAggreg";
            this.CBAggreg.SelectedID = null;
            this.CBAggreg.Size = new System.Drawing.Size(365, 22);
            this.CBAggreg.Sorted = true;
            this.CBAggreg.TabIndex = 2;
            // 
            // RscpKpoParams
            // 
            this.ClientSize = new System.Drawing.Size(365, 562);
            this.Name = "RscpKpoParams";
            this.Text = "RscpKpoParams";
            this.BackPanel.ResumeLayout(false);
            this.BackDtPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Initialize

    }
}
