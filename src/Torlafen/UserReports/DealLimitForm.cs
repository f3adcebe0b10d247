/*
 * Builds a report that compares leased vehicles with their contracted mileage limits. It is shown
 * as a dockable form with one table tab per report. DealLimitForm creates each report's data set
 * and its DealLimitTable tab, and numbers the tab from the report's index. DealLimitItem holds the
 * contract inputs and odometer readings for one vehicle. On every read it derives, against the
 * current UTC time, the distance driven so far, forecasts, limit usage and costs, both for the
 * current driver and for a suggested driver whose averages come from WorkerData. DealLimitItemRow
 * is a flat copy of those figures for display, and it can act as a total row by adding up the cost
 * columns of other rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Report form that is also a plugin. The base report class handles the toolbar, the report
    /// list and the document panel. This subclass supplies the parameters panel, the data set type
    /// and the table tab.
    /// </summary>
    public class DealLimitForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so the plugin description set through Info is shared by every instance of the
        /// form instead of being held per window.
        /// </summary>
        private static FormInfo mFormInfo;
        private DealLimitTable mDealLimitTable;
        private DealLimitParams mDealLimitParams;

        /// <summary>
        /// The base is given the report code for this report type. Localization runs after the
        /// designer setup, so the localized title replaces the designer's text.
        /// </summary>
        public DealLimitForm()
            : base("DEALLIMIT")
        {
            InitializeComponent();
            Localize();

            this.Icon = ResData.Properties.Resources.ReportFuel16_red1;
            // Only the listed toolbar actions are enabled: adding, saving, printing and exporting
            // reports, and the table view.
            ButtonsMask = EToolbarItems.AddReport |
                EToolbarItems.SaveReport | EToolbarItems.PrintReport | EToolbarItems.ExportReport |
                EToolbarItems.TableReport;
        }

        /// <summary>
        /// The parameters panel is created and assigned here, so it is already in place when the
        /// base initialization runs.
        /// </summary>
        public override bool InitContent()
        {
            ParamPanel = new DealLimitParams();
            // Keeps a typed reference to the same panel so that its own members can be used
            // without casting.
            if (ParamPanel is DealLimitParams)
                mDealLimitParams = ParamPanel as DealLimitParams;

            return base.InitContent();
        }

        void Params_OnUseShiftsChanged(object sender, bool useShifts)
        {
           
        }

        void par_OnFilterChanged(object sender, string txt)
        {
           
        }

        /// <summary>
        /// Base localization runs first. The title is set only when a localizer is available;
        /// otherwise the text from the designer stays.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["StdReports.RZTU_POL_Title"];
        }



        #region IFormPlugin Members

        /// <summary>
        /// Reads and writes the static field, so assigning it on one form changes it for all of
        /// them.
        /// </summary>
        public FormInfo Info
        {
            get
            {
                return mFormInfo;
            }
            set
            {
                mFormInfo = value;
            }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        /// <summary>
        /// No extra images are supplied, and callers get null rather than an empty dictionary.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        /// Creates a new report. A fresh data set, tagged with this form's symbol as both caption
        /// and code, is added to the report list, made the active report and given its own table
        /// tab.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            var repData = new ReportElements();
            repData.DataSet = new DealLimitDataSet();
            repData.DataSet.Caption = Symbol;
            repData.DataSet.Symbol = Symbol;
            repData.DataSet.Title = null;
            Reports.Add(repData);
            // The index is set after the report is added to the list and before the tab is
            // created, because CreateNewDocument puts rep.Index into the tab caption. Changing the
            // order would number the tab from an index that is not yet set.
            repData.Index = LastIndex;
            ActRepData = repData;
            CreateNewDocument(repData);
            // Default dates are chosen by the report's symbol. Then the status bar shows that
            // symbol, and the base handler runs last.
            ParamPanel.SetDefaultDates(repData.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            var param = repData.DataSet.Parameters;
            // The header is built from the report data with an empty text argument and the flag
            // set.
            return new RepViewHeader(repData, "", true);
        }

        /// <summary>
        /// Makes the table tab for one report, binds it to the report's data set and docks it in
        /// the document panel. The most recent tab is also kept in mDealLimitTable.
        /// </summary>
        protected override void CreateNewDocument(ReportElements rep)
        {
            var tabPage = new DealLimitTable(this);
            // The caption is the localized table label followed by the report index; for index 3
            // it reads as that label and then "3".
            tabPage.Text =
                string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            // The as-cast gives null when the data set is of another type. The data set created in
            // OnNewReport is a DealLimitDataSet.
            tabPage.ReportData = rep.DataSet as DealLimitDataSet;
            // Content is initialized after ReportData is set and before the tab is attached to the
            // report and shown.
            tabPage.InitContent();
            rep.TableView = tabPage;
            mDealLimitTable = tabPage;
            tabPage.Show(DocPanel);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the component container during explicit disposal, then lets the base release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes the toolbar, status bar and document panel. Layout is suspended and the toolbar's
        /// initialization is bracketed, so all the changes take effect together.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(771, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.Size = new System.Drawing.Size(771, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(771, 502);
            // 
            // RztuPolForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 552);
            this.Name = "RztuPolForm";
            this.Text = "RztuPolForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Contract and mileage figures for one leased vehicle. Only the raw inputs are stored. Every
    /// derived figure is recomputed on each read from the current UTC time, so two reads taken a
    /// moment apart can differ. Once the contract has ended, the derived figures return null.
    /// </summary>
    class DealLimitItem
    {
        public string MOName;
        public string RegistrationNumber;
        public string Mark;
        public string Model;
        public int? IdCarType;
        public string CarType;

        /// <summary>
        /// The current driver and the driver proposed to take the vehicle over. The suggested
        /// driver feeds the swap forecasts and may be null.
        /// </summary>
        public WorkerData CarUser;
        public WorkerData NewCarUserSuggestion;

        public string OrgUnit;

        /// <summary>
        /// Data zawarcia umowy
        /// </summary>
        public DateTime? DealDateStart;

        /// <summary>
        /// Planowana data zakończenia umowy
        /// </summary>
        public DateTime? DealDateStop { get { 
            // The end date is the start date plus the period in months. AddMonths clamps the day
            // to the last day of a shorter month. If either input is missing, the result is null.
            if (!DealDateStart.HasValue || !DealPeriod.HasValue)
                return null;
            else
                return DealDateStart.Value.AddMonths(DealPeriod.Value);
        } }

        /// <summary>
        /// Comparing a null DateTime? with &lt; gives false, so a vehicle with no known end date
        /// counts as not ended.
        /// </summary>
        bool DealEnded { get { return DealDateStop < DateTime.UtcNow; } }

        /// <summary>
        /// Okres trwania umowy w miesiącach
        /// </summary>
        public int? DealPeriod;

        /// <summary>
        /// Limit kilometrów do zagospodarowania na całą umowę [km]
        /// </summary>
        public int? KilometersLimit { get {
                // The total limit is the monthly limit times the number of months, e.g. 2500 km ×
                // 36 = 90000 km. It is null when either value is missing.
                if (!KilometersLimitPerMonth.HasValue || !DealPeriod.HasValue)
                    return null;
                else
                    return KilometersLimitPerMonth * DealPeriod;
        } }

        /// <summary>
        /// Limit kilometrów do zagospodarowania miesięcznie [km]
        /// </summary>
        public int? KilometersLimitPerMonth;

        /// <summary>
        /// Integer division by a 30-day month drops the fraction: 2500 km per month gives 83 km per
        /// day, not 83.33.
        /// </summary>
        public int? KilometersLimitPerDay
        {
            get
            {
                if (!KilometersLimitPerMonth.HasValue)
                    return null;
                else
                    return KilometersLimitPerMonth / 30;
            }
        }

        /// <summary>
        /// Stopa leasingu oferowana klientowi za przejechany kilometr
        /// </summary>
        public double? LeasingPaymentPer1km;

        /// <summary>
        /// Stawka zwrotu lub obciążenia za przejechany kilometr de
        /// </summary>
        public double? LeasingBackPaymentPer1km;

        public double? OdometerAtDealStart;
        public double? ActualOdometer;

        public double? DistanceFromDealStart { get {
            // Kilometres driven since the contract started, rounded to one decimal, e.g. 45230.4 −
            // 12000 = 33230.4.
            if (!OdometerAtDealStart.HasValue || !ActualOdometer.HasValue || DealEnded)
                return null;
            else
                return Math.Round(ActualOdometer.Value - OdometerAtDealStart.Value, 1);
        } }

        /// <summary>
        /// Wykorzystanie limitu - spadek kilometrów do końca daty umowy
        /// </summary>
        public double? DistanceToLimitEnd
        {
            get
            {
                // Kilometres still available under the total limit, e.g. 90000 − 33230.4 =
                // 56769.6. A negative result means the limit has been passed.
                if (!KilometersLimit.HasValue || !DistanceFromDealStart.HasValue || DealEnded)
                    return null;
                else
                    return Math.Round(KilometersLimit.Value - DistanceFromDealStart.Value, 1);
            }
        }

        public double? AvgDistancePerDay
        {
            get
            {
                // Average per calendar day since the start, counting fractional days, e.g. 33230.4
                // km over 400 days ≈ 83.08 km. It is not rounded here.
                if (!DistanceFromDealStart.HasValue || !DealDateStart.HasValue || DealEnded)
                    return null;
                else
                    return DistanceFromDealStart / (DateTime.UtcNow - DealDateStart.Value).TotalDays;
            }
        }

        public double? AvgDistancePerMonth { get {
                // Scaled to a 30-day month and rounded, e.g. 83.08 × 30 ≈ 2492.3.
                if (!AvgDistancePerDay.HasValue || DealEnded)
                    return null;
                else
                    return Math.Round(AvgDistancePerDay.Value * 30, 1);
        } }

        public double? AvgDistancePerMonthForSuggestedCarUser
        {
            get
            {
                // Taken from the suggested driver's own monthly average and rounded. It is null
                // when there is no suggested driver.
                if (NewCarUserSuggestion == null || !NewCarUserSuggestion.AvgDistancePerMonth.HasValue || DealEnded)
                    return null;
                else
                    return Math.Round(NewCarUserSuggestion.AvgDistancePerMonth.Value, 1);
            }
        }

        /// <summary>
        /// Prognoza przebiegu na koniec okresu trwania umowy - przy założeniu pozostawiania aktualnego kierowcy ([km])
        /// </summary>
        public double? PredictionForDealEnd { get {
                // Straight-line forecast for the whole contract at the current monthly pace, e.g.
                // 2492.3 × 36 = 89722.8 km.
                if (!AvgDistancePerMonth.HasValue || !DealPeriod.HasValue || DealEnded)
                    return null;
                else
                    return Math.Round(AvgDistancePerMonth.Value * DealPeriod.Value, 1);
        } }

        /// <summary>
        /// Prognoza przebiegu na koniec okresu trwania umowy - przy zmianie kierowcy ([km])
        /// </summary>
        public double? PredictionForDealEndWithCarUserSwap
        {
            get
            {
                // Kilometres already driven plus the suggested driver's daily average times the
                // days left until the end date, e.g. 33230.4 + 90 × 695 = 95780.4.
                if (!DistanceFromDealStart.HasValue || NewCarUserSuggestion == null || !NewCarUserSuggestion.AvgDistancePerDay.HasValue || !DealDateStop.HasValue || DealEnded)
                    return null;
                else
                    return Math.Round(DistanceFromDealStart.Value + NewCarUserSuggestion.AvgDistancePerDay.Value * (DealDateStop.Value - DateTime.UtcNow).TotalDays, 1);
            }
        }

        /// <summary>
        /// Szacowane wykorzystanie limitu - przy założeniu pozostawiania aktualnego kierowcy ([km])
        /// </summary>
        public double? EstimatedKilometersLimitLeft
        {
            get
            {
                // Forecast minus limit. A positive result is kilometres over the limit and a
                // negative one is kilometres left unused, e.g. 89722.8 − 90000 = −277.2.
                if (!PredictionForDealEnd.HasValue || !KilometersLimit.HasValue || DealEnded)
                    return null;
                else
                    return Math.Round(PredictionForDealEnd.Value - KilometersLimit.Value, 1);
            }
        }

        /// <summary>
        /// Szacowane wykorzystanie limitu - przy zmianie kierowcy ([km])
        /// </summary>
        public double? EstimatedKilometersLimitLeftWithCarUserSwap
        {
            get
            {
                if (!PredictionForDealEndWithCarUserSwap.HasValue || !KilometersLimit.HasValue || DealEnded)
                    return null;
                else
                    return Math.Round(PredictionForDealEndWithCarUserSwap.Value - KilometersLimit.Value, 1);
            }
        }

        /// <summary>
        /// Koszt zużycia limitu kilometrów - przy założeniu pozostawiania aktualnego kierowcy ([zł])
        /// </summary>
        public double? CostLimit { get {
                if (!EstimatedKilometersLimitLeft.HasValue || !LeasingPaymentPer1km.HasValue || !LeasingBackPaymentPer1km.HasValue || DealEnded)
                    return null;
                else
                {
                    // The sign picks the rate: a positive estimate is multiplied by
                    // LeasingPaymentPer1km, and a zero or negative one by
                    // LeasingBackPaymentPer1km. So −277.2 km at 0.10 gives −27.72, which is
                    // rounded to −27.7.
                    double? value = EstimatedKilometersLimitLeft * (EstimatedKilometersLimitLeft > 0 ? LeasingPaymentPer1km : LeasingBackPaymentPer1km);
                    if (value.HasValue)
                        value = Math.Round(value.Value, 1);
                    return value;
                }
        } }

        /// <summary>
        /// Koszt zużycia limitu kilometrów - przy zmianie kierowcy ([zł])
        /// </summary>
        public double? CostLimitWithCarUserSwap
        {
            get
            {
                if (!EstimatedKilometersLimitLeftWithCarUserSwap.HasValue || !LeasingPaymentPer1km.HasValue || !LeasingBackPaymentPer1km.HasValue || DealEnded)
                    return null;
                else
                {
                    // Same rule as CostLimit, applied to the estimate for the suggested driver.
                    double? value = EstimatedKilometersLimitLeftWithCarUserSwap * (EstimatedKilometersLimitLeftWithCarUserSwap > 0 ? LeasingPaymentPer1km : LeasingBackPaymentPer1km);
                    if (value.HasValue)
                        value = Math.Round(value.Value, 1);
                    return value;
                }
            }
        }

        public double? MaxDayDistance
        {
            get
            {
                // Daily distance that would use up the remaining limit exactly by the end date,
                // e.g. 56769.6 km over 695 days ≈ 81.7 km. The remaining days include the fraction
                // of today.
                if (!DistanceToLimitEnd.HasValue || !DealDateStop.HasValue || DealEnded)
                    return null;
                else
                    return DistanceToLimitEnd.Value / (DealDateStop.Value - DateTime.UtcNow).TotalDays;
            }
        }

        public double? MaxMonthDistance
        {
            get
            {
                // Daily allowance scaled to 30 days and rounded to one decimal.
                if (!MaxDayDistance.HasValue || DealEnded)
                    return null;
                else
                    return Math.Round(MaxDayDistance.Value * 30, 1);
            }
        }

        /// <summary>
        /// True only when every contract input is present and the contract has not ended. Because
        /// KilometersLimit is required, the monthly limit and the period must also be set. The
        /// monthly counter figures below depend on this check.
        /// </summary>
        public bool HaveDealCardFilesFilled { get
        {
            return
                DealDateStart.HasValue &&
                DealPeriod.HasValue &&
                KilometersLimit.HasValue &&
                LeasingPaymentPer1km.HasValue &&
                LeasingBackPaymentPer1km.HasValue &&
                !DealEnded;
        } }

        /// <summary>
        /// Counter dates are first days of months in UTC: two months back, one month back and the
        /// current month. During the fifth month of a year they fall on the first day of the third,
        /// fourth and fifth months.
        /// </summary>
        public DateTime? LastMonth3_CounterDate
        {
            get
            {
                if (DealEnded || !HaveDealCardFilesFilled)
                    return null;
                return new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1).AddMonths(-2);
            }
        }
        /// <summary>
        /// Backing value that is set from outside. The getter hides it while the contract has ended
        /// or its inputs are incomplete.
        /// </summary>
        double? _LastMonth3_Counter;
        public double? LastMonth3_Counter
        {
            get
            {
                if (DealEnded || !HaveDealCardFilesFilled)
                    return null;
                return _LastMonth3_Counter;
            }
            set { _LastMonth3_Counter = value; }
        }

        public DateTime? LastMonth2_CounterDate
        {
            get
            {
                if (DealEnded || !HaveDealCardFilesFilled)
                    return null;
                return new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1).AddMonths(-1);
            }
        }
        double? _LastMonth2_Counter;
        public double? LastMonth2_Counter
        {
            get
            {
                if (DealEnded || !HaveDealCardFilesFilled)
                    return null;
                return _LastMonth2_Counter;
            }
            set { _LastMonth2_Counter = value; }
        }

        public double? LastMonth2_MonthDistance
        {
            get
            {
                // Kilometres between the two counter readings taken a month apart. It is null
                // unless both readings are present.
                if (DealEnded || !HaveDealCardFilesFilled || !LastMonth2_Counter.HasValue || !LastMonth3_Counter.HasValue)
                    return null;
                else
                    return Math.Round(LastMonth2_Counter.Value - LastMonth3_Counter.Value, 1);
            }
        }

        public double? LastMonth2_LeasingDistance
        {
            get
            {
                if (DealEnded || !HaveDealCardFilesFilled || !LastMonth2_CounterDate.HasValue)
                    return null;
                // DealDateStart.Value cannot throw here because HaveDealCardFilesFilled requires
                // it. The time of day is dropped, so the count is measured from midnight of the
                // start date.
                double days = (LastMonth2_CounterDate.Value - (DealDateStart.Value.Date)).TotalDays;
                // Not null here, since HaveDealCardFilesFilled requires the monthly limit. For
                // example, 300 days × 83 gives 24900 km allowed by the counter date. A counter
                // date before the start date gives a negative value.
                double? kilometersLimitPerDayDouble = KilometersLimitPerDay;
                return days * kilometersLimitPerDayDouble;
            }
        }

        public double? LastMonth2_LeasingDistanceDeviation
        {
            get
            {
                // Counter reading minus the distance allowed by that date, rounded to one decimal.
                if (DealEnded || !HaveDealCardFilesFilled || !LastMonth2_Counter.HasValue || !LastMonth2_LeasingDistance.HasValue)
                    return null;
                else
                    return Math.Round(LastMonth2_Counter.Value - LastMonth2_LeasingDistance.Value, 1);
            }
        }

        public DateTime? LastMonth1_CounterDate
        {
            get
            {
                if (DealEnded || !HaveDealCardFilesFilled)
                    return null;
                // AddMonths(0) leaves the first day of the current month unchanged.
                return new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1).AddMonths(0);
            }
        }
        double? _LastMonth1_Counter;
        public double? LastMonth1_Counter
        {
            get
            {
                if (DealEnded || !HaveDealCardFilesFilled)
                    return null;
                return _LastMonth1_Counter;
            }
            set { _LastMonth1_Counter = value; }
        }

        public double? LastMonth1_MonthDistance
        {
            get
            {
                // Difference between the current-month counter and the previous-month counter.
                if (DealEnded || !HaveDealCardFilesFilled || !LastMonth1_Counter.HasValue || !LastMonth2_Counter.HasValue)
                    return null;
                else
                    return Math.Round(LastMonth1_Counter.Value - LastMonth2_Counter.Value, 1);
            }
        }

        public double? LastMonth1_LeasingDistance
        {
            get
            {
                if (DealEnded || !HaveDealCardFilesFilled || !LastMonth1_CounterDate.HasValue)
                    return null;
                // Same calculation as LastMonth2_LeasingDistance, but measured up to the first day
                // of the current month.
                double days = (LastMonth1_CounterDate.Value - (DealDateStart.Value.Date)).TotalDays;
                double? kilometersLimitPerDayDouble = KilometersLimitPerDay;
                return days * kilometersLimitPerDayDouble;
            }
        }

        public double? LastMonth1_LeasingDistanceDeviation
        {
            get
            {
                if (DealEnded || !HaveDealCardFilesFilled || !LastMonth1_Counter.HasValue || !LastMonth1_LeasingDistance.HasValue)
                    return null;
                else
                    return Math.Round(LastMonth1_Counter.Value - LastMonth1_LeasingDistance.Value, 1);
            }
        }
    }

    /// <summary>
    /// Driver data used for averaging. The distance and the day count are supplied from outside,
    /// and the name is read from the worker cache.
    /// </summary>
    public class WorkerData
    {
        public WorkerData(int idWorker, int numberOfDays)
        {
            IdWorker = idWorker;
            NumberOfDaysToCalculateAvg = numberOfDays;
        }

        public int IdWorker;

        public string WorkerName
        {
            get
            {
                // Looked up on every read, so a change in the cache shows up on the next read.
                return GetWorkerName(IdWorker);
            }
        }

        string GetWorkerName(int idDriver)
        {
            // An id of zero or less, or an id that is not in the cache, gives an empty name
            // instead of an error.
            if (idDriver <= 0)
                return "";
            // The PKPWorkers cache is cast to WorkersCache, and TryGetItem gives null for an id it
            // does not hold.
            WorkerCacheObj worker = ((WorkersCache)Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.PKPWorkers)).TryGetItem(idDriver);
            if (worker == null)
                return "";
            return string.Format("{0} {1}", worker.Name, worker.LastName);
        }

        public int NumberOfDaysToCalculateAvg;

        /// <summary>
        /// Starts at 0, so a new instance averages to 0 rather than null until a distance is
        /// assigned.
        /// </summary>
        public double? Distance = 0;

        public double? AvgDistancePerDay { get {
                // Distance divided by the configured day count, e.g. 900 km / 30 days = 30 km.
                // With a day count of zero, the double division gives infinity, or NaN when the
                // distance is also zero.
                if (!Distance.HasValue)
                    return null;
                else
                    return Distance / NumberOfDaysToCalculateAvg;
        } }

        public double? AvgDistancePerMonth
        {
            get
            {
                // Daily average times 30, not rounded here. DealLimitItem rounds the value when it
                // reads it.
                if (!AvgDistancePerDay.HasValue)
                    return null;
                else
                    return AvgDistancePerDay * 30;
            }
        }
    }

    /// <summary>
    /// Flat table row. Drivers are held as display strings and derived figures as plain values. The
    /// row type decides the label and lets the row serve as a total.
    /// </summary>
    class DealLimitItemRow
    {
        public ERowType RowType;

        /// <summary>
        /// MONode and Standard rows show MOName, OrgNode rows show OrgUnit, summary rows show a
        /// fixed label, and any other type shows an empty string.
        /// </summary>
        public string RowName { get
        {
            if (RowType == ERowType.MONode)
                return MOName;
            if (RowType == ERowType.OrgNode)
                return OrgUnit;
            if (RowType == ERowType.SummaryNode)
                return "Razem";
            if (RowType == ERowType.Standard)
                return MOName;
            return "";
        }}


        public string MOName;
        public string RegistrationNumber;
        public string Mark;
        public string Model;
        public string CarType;

        public string CarUser;
        public string NewCarUserSuggestion;

        public string OrgUnit;

        /// <summary>
        /// Data zawarcia umowy
        /// </summary>
        public DateTime? DealDateStart;

        /// <summary>
        /// Planowana data zakończenia umowy
        /// </summary>
        public DateTime? DealDateStop;
        
        /// <summary>
        /// Okres trwania umowy w miesiącach
        /// </summary>
        public int? DealPeriod;

        /// <summary>
        /// Limit kilometrów do zagospodarowania na całą umowę [km]
        /// </summary>
        public int? KilometersLimit;

        /// <summary>
        /// Limit kilometrów do zagospodarowania miesięcznie [km]
        /// </summary>
        public int? KilometersLimitPerMonth;

        public double? DistanceFromDealStart;
        public double? ActualOdometer;

        /// <summary>
        /// Wykorzystanie limitu - spadek kilometrów do końca daty umowy
        /// </summary>
        public double? DistanceToLimitEnd;
        public double? AvgDistancePerMonth;
        public double? AvgDistancePerMonthForSuggestedCarUser;
        
        /// <summary>
        /// Prognoza przebiegu na koniec okresu trwania umowy - przy założeniu pozostawiania aktualnego kierowcy ([km])
        /// </summary>
        public double? PredictionForDealEnd;

        /// <summary>
        /// Prognoza przebiegu na koniec okresu trwania umowy - przy zmianie kierowcy ([km])
        /// </summary>
        public double? PredictionForDealEndWithCarUserSwap;

        /// <summary>
        /// Szacowane wykorzystanie limitu - przy założeniu pozostawiania aktualnego kierowcy ([km])
        /// </summary>
        public double? EstimatedKilometersLimitLeft;
        /// <summary>
        /// Szacowane wykorzystanie limitu - przy zmianie kierowcy ([km])
        /// </summary>
        public double? EstimatedKilometersLimitLeftWithCarUserSwap;

        /// <summary>
        /// Koszt zużycia limitu kilometrów - przy założeniu pozostawiania aktualnego kierowcy ([zł])
        /// </summary>
        public double? CostLimit;
        /// <summary>
        /// Koszt zużycia limitu kilometrów - przy zmianie kierowcy ([zł])
        /// </summary>
        public double? CostLimitWithCarUserSwap;

        public double? MaxMontDistance;

        public double? LastMonth2_Counter;
        public double? LastMonth2_MonthDistance;
        public double? LastMonth2_LeasingDistance;
        public double? LastMonth2_LeasingDistanceDeviation;

        public double? LastMonth1_Counter;
        public double? LastMonth1_MonthDistance;
        public double? LastMonth1_LeasingDistance;
        public double? LastMonth1_LeasingDistanceDeviation;

        /// <summary>
        /// Marks this row as a summary row and adds the other row's two cost columns to it,
        /// treating null as 0. After any call both columns are non-null, e.g. 12.5 plus null gives
        /// 12.5. No other columns are summed.
        /// </summary>
        internal void AddOneToSum(DealLimitItemRow row)
        {
            RowType = ERowType.SummaryNode;
            {
                double valueA = CostLimit.HasValue ? CostLimit.Value : 0;
                double valueB = row.CostLimit.HasValue ? row.CostLimit.Value : 0;
                CostLimit = valueA + valueB;
            }
            {
                double valueA = CostLimitWithCarUserSwap.HasValue ? CostLimitWithCarUserSwap.Value : 0;
                double valueB = row.CostLimitWithCarUserSwap.HasValue ? row.CostLimitWithCarUserSwap.Value : 0;
                CostLimitWithCarUserSwap = valueA + valueB;
            }
        }
    }
}
