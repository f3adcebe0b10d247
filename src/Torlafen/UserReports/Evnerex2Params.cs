using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.UserReports.Properties;
using System.ComponentModel;
using System.Windows.Forms;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Okno do ustawiania parametrów raportu
    /// </summary>
    public partial class Evnerex2Params : ReportParams, ILocalizable
    {
        /// <summary>
        /// Obiekt do przenoszenia parametrów pomiędzy formatkami i plikiem layout'u
        /// </summary>
        private Evnerex2ParamsObj mReportParams = new Evnerex2ParamsObj();
        /// <summary>
        /// Obszary z grup
        /// </summary>
        private AreaTags mAreaTags;

        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Evnerex2Params()
        {
            InitializeComponent();
            Localize();
        }

        #region ILocalizable Members

        /// <summary>
        /// Lokalizacja kontrolek okna
        /// </summary>
        public void Localize()
        {
            TorlafenLocalizer localizer = LC.Localizer;
            if (localizer == null)
                return;

            BevelLCar.Text =
                LC.Localizer["StdReports.RepBevelLCar"];
        }
        #endregion

        #region ReportParams
        /// <summary>
        /// Inicjalizacja kontrolek okna
        /// </summary>
        /// <returns>czy zainicjowanie zakończywszyło się powodzeniem?</returns>
        public override bool InitContent()
        {
            CBTreeUnits.RefreshTree();
            SetDefaultDates("EVNEREX2", EReportDefDates.ThisDayFrom2OC,EPeriods.Right);
            // AreaTags is created fresh each time the panel is initialized.
            mAreaTags = new AreaTags();
            return true;
        }

        /// <summary>
        /// Sprawdzanie danych wprowadzonych przez użytkownika
        /// </summary>
        /// <returns>czy dane wypełnione zgodnie z oczekiwaniami?</returns>
        private bool CheckData()
        {
            // This guards against a null set through Parameters.
            if (mReportParams == null)
                mReportParams = new Evnerex2ParamsObj();

            // The range control gives UTC values, which the dataset turns back into local time.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            // The chosen unit id goes straight into the SQL filter; the designer default is -1.
            mReportParams.UnitId = CBTreeUnits.SelectedUnitId;

            // Validation never fails, so Parameters only returns null in design mode.
            return true;
        }

        /// <summary>
        /// Wstawienie informacji do okna
        /// </summary>
        /// <param name="par">Obiekt z parametrami</param>
        public override void SetContent(IReportParameters par)
        {

            // A null value is ignored, so the panel keeps its current controls.
            if (par == null)
                return;
            base.SetContent(par);
            // This returns early when the object cache is not a MeasureObjectsCache, and nothing
            // further runs in either case.
            if (AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Objects) as MeasureObjectsCache == null)
                return;

        }

        
        /// <summary>
        /// Odczyt lub ustawienie parametrów raportu
        /// </summary>
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // Returns null in design mode so the designer does not read the controls.
                if (DesignMode)
                    return null;
                if (!CheckData())
                    return null;
                // The same instance is returned every time, so a caller sees later edits unless it
                // copies it; the dataset makes a copy on assignment.
                return mReportParams;
            }
            set
            {
                // The cast throws for any other parameter type.
                mReportParams = (Evnerex2ParamsObj)value;
                SetContent(value);
            }
        }
        #endregion

    }
}
