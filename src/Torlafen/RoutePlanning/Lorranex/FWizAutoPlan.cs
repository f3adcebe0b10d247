/*
 * Runs a three-page wizard that plans one route per checked vehicle for a chosen start time, then
 * writes the routes and their points to the database. The welcome page takes the start time and
 * default stop length, the second page collects vehicle IDs from a tree, and Finish on the report
 * page starts a BackgroundWorker with a PlanData snapshot. For each vehicle the worker checks
 * cached vehicle, org-unit and worker data, saves a route header through a stored procedure, and
 * builds points from contractors plus start and end base points. It then reorders them with the
 * map optimiser, traces travel times, and saves the points in one transaction. Load must run
 * before the worker, because it creates the map source that the optimise and trace steps use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Utils;
using DevComponents.DotNetBar;
using FentaTo.Log;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Torlafen.RoutePlanning.Lorranex
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class FWizAutoPlan : Form, ILocalizable
    {
        /// <summary>
        /// Page currently shown. It is updated on every page change and read by Finish (which only
        /// starts work on the report page) and by RunWorkerCompleted (which sets that page's
        /// buttons).
        /// </summary>
        private WizardPage ActivPage;
        /// <summary>
        /// Drives the Finish button: Begining starts planning, InProgress requests cancellation,
        /// Finito closes with OK. It starts at Begining as the enum's zero value.
        /// </summary>
        private BkgState mBgwState;
        /// <summary>
        /// Input snapshot built by CheckData and passed to the worker as its argument, so the
        /// worker never reads the form's controls.
        /// </summary>
        private PlanData mPlanData;
        /// <summary>
        /// Map data source created in Load. OptimizeRoute and TraceRoute call it from the worker
        /// thread.
        /// </summary>
        private RPlanDataSource mMapSource;

        public BasePlanRoute mPlanRoute = new BasePlanRoute();
        /// <summary>
        /// IDs of the vehicles checked in the tree. It is replaced each time the user leaves the
        /// vehicles page with Next, and copied into PlanData before planning starts.
        /// </summary>
        List<int> mCars = new List<int>();

        /// <summary>
        /// States of the background run, advanced only by the Finish handler and
        /// RunWorkerCompleted.
        /// </summary>
        private enum BkgState
        {
            Begining = 0,
            InProgress,
            Finito
        }

        /// <summary>
        /// InitializeComponent must come first, because Localize and DefaultFields write to the
        /// controls it creates.
        /// </summary>
        public FWizAutoPlan()
        {
            InitializeComponent();
            //Dotychczasowy system lokalizacji
            Localize();
            //Dotychczasowa metoda ustalania pól
            DefaultFields();
        }

        /// <summary>
        /// Without a localizer it returns at once, and the designer texts stay. Some captions come
        /// from localizer keys, while the others are fixed strings set here.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            Text = "Kreator automatycznego planowania tras";
            WizardAutoPlan.BackButtonText = LC.Localizer["Common.BackButtonText"];
            WizardAutoPlan.NextButtonText = LC.Localizer["Common.NextButtonText"];
            WizardAutoPlan.FinishButtonText = "Rozpocznij";
            WizardAutoPlan.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
            WizardAutoPlan.HelpButtonText = LC.Localizer["Common.Button_Help"];

            LabelWelcome.Text = "Automatyczne planowanie tras";

            WizPageCars.PageDescription = "Zaznacz pojazdy do planowania tras";
            WizPageCars.PageTitle = "Wybór pojazdów";
            WizPageReport.PageDescription = "Aby rozpocząć planowanie tras wciśnij przycisk \"Rozpocznij\"";
            WizPageReport.PageTitle = "Planowanie tras";
            LabelBreakTime.Text = "Domyślny czas postoju w punktach";
        }

        /// <summary>
        /// Validates the selection and freezes the inputs for the worker. An empty selection shows
        /// a message and returns false, which leaves mBgwState at Begining so Finish can be pressed
        /// again. The list is copied so that later tree changes cannot alter a running job.
        /// </summary>
        private bool CheckData()
        {
            if (mCars.Count == 0)
            {
                TorlafenMessageBox.Show("Nie wybrano pojazdu", LC.Localizer["Messages.Warning"],  MessageBoxButtons.OK, MessageBoxIconA.Information);
                return false;
            }
            
            mPlanData = new PlanData();
            mPlanData.PlanDateTime = StartInput.Value;
            mPlanData.BreakTime = BreakTimeInput.Value;
            mPlanData.CarsLst = new List<int>(mCars);
            return true;
        }

        /// <summary>
        /// Sets the start picker's minimum to one hour from now and its value to 08:00 tomorrow.
        /// For example, at 14:35 on the 28th the value becomes 08:00 on the 29th, which is always
        /// above the minimum. The stop length comes from config with 15 minutes as the fallback,
        /// and it overrides the designer value.
        /// </summary>
        private void DefaultFields()
        {
            XMLDocSupport conf = AGS.Config;

            int routeTime = conf.GetValue<int>("/Main/AutoPlan/RouteTime", 15);

            /* Ustawienie minimum na aktualna date i godzine + godzina */
            StartInput.MinDate = DateTime.Now.AddHours(1);
            /* Ustawienie wartości na aktualna date + 1 dzien */
            DateTime now = DateTime.Now;
            DateTime dt = new DateTime(now.Year, now.Month, now.Day, 8, 0, 0);
            StartInput.Value = dt.AddDays(1);
            /* Czas postoju w punktach trasy */
            BreakTimeInput.Value = conf.GetValue<int>("/Main/RoutePlan/BreakTime", 15);
        }

        /// <summary>
        /// Initializes the vehicle tree, marks the welcome page as active and builds the map source
        /// that the worker later uses.
        /// </summary>
        private void FWizAutoPlan_Load(object sender, EventArgs e)
        {
            MOTree.Initialize();

            ActivPage = WizPageWelcome;
            mMapSource = new RPlanDataSource(Torlafen.Maps.MInf.ModInfo.GetMapDataSource());
        }

        /// <summary>
        /// ActivPage is set before anything else so the later checks and the Finish handler see the
        /// page being entered. Only changes made with the Next button are handled, so going Back
        /// keeps the vehicle list read earlier.
        /// </summary>
        private void WizardAutoPlan_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
        {
            ActivPage = e.NewPage;
            switch (e.PageChangeSource)
            {
                case eWizardPageChangeSource.NextButton:
                    if (e.OldPage == WizPageWelcome)
                    {
                        e.NewPage.NextButtonEnabled = eWizardButtonState.Auto;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.True;
                    }
                    
                    /* Pobranie wybranych pojazdów */
                    if (e.OldPage == WizPageCars)
                    {
                        // The vehicle selection is read only here, when leaving the vehicles page
                        // forward; CheckData then rejects an empty list.
                        mCars = MOTree.GetCheckedObjectsIDs().ToList();
                    }
               
                    if (e.NewPage == WizPageReport)
                    {
                        e.NewPage.NextButtonEnabled = eWizardButtonState.True;
                        e.NewPage.FinishButtonEnabled = eWizardButtonState.Auto;
                        // Shows how many vehicles will be planned, taken from the list just read.
                        LabelCarsCount.Text = string.Format("Wybranych pojazdów: {0}", mCars.Count);
                    }
                    break;
            }
        }

        /// <summary>
        /// Asks for confirmation first. CancelAsync only sets a flag that the worker checks between
        /// vehicles, so the vehicle being planned still completes.
        /// </summary>
        private void WizardAutoPlan_CancelButtonClick(object sender, CancelEventArgs e)
        {
            DialogResult dr = TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"],
                LC.Localizer["CardFiles.msgTitleCancelWizard"],
                MessageBoxButtons.YesNo);
            if (dr == DialogResult.Yes)
            {
                BGWorker1.CancelAsync();
                Close();
            }
        }

        /// <summary>
        /// Acts as a three-state switch on mBgwState. Pressing Finish during a run only requests
        /// cancellation; the switch to Finito happens in RunWorkerCompleted, after the worker has
        /// stopped.
        /// </summary>
        private void WizardAutoPlan_FinishButtonClick(object sender, CancelEventArgs e)
        {
            switch (mBgwState)
            {
                case BkgState.Begining:
                    // Planning starts only from the report page and only with a non-empty
                    // selection.
                    if (ActivPage == WizPageReport && CheckData())
                    {
                        mBgwState = BkgState.InProgress;
                        WizardAutoPlan.FinishButtonText = "Przerwij";
                        ActivPage.NextButtonEnabled = eWizardButtonState.True;
                        ActivPage.BackButtonEnabled = eWizardButtonState.True;
                        // The state is set to InProgress before the worker starts, so a second
                        // click cancels instead of starting again.
                        BGWorker1.RunWorkerAsync(mPlanData);
                    }
                    break;

                case BkgState.InProgress:
                    BGWorker1.CancelAsync();
                    break;

                case BkgState.Finito:
                    DialogResult = DialogResult.OK;
                    Close();
                    break;

            }
        }

        private void WizardAutoPlan_HelpButtonClick(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Every close, including after Cancel, requests cancellation of a run that is still going.
        /// </summary>
        private void FWizAutoPlan_FormClosing(object sender, FormClosingEventArgs e)
        {
            BGWorker1.CancelAsync();
        }


        /// <summary>
        /// Runs on the worker thread and plans the vehicles one after another. Each vehicle gets an
        /// equal share of the progress bar; for example, with 4 vehicles iRowing is 25 and the bar
        /// reaches 25, 50, 75 and 100. The starting value 0.001 casts to 0.
        /// </summary>
        private void BGWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker == null)
                return;

            PlanData data = e.Argument as PlanData;
            // The selection count is never zero here, because CheckData refuses an empty list
            // before the worker starts.
            double iRowing = 100d / data.CarsLst.Count; //ilosc możliwych do przetworzenia rekordów  
            double progressCounter = 0.001;            //przykładowa wartosc do postepu
            int counter = 0;
            int success = 0;
            string txt = "";

            txt = string.Format("Rozpoczęto planowanie tras dla {0} pojazdów.\r\n", data.CarsLst.Count);
            worker.ReportProgress((int)progressCounter, txt);
            System.Threading.Thread.Sleep(10);
            DateTime dt1 = DateTime.Now; /* dla informacji - czas z jakim została wykonana operacja optymalizacji */
            
            /* Cała operacja tworzenia tras dla pojazdów */
            foreach (int i in data.CarsLst)
            {
                // Cancellation is only seen at the start of a vehicle. Breaking out still reaches
                // the summary below.
                if (worker.CancellationPending)
                {
                    worker.ReportProgress((int)progressCounter, "Przerwano proces. ");
                    e.Cancel = true;
                    break;
                }

                /* Odświeżanie cache tylko za pierwszym razem - spora oszczędność czasu */
                if (counter == 0)
                {
                    AGS.CacheMgr.RefreshCache(CardFiles.MeasureObjects);
                }
                counter++;
                try
                {
                    // OneCarPlan receives the current progress as its base and iRowing as its
                    // share, so it can report steps inside that share.
                    if (OneCarPlan(worker, i, data, progressCounter, iRowing))
                        success++;
                }
                catch (Exception ex)
                {
                    // Any exception from one vehicle logs, reports 100% and ends the whole run,
                    // skipping the remaining vehicles and the summary.
                    Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                    txt = string.Format("\r\nWystąpił nieoczekiwany wyjątek: {0}", ex.Message);
                    worker.ReportProgress(100, txt);
                    return;
                }

                System.Threading.Thread.Sleep(10);
                progressCounter += iRowing;
                // The format string is empty, so the text is empty and ProgressChanged only moves
                // the bar.
                txt = string.Format("", counter, progressCounter);
                worker.ReportProgress((int) progressCounter, txt);
                System.Threading.Thread.Sleep(10);
            }

            /* Podsumowanie */
            TimeSpan planningTime = (DateTime.Now - dt1);
            // TimeSpan text such as 00:01:23.4567890 is cut to its first 8 characters, giving
            // 00:01:23.
            string s = planningTime.ToString();
            if (s.Length > 7)
                s = s.Substring(0, 8);
            txt = string.Format("\r\nPlanowanie zakończone. Zaplanowanych tras: {0} wszystkich: {1}.  Czas planowania: {2}.\r\n", success, data.CarsLst.Count, s);
            worker.ReportProgress((int)progressCounter, txt);
        }

        /// <summary>
        /// Runs on the UI thread. Every report moves the bar, and only non-empty text is appended,
        /// after which the caret is moved to the end so the newest line scrolls into view.
        /// </summary>
        private void BGWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string txt = (string)e.UserState;
            int progress = e.ProgressPercentage;
            progressBarX1.Value = progress;
            progressBarX1.Text = string.Format("{0} %", progress);
            if (!String.IsNullOrEmpty(txt))
            {
                RichTextBox1.AppendText(txt);
                RichTextBox1.SelectionStart = RichTextBox1.Text.Length;
                RichTextBox1.ScrollToCaret();
            }
    
        }
 
        /// <summary>
        /// Runs after a normal finish, a cancellation or an early return from DoWork. From then on
        /// Finish closes the form with DialogResult.OK.
        /// </summary>
        private void BGWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            mBgwState = BkgState.Finito;
            WizardAutoPlan.FinishButtonText = "Zakończ";
            ActivPage.NextButtonEnabled = eWizardButtonState.True;
            ActivPage.BackButtonEnabled = eWizardButtonState.True;
        }

        /// <summary>
        /// Plans a single vehicle as a chain of checks. Each failed check returns false, either
        /// with a report line or silently when a cache or item is missing. Parameter p is the bar
        /// value at the start of this vehicle and pc is its share of the bar.
        /// </summary>
        private bool OneCarPlan(BackgroundWorker bkg, int id, PlanData data, double p, double pc)
        {
            MeasureObjectsCache moc = null;
            OrgUnitCache orgCache = null;
            WorkersCache workers = null;

            moc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.Never) as MeasureObjectsCache;
            orgCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits, CacheRefreshType.Never) as OrgUnitCache;
            workers = AGS.CacheMgr.GetCache(CardFiles.Workers, CacheRefreshType.Never) as WorkersCache;
            /* Obszar pracownika */
            int workerArea = -1;

            if (moc == null)
                return false;
            MeasureObjectObj mo = moc.GetItem(id);
            if (mo == null)
                return false;

            string txt = "";
            txt = string.Format("----------------------------------------------------------------------------------------------------------------------------------\r\nRozpoczęte planowanie dla: {0}. . . .\r\n", mo.Name);
            bkg.ReportProgress((int)p, txt);
            // Rejects names whose last 7 characters are not two 3-character parts joined by a
            // dash. The team key built further down depends on this shape.
            if (!CarZoneCheck(mo.Name))
            {
                txt = string.Format("{0} nie ma zdefiniowanej strefy-zespołu \r\n", mo.Name);
                bkg.ReportProgress((int)p, txt);
                return false;
            }

            if (orgCache == null)
                return false;
            OrgUnitObj orgGrp = orgCache.GetItem(mo.IdOwner);
            // The owning org unit's area becomes the start base point in AddBasePoints, so it must
            // exist.
            if (orgGrp.IdArea == null)
            {
                txt = string.Format("{0} - {1} nie ma zdefiniowanego obszaru\r\n", orgGrp.NameL1, mo.Name);
                bkg.ReportProgress((int)p, txt);
                return false;
            }
            if (mo.IdCarer <= 0)
            {
                txt = string.Format("{0} - Pojazd nie ma przypisanego opiekuna\r\n", mo.Name);
                bkg.ReportProgress((int)p, txt);
                return false;
            }

            if (workers == null)
                return false;
            WorkerCacheObj worker = workers.TryGetItem(mo.IdCarer);
            if (worker == null)
                return false;

            // The worker's area is taken from the acronym after its first underscore. For example,
            // ABCD_124 gives workerArea 124, while A_B_7 fails the parse because the part after
            // the first underscore is B.
            if (worker.Acronym.IndexOf("_") < 0)
            {
                txt = string.Format("{0} - Pracownik nie ma przypisanego obszaru (pole akronim np: ABCD_124\r\n", worker.Name);
                bkg.ReportProgress((int)p, txt);
                return false;
            }

            if(!int.TryParse(worker.Acronym.Split('_')[1], out workerArea))
            {
                txt = string.Format("{0} - Pracownik ma nieprawidłowo przypisany obszar. Sprawdź pole akronim np: ABCD_124\r\n", worker.Name);
                bkg.ReportProgress((int)p, txt);
                return false;
            }

            /* Sprawdzenie czy plan isntieje */
            if (PlanAlredyExists(data.PlanDateTime, id))
            {
                txt = string.Format("{0} ma już zaplanowaną trasę na dzień {1}\r\n", mo.Name, data.PlanDateTime.Date.ToShortDateString());
                bkg.ReportProgress((int)p, txt);
                return false;
            }

            string day = FLorranexRoutePlanning.GetDaySymbol(data.PlanDateTime);
            //Zespół jest odczytywany z nazwy pojazdu
            string s = string.Format("{0}-{1}", mo.Name.Substring(mo.Name.Length - 7, 7).ToUpper(), day);

            //Baza danych punktów/executors
            List<LorranexContractor> contractors = null;
            contractors = LorranexContractor.LoadList(s);

            if (contractors.Count == 0)
            {
                txt = string.Format("{0} - Brak punktów/klientów na dany dzień\r\n", mo.Name);
                bkg.ReportProgress((int)p, txt);
                return false;
            }

            //Sprawdzenie obszarów
            int area_errInacurency = CorrectAreas(contractors);
            if (area_errInacurency > 0)
            {
                txt = string.Format("{0} - Błędy dokładności lokalizacji obszarów. Obszary do korekty: {1}\r\n", mo.Name, area_errInacurency);
                bkg.ReportProgress((int)p, txt);
                return false;
            }


            /* Utwórz trasę i zapisz ja do bazy */
            BasePlanRoute routePlan =  CreateNewRouteAndSave(id, data);
            /* Plan trasy for  - In memory */
            if (routePlan != null)
            {
                // Builds one point per contractor area, which AddBasePoints then wraps with the
                // start and end points.
                List<BaseRoutePlanPoint> points = GetRoutePlanPoints(contractors, routePlan.IdRoutePlanner.Value);
                /* Dodanie punktu kontraktora i firmy */
                /* Kazda trasa w oddziale (regionie) ma takie same punkty poczatek/ koniec */
                //idArea = Obszar pierwszego punktu - to start
                // workerArea = obszar opiekuna pojazdu
                AddBasePoints(points, orgGrp.IdArea.Value, workerArea, routePlan.IdRoutePlanner.Value);
                routePlan.Points.AddRange(points);

                //Optymalizacja - żeby nie fliepał
                double optimPChanged = pc / 3;                           
                bkg.ReportProgress((int)(p + optimPChanged), "OK - testy poprawności danych\r\n");
                
                List<PositionPoint> positionPoints;
                // Optimisation reorders routePlan.Points and returns positions in that new order,
                // which TraceRoute needs.
                if (!OptimizeRoute(routePlan, out positionPoints))
                {
                    txt = string.Format("{0}. Mapa - błąd optymalizacji.\r\n", mo.Name);
                    bkg.ReportProgress((int)p, txt);
                    return false;
                }
                bkg.ReportProgress((int)(p + optimPChanged + optimPChanged), "OK - optymalizacja trasy.\r\n");

                // Tracing fills segment lengths, segment times and running times on the reordered
                // points before they are saved.
                if (!TraceRoute(routePlan, positionPoints))
                {
                    txt = string.Format("{0}. Mapa - błąd trasowania.\r\n", mo.Name);
                    bkg.ReportProgress((int)p, txt);
                    return false;
                }
                else
                {
                    /* Zapis planu do bazy danych */
                    if(SavePoints(routePlan))
                    {
                        txt = string.Format("OK - Zapis trasy do bazy\r\n");
                        bkg.ReportProgress((int)p, txt);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Ilość obszarow bez współrzędnych lokalizacji
        /// </summary>
        /// <param name="lst"></param>
        /// <returns></returns>
        private int CorrectAreas(List<LorranexContractor> lst)
        {
            int id = 0;
            foreach (LorranexContractor c in lst)
            {
                if (c.AreasLst == null)
                {
                    id++;
                    continue;
                }
                if (c.AreasLst.Count == 0)
                {
                    id++;
                    continue;
                }
                if (!c.AreasLst[0].AreaColor.IsNull && c.AreasLst[0].AreaColor.Value == AGS.Const.ErrAreaColor)
                {
                    id++;
                    continue;
                }
            }
            return id;
        }

        /// <summary>
        /// Accepts a name only when its last 7 characters, in upper case, split on '-' into exactly
        /// two 3-character parts. For example, Van KRA-001 passes, while a 6-character name or
        /// K-RA-01 fails. The characters themselves are not checked.
        /// </summary>
        private bool CarZoneCheck (string name)
        {
            string carName = name;
            int nameLength = carName.Length;
            if (carName.Length > 6)
            {
                carName = carName.Substring(nameLength - 7, 7).ToUpper();
                string[] parts = carName.Split('-');
                if (parts.Length == 2 && parts[0].Length == 3 && parts[1].Length == 3)
                    return true;
            }
            return false;
        }

       
        /// <summary>
        /// Sprawdzenie czy istnieje już plan dla pojazdu
        /// </summary>
        /// <param name="date">Data planu (tylko dzień bez czasu)</param>
        /// <param name="id">Id pojazdu</param>
        /// <returns></returns>
        private bool PlanAlredyExists (DateTime date, int id)
        {
            DateTime start = date.Date.ToUniversalTime();
            DateTime end = start.AddDays(1);

            SqlStmt stmt = null;
            int value = 0;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append(" SELECT COUNT(*) FROM RoutePlanners rp, RoutePlannersSchedule rel  ");
                stmt.Append(" where rp.idRoutePlanner = rel.idRoutePlanner  ");
                stmt.Append(" AND rel.idMO = @idMO  ");
                stmt.Append(" AND rel.startTime >= @start  ");
                stmt.Append(" AND rel.startTime < @stop  ");
                stmt.AddParameter("@start", SqlDbType.DateTime, start);
                stmt.AddParameter("@stop", SqlDbType.DateTime, end);
                stmt.AddParameter("@idMO", SqlDbType.Int, id);

                stmt.PrepareQueryAndBeginTransaction();
                stmt.Execute();
                if (stmt.Read())
                {
                    // A NULL count leaves value at 0, which also means no existing plan.
                    if (!stmt.IsNull(0))
                        value = stmt.GetInt32(0);
                }
                stmt.Close();
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                if (stmt != null)
                    stmt.Close();
                return false;
            }

            return value > 0;
        }

        /// <summary>
        /// Tworzeni i zapisanie do bazy nowej trasy
        /// </summary>
        /// <param name="idMO">Id pojazdu</param>
        /// <param name="data">Parametry</param>
        /// <returns></returns>
        private BasePlanRoute CreateNewRouteAndSave(int idMO, PlanData data)
        {
            DateTime dt = data.PlanDateTime;
            if (dt > DateTime.Now)
                dt = dt.ToUniversalTime();
            else
                return null;
            XMLDocSupport conf = AGS.Config;
            int routeTime = conf.GetValue<int>("/Main/RoutePlan/RouteTime", 15);
            DateTime endDate = dt.AddHours(routeTime);
            
            BasePlanRoute bpr = new BasePlanRoute();
            bpr.IdMO = new SqlInt32(idMO);
            bpr.Name = string.Format("Plan TR-{0}", dt.ToString("ddMMyyyy"));
            bpr.StartTime = new SqlDateTime(dt);
            bpr.StopTime = new SqlDateTime(endDate);
            bpr.OrderPoints = conf.GetValue<bool>("/Main/RoutePlan/CheckOrder", false);
            // The wizard takes minutes and the route stores seconds, so 15 becomes 900. TraceRoute
            // uses this value as the fallback stop at each point.
            bpr.DefaultBreakTime = new SqlInt32(data.BreakTime * 60);

            if (SaveRoute(bpr).IsNull)
                return null;
            return bpr;
        }

        /// <summary>
        /// Inserts the route header through a stored procedure and copies the output ID into
        /// bpr.IdRoutePlanner. A SqlException is logged and returns SqlInt32.Null, which
        /// CreateNewRouteAndSave turns into null.
        /// </summary>
        public SqlInt32 SaveRoute(BasePlanRoute bpr)
        {
            SqlStmt sqlStmt = null;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.Query = "EXEC addRoutePlannersSchedule @archive, @name, @idMO, @startTime, @stopTime, @orderPoints, @defaultBreakTime, @idRoutePlanner OUTPUT";
                sqlStmt.AddParameter("@archive", SqlDbType.Bit, bpr.Archive);
                sqlStmt.AddParameter("@name", SqlDbType.NChar, SqlStmt.LongNameLen, bpr.Name);
                sqlStmt.AddParameter("@idMO", SqlDbType.Int, bpr.IdMO);
                sqlStmt.AddParameter("@startTime", SqlDbType.DateTime, bpr.StartTime);
                sqlStmt.AddParameter("@stopTime", SqlDbType.DateTime, bpr.StopTime);
                sqlStmt.AddParameter("@orderPoints", SqlDbType.Bit, bpr.OrderPoints);
                sqlStmt.AddParameter("@defaultBreakTime", SqlDbType.Int, bpr.DefaultBreakTime);
                sqlStmt.AddParameter("@idRoutePlanner", SqlDbType.Int, ParameterDirection.Output);

                sqlStmt.PrepareQuery();
                sqlStmt.ExecuteNonQuery();
                bpr.IdRoutePlanner = (int)sqlStmt.GetValue("@idRoutePlanner");
                sqlStmt.Close();
            }
            catch (SqlException e)
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                return SqlInt32.Null;
            }
            return bpr.IdRoutePlanner;
        }

        /// <summary>
        /// Zapis do bazy danych - procedura addRoutePlannerPointEx
        /// </summary>
        /// <returns></returns>
        public bool SavePoints(BasePlanRoute pr)
        {
            SqlStmt sqlStmt = null;
            
            // The points are saved in list order, which after OptimizeRoute is the optimised
            // order.
            List<BaseRoutePlanPoint> points = pr.Points;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.BeginTransaction();

                sqlStmt.CommandType = System.Data.CommandType.StoredProcedure;
                sqlStmt.Query = "clearDocuments";
                sqlStmt.AddParameter("@idRoutePlanner", System.Data.SqlDbType.Int, pr.IdRoutePlanner);

                sqlStmt.PrepareQuery();
                sqlStmt.ExecuteNonQuery();
                sqlStmt.Reset();

                /*-----DELETE FROM RoutePlannersPoints WHERE idRoutePlanner = @idRoutePlanner */
                sqlStmt.Query = "EXEC delRoutePlannerPoints  @idRoutePlanner ";
                sqlStmt.AddParameter("@idRoutePlanner", System.Data.SqlDbType.Int, pr.IdRoutePlanner);
                sqlStmt.PrepareQuery();
                sqlStmt.ExecuteNonQuery();
                sqlStmt.Reset();

                sqlStmt.CommandType = System.Data.CommandType.StoredProcedure;
                sqlStmt.Query = "addRoutePlannerPointEx";
                // The insert parameters are declared once, and only their values change per point
                // below.
                sqlStmt.AddParameter("@idRoutePlannerPoint", System.Data.SqlDbType.Int, ParameterDirection.ReturnValue);
                sqlStmt.AddParameter("@idRoutePlanner", System.Data.SqlDbType.Int, pr.IdRoutePlanner);
                sqlStmt.AddParameter("@pointOrder", System.Data.SqlDbType.Int);
                sqlStmt.AddParameter("@idArea", System.Data.SqlDbType.Int);
                sqlStmt.AddParameter("@startTime", System.Data.SqlDbType.Int);
                sqlStmt.AddParameter("@stopTime", System.Data.SqlDbType.Int);
                sqlStmt.AddParameter("@breakTime", System.Data.SqlDbType.Int);
                sqlStmt.AddParameter("@idVisitCondition", System.Data.SqlDbType.Int);
                sqlStmt.AddParameter("@segmentLen", System.Data.SqlDbType.Real);
                sqlStmt.AddParameter("@segmentTime", System.Data.SqlDbType.Int);
                sqlStmt.AddParameter("@info", System.Data.SqlDbType.Xml); //Nullable - dotąd

                /*------ W val portion only --------*/
                foreach (BaseRoutePlanPoint rp in points)
                {
                    sqlStmt.SetValue("@idRoutePlanner", pr.IdRoutePlanner);
                    sqlStmt.SetValue("@pointOrder", rp.PointOrder);
                    sqlStmt.SetValue("@idArea", rp.Area.IdArea);
                    sqlStmt.SetValue("@startTime", rp.StartTime);
                    sqlStmt.SetValue("@stopTime", rp.StopTime);
                    sqlStmt.SetValue("@breakTime", rp.BreakTime);
                    sqlStmt.SetValue("@idVisitCondition", rp.IdVisitCondition);
                    sqlStmt.SetValue("@segmentLen", rp.SegmentLen);
                    sqlStmt.SetValue("@segmentTime", rp.SegmentTime);
                    sqlStmt.SetValue("@info", SqlXml.Null);
                    
                    sqlStmt.PrepareQuery();
                    sqlStmt.ExecuteNonQuery();

                    // The new point ID is kept on the point, because the document step below needs
                    // it for each point.
                    rp.IdRoutePlannerPoint = new SqlInt32((int)sqlStmt.GetValue("@idRoutePlannerPoint"));
                }
                sqlStmt.Reset();

                /*--------KOCIOŁ-ACCEPT_DELIVERY----------*/
                sqlStmt.CommandType = System.Data.CommandType.StoredProcedure;
                sqlStmt.Query = "sendDocument";
                sqlStmt.AddParameter("@idRoutePlannerPoint", System.Data.SqlDbType.Int);
                sqlStmt.AddParameter("@idDeliveryDocument", System.Data.SqlDbType.Int);
                // Every document is sent with the route's start time as its send date.
                sqlStmt.AddParameter("@sendDate", System.Data.SqlDbType.DateTime, pr.StartTime);

                // This must run after all inserts, since it uses the IDs assigned above.
                foreach (BaseRoutePlanPoint brp in points)
                {
                    sqlStmt.SetValue("@idRoutePlannerPoint", brp.IdRoutePlannerPoint);
                    foreach (BaseDelivDoc bdd in brp.DocsList)
                    {
                        sqlStmt.SetValue("@idDeliveryDocument", bdd.IdDeliveryDocument);
                        sqlStmt.PrepareQuery();
                        sqlStmt.ExecuteNonQuery();
                    }
                }
                sqlStmt.Close();
                sqlStmt.Commit();
                // Nulling the statement after commit stops the finally block from closing it a
                // second time.
                sqlStmt = null;
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                try
                {
                    if (sqlStmt != null)
                        sqlStmt.Rollback();
                }
                catch (Exception e2)
                {
                    Logs.Log(Logs.LogLevel.Error, e2);
                }
                return false;
            }
            finally
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
            }
            return true;
        }

        /// <summary>
        /// Tworzy na podstawie informacji o kociołkach listę klas kociołków tworząc iloczyn z możlwymi typami wizyt
        /// </summary>
        /// <param name="contractors">Lista aktywnych kontraktorów-punktów</param>
        /// <param name="idRoutePlanner"></param>
        /// <returns></returns>
        private List<BaseRoutePlanPoint> GetRoutePlanPoints(List<LorranexContractor> contractors, int idRoutePlanner)
        {
            List<BaseRoutePlanPoint> points = new List<BaseRoutePlanPoint>();
            int i = 0;
            foreach (LorranexContractor co in contractors)
            {
                int areaId = co.AreasLst[0].IdArea.Value;
                if (areaId == 0)
                    continue;
                BaseRoutePlanPoint rp = new BaseRoutePlanPoint();
                rp.Area.IdArea = new SqlInt32(areaId);
                rp.Anchor = false;
                rp.Contractor = co;

                /* Zakładamy auto rozwijanie */
                rp.Expanded = true;
                rp.PointOrder = new SqlInt32(i++);
                rp.IdRoutePlanner = new SqlInt32(idRoutePlanner);

                points.Add(rp);
            }
            return points;
        }

        /// <summary>
        /// Dodaje na początek oraz na koniec listy punkty typów firmy i pracownika
        /// </summary>
        /// <param name="points">Lista aktywnych kontraktorów-punktów</param>
        /// <param name="idArea">Id obszaru siedziby firmy</param>
        /// <param name="idWorkerArea">Id obszaru dla pracownika</param>
        /// <param name="idRoutePlanner"></param>
        private void AddBasePoints(List<BaseRoutePlanPoint> points, int idArea, int idWorkerArea, int idRoutePlanner)
        {
            BaseRoutePlanPoint firmPoint = new BaseRoutePlanPoint();
            firmPoint.Area.IdArea = new SqlInt32(idArea);
            firmPoint.Anchor = false;
            firmPoint.Expanded = true;
            firmPoint.IdRoutePlanner = new SqlInt32(idRoutePlanner);
            firmPoint.PointOrder = new SqlInt32(0);

            /* Na wszelki wypadek */
            if (!(points[0].Area.IdArea == idArea))
            {
                points.Insert(0, firmPoint);
            }

            BaseRoutePlanPoint workerPoint = new BaseRoutePlanPoint();
            workerPoint.Area.IdArea = new SqlInt32(idWorkerArea);
            workerPoint.Anchor = false;
            workerPoint.Expanded = true;
            workerPoint.IdRoutePlanner = new SqlInt32(idRoutePlanner);
            if (!(points[points.Count - 1].Area.IdArea == idWorkerArea))
            {
                points.Add(workerPoint);
            }

            // Renumbering here also gives the appended worker point its order, since none was set
            // when it was created.
            int i = 0;
            foreach (BaseRoutePlanPoint brp in points)
                brp.PointOrder = new SqlInt32(i++);
        }

        /// <summary>
        /// Optymalizowanie trasy na mapie
        /// </summary>
        /// <param name="pr">Trasa z punktami</param>
        /// <param name="posPoints">Położenia punktów trasy</param>
        /// <returns></returns>
        private bool OptimizeRoute(BasePlanRoute pr, out List<PositionPoint> posPoints)
        {
            posPoints = new List<PositionPoint>();
            List<BaseRoutePlanPoint> points = pr.Points;
            if (points == null)
                return false;

            foreach (BaseRoutePlanPoint bp in points)
            {
                MapObject mapObj = bp.Area.GetMapObject(CacheRefreshType.Never);

                if (mapObj == null)
                    throw new Exception("Nie pobrano obszaru z cache");

                posPoints.Add(mapObj.GetCenterObject());
            }

            RouteOptimized routeOpt = mMapSource.OptimizeSegment(posPoints);
            if (routeOpt == null || routeOpt.Result != OptimizeResult.OptimizeOk)
            {
                Logs.Log(Logs.LogLevel.Error, "Bład optymalizacji - mapa.");
                return false;
            }

            // Rebuilds the list in optimised order and renumbers PointOrder to match the new
            // positions. The positions follow the points, so tracing runs in the same order.
            List<BaseRoutePlanPoint> routePointsStack = new List<BaseRoutePlanPoint>();
            for (int i = 0; i < points.Count; i++)
            {
                routePointsStack.Add(GetPointOnPosition(i, routeOpt.OptimiezedPoints, points));
                routePointsStack[i].PointOrder = i;
            }
            List<PositionPoint> srcPos = posPoints;
            // IndexOf finds each point's original slot by reference. For example, the new order
            // p0, p2, p1 yields the positions c0, c2, c1.
            posPoints = routePointsStack.ConvertAll(bp => srcPos[points.IndexOf(bp)]);
            pr.Points = routePointsStack;

            return true;
        }

        /// <summary>
        /// Returns the source point placed at destination slot i, or the point already at i when no
        /// entry maps there. For example, the entries 0→0, 2→1 and 1→2 give p0, p2, p1.
        /// </summary>
        private BaseRoutePlanPoint GetPointOnPosition(int i, List<OptimizedPoint> opt, List<BaseRoutePlanPoint> points)
        {
            foreach (OptimizedPoint op in opt)
            {
                if (op.DestinationEntryIndex == i)
                    return points[op.SourceEntryIndex];
            }
            /* Jeżeli pozycja nie zostanie odnaleziona bierzemy domyślnie */
            return points[i];
        }

        /// <summary>
        /// Wyznaczanie trasy na mapie
        /// </summary>
        /// <param name="pr">Trasa z punktami</param>
        /// <param name="posPoints">Położenia punktów trasy</param>
        /// <returns></returns>
        private bool TraceRoute(BasePlanRoute pr, List<PositionPoint> posPoints)
        {
            List<BaseRoutePlanPoint> points = pr.Points;

            if (posPoints.Count <= 1)
                return false;

            RouteInformation routeInfo = mMapSource.CalculateRoute(posPoints);
            if (routeInfo == null || routeInfo.Result != CalculateRoadResult.CalculateOk)
            {
                Logs.Log(Logs.LogLevel.Error, "Bład trasowania - mapa.");
                return false;
            }

            DateTime dt = pr.StartTime.Value;
            int defaultPointBreak = pr.DefaultBreakTime.IsNull ? 0 : pr.DefaultBreakTime.Value;
            int idx = 0, itineraryTime = 0, previousItineraryTime = 0;

            List<RouteItinerary> itinerary = routeInfo.Itinerary;
            for (int i = 0; i < itinerary.Count; i++)
            {
                RouteItinerary ri = itinerary[i];
                if (i == 0 && ri.Type == ItineraryType.DepartWaypoint)
                {
                    // Example with a 06:00 start, a 0 s first segment and a 900 s default stop:
                    // the first point arrives at 06:00 and leaves at 06:15.
                    itineraryTime = (int)(ri.EntryTime * 24 * 60 * 60);
                    BaseRoutePlanPoint rp = points[idx];
                    rp.SegmentLen = new SqlSingle(ri.EntryDistance);
                    rp.SegmentTime = itineraryTime - previousItineraryTime;
                    rp.SumaryTime = dt.AddSeconds(rp.SegmentTime.Value);
                    dt = rp.SumaryTime.Value;

                    if (!rp.BreakTime.IsNull)
                        dt = dt.AddSeconds(rp.BreakTime.Value);
                    else
                        dt = dt.AddSeconds(defaultPointBreak);
                    
                    previousItineraryTime = itineraryTime;
                    idx++;
                }
                else if (ri.Type == ItineraryType.ArriveWaypoint)
                {
                    // Continuing that example, an EntryTime of 0.0125 days is 1080 s cumulative,
                    // so the segment is 1080 s and the point arrives at 06:33 and leaves at 06:48.
                    itineraryTime = (int)(ri.EntryTime * 24 * 60 * 60);
                    BaseRoutePlanPoint rp = points[idx];
                    rp.SegmentLen = new SqlSingle(ri.EntryDistance);
                    rp.SegmentTime = itineraryTime - previousItineraryTime;
                    rp.SumaryTime = dt.AddSeconds(rp.SegmentTime.Value);
                    dt = rp.SumaryTime.Value;

                    if (!rp.BreakTime.IsNull)
                        dt = dt.AddSeconds(rp.BreakTime.Value);
                    else
                        dt = dt.AddSeconds(defaultPointBreak);

                    previousItineraryTime = itineraryTime;
                    idx++;
                }
            }

            return true;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Wizard WizardAutoPlan;
        private DevComponents.DotNetBar.WizardPage WizPageWelcome;
        private System.Windows.Forms.Label LabelWelcome;
        private DevComponents.DotNetBar.WizardPage WizPageCars;
        private DevComponents.DotNetBar.WizardPage WizPageReport;
        /// <summary>
        /// The start time chosen on the welcome page. DefaultFields replaces its designer value,
        /// and CheckData copies it into PlanDateTime.
        /// </summary>
        private DevComponents.Editors.DateTimeAdv.DateTimeInput StartInput;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Default stop length in minutes, limited by the designer to 0–600.
        /// </summary>
        private DevComponents.Editors.IntegerInput BreakTimeInput;
        private System.Windows.Forms.Label LabelBreakTime;
        /// <summary>
        /// Vehicle tree whose checked IDs become mCars when the user leaves its page.
        /// </summary>
        private Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView MOTree;
        /// <summary>
        /// Report log, appended to by ProgressChanged.
        /// </summary>
        private System.Windows.Forms.RichTextBox RichTextBox1;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
        private System.Windows.Forms.Label LabelCarsCount;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Configured to report progress and accept cancellation; without those settings the
        /// ReportProgress and CancelAsync calls in this form would throw.
        /// </summary>
        private System.ComponentModel.BackgroundWorker BGWorker1;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// Disposes the designer's component container along with the form.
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
        /// Designer-built layout. It places the welcome, vehicles and report pages in that order
        /// and wires the wizard's Finish, Cancel, Help and page-change events, the worker's three
        /// events, and the form's Load and FormClosing handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.WizardAutoPlan = new DevComponents.DotNetBar.Wizard();
            this.WizPageWelcome = new DevComponents.DotNetBar.WizardPage();
            this.BreakTimeInput = new DevComponents.Editors.IntegerInput();
            this.label4 = new System.Windows.Forms.Label();
            this.LabelBreakTime = new System.Windows.Forms.Label();
            this.StartInput = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.LabelWelcome = new System.Windows.Forms.Label();
            this.WizPageCars = new DevComponents.DotNetBar.WizardPage();
            this.MOTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
            this.WizPageReport = new DevComponents.DotNetBar.WizardPage();
            this.label3 = new System.Windows.Forms.Label();
            this.LabelCarsCount = new System.Windows.Forms.Label();
            this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
            this.BGWorker1 = new System.ComponentModel.BackgroundWorker();
            this.WizardAutoPlan.SuspendLayout();
            this.WizPageWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BreakTimeInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartInput)).BeginInit();
            this.WizPageCars.SuspendLayout();
            this.MOTree.SuspendLayout();
            this.WizPageReport.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardAutoPlan
            // 
            this.WizardAutoPlan.Cursor = System.Windows.Forms.Cursors.Default;
            this.WizardAutoPlan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardAutoPlan.FinishButtonAlwaysVisible = true;
            this.WizardAutoPlan.FinishButtonTabIndex = 3;
            this.WizardAutoPlan.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.WizardAutoPlan.FooterStyle.BackColorGradientAngle = 90;
            this.WizardAutoPlan.FooterStyle.BorderBottomWidth = 1;
            this.WizardAutoPlan.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardAutoPlan.FooterStyle.BorderLeftWidth = 1;
            this.WizardAutoPlan.FooterStyle.BorderRightWidth = 1;
            this.WizardAutoPlan.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WizardAutoPlan.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.WizardAutoPlan.FooterStyle.BorderTopWidth = 1;
            this.WizardAutoPlan.FooterStyle.Class = "";
            this.WizardAutoPlan.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardAutoPlan.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardAutoPlan.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.WizardAutoPlan.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.Cancel;
            this.WizardAutoPlan.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WizardAutoPlan.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.WizardAutoPlan.HeaderStyle.BackColorGradientAngle = 90;
            this.WizardAutoPlan.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WizardAutoPlan.HeaderStyle.BorderBottomWidth = 1;
            this.WizardAutoPlan.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardAutoPlan.HeaderStyle.BorderLeftWidth = 1;
            this.WizardAutoPlan.HeaderStyle.BorderRightWidth = 1;
            this.WizardAutoPlan.HeaderStyle.BorderTopWidth = 1;
            this.WizardAutoPlan.HeaderStyle.Class = "";
            this.WizardAutoPlan.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardAutoPlan.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardAutoPlan.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.WizardAutoPlan.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.WizardAutoPlan.Location = new System.Drawing.Point(0, 0);
            this.WizardAutoPlan.Name = "WizardAutoPlan";
            this.WizardAutoPlan.Size = new System.Drawing.Size(627, 425);
            this.WizardAutoPlan.TabIndex = 0;
            this.WizardAutoPlan.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizPageWelcome,
            this.WizPageCars,
            this.WizPageReport});
            this.WizardAutoPlan.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardAutoPlan_FinishButtonClick);
            this.WizardAutoPlan.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardAutoPlan_CancelButtonClick);
            this.WizardAutoPlan.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardAutoPlan_HelpButtonClick);
            this.WizardAutoPlan.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.WizardAutoPlan_WizardPageChanging);
            // 
            // WizPageWelcome
            // 
            this.WizPageWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageWelcome.BackColor = System.Drawing.Color.White;
            this.WizPageWelcome.Controls.Add(this.BreakTimeInput);
            this.WizPageWelcome.Controls.Add(this.label4);
            this.WizPageWelcome.Controls.Add(this.LabelBreakTime);
            this.WizPageWelcome.Controls.Add(this.StartInput);
            this.WizPageWelcome.Controls.Add(this.label2);
            this.WizPageWelcome.Controls.Add(this.label1);
            this.WizPageWelcome.Controls.Add(this.LabelWelcome);
            this.WizPageWelcome.InteriorPage = false;
            this.WizPageWelcome.Location = new System.Drawing.Point(0, 0);
            this.WizPageWelcome.Name = "WizPageWelcome";
            this.WizPageWelcome.Size = new System.Drawing.Size(627, 379);
            this.WizPageWelcome.Style.BackColor = System.Drawing.Color.White;
            this.WizPageWelcome.Style.BackgroundImage = global::Torlafen.RoutePlanning.Properties.Resources.WizPageWelcomePlanRoute;
            this.WizPageWelcome.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
            this.WizPageWelcome.Style.Class = "";
            this.WizPageWelcome.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageWelcome.StyleMouseDown.Class = "";
            this.WizPageWelcome.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageWelcome.StyleMouseOver.Class = "";
            this.WizPageWelcome.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageWelcome.TabIndex = 7;
            // 
            // BreakTimeInput
            // 
            this.BreakTimeInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.BreakTimeInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.BreakTimeInput.FocusHighlightEnabled = true;
            this.BreakTimeInput.Location = new System.Drawing.Point(224, 196);
            this.BreakTimeInput.MaxValue = 600;
            this.BreakTimeInput.MinValue = 0;
            this.BreakTimeInput.Name = "BreakTimeInput";
            this.BreakTimeInput.ShowUpDown = true;
            this.BreakTimeInput.Size = new System.Drawing.Size(74, 20);
            this.BreakTimeInput.TabIndex = 12;
            this.BreakTimeInput.Value = 15;
            this.BreakTimeInput.WatermarkText = "min: 0   max: 15000";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(299, 196);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 20);
            this.label4.TabIndex = 11;
            this.label4.Text = "min.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelBreakTime
            // 
            this.LabelBreakTime.Location = new System.Drawing.Point(221, 175);
            this.LabelBreakTime.Name = "LabelBreakTime";
            this.LabelBreakTime.Size = new System.Drawing.Size(191, 20);
            this.LabelBreakTime.TabIndex = 11;
            this.LabelBreakTime.Text = "Domyślny czas postoju w punktach";
            this.LabelBreakTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StartInput
            // 
            this.StartInput.BackColor = System.Drawing.SystemColors.Window;
            this.StartInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.StartInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StartInput.ButtonDropDown.Visible = true;
            this.StartInput.CustomFormat = "yyyy-MM-dd    HH:mm";
            this.StartInput.FocusHighlightColor = System.Drawing.SystemColors.Window;
            this.StartInput.FocusHighlightEnabled = true;
            this.StartInput.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.StartInput.Location = new System.Drawing.Point(224, 139);
            this.StartInput.LockUpdateChecked = false;
            this.StartInput.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.StartInput.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.StartInput.MonthCalendar.BackgroundStyle.Class = "";
            this.StartInput.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StartInput.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.StartInput.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StartInput.MonthCalendar.DisplayMonth = new System.DateTime(2007, 10, 1, 0, 0, 0, 0);
            this.StartInput.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.StartInput.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.StartInput.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.StartInput.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.StartInput.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.StartInput.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.StartInput.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.StartInput.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StartInput.MonthCalendar.TodayButtonVisible = true;
            this.StartInput.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.StartInput.Name = "StartInput";
            this.StartInput.ShowUpDown = true;
            this.StartInput.Size = new System.Drawing.Size(183, 20);
            this.StartInput.TabIndex = 10;
            this.StartInput.Value = new System.DateTime(2010, 9, 28, 14, 35, 11, 875);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(212, 364);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(299, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Kliknij  \"Dalej\"  aby przejść do następnego okna";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(221, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(299, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Wybierz dzień oraz godzinę rozpoczęcia planowanych tras";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelWelcome
            // 
            this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
            this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
            this.LabelWelcome.Name = "LabelWelcome";
            this.LabelWelcome.Size = new System.Drawing.Size(403, 47);
            this.LabelWelcome.TabIndex = 0;
            this.LabelWelcome.Text = "Automatyczne planowanie tras ";
            // 
            // WizPageCars
            // 
            this.WizPageCars.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageCars.AntiAlias = false;
            this.WizPageCars.Controls.Add(this.MOTree);
            this.WizPageCars.Location = new System.Drawing.Point(7, 72);
            this.WizPageCars.Name = "WizPageCars";
            this.WizPageCars.PageDescription = "< Wizard step description >";
            this.WizPageCars.PageTitle = "< Wizard step title >";
            this.WizPageCars.Size = new System.Drawing.Size(613, 295);
            this.WizPageCars.Style.Class = "";
            this.WizPageCars.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageCars.StyleMouseDown.Class = "";
            this.WizPageCars.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageCars.StyleMouseOver.Class = "";
            this.WizPageCars.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageCars.TabIndex = 8;
            // 
            // MOTree
            // 
            this.MOTree.Location = new System.Drawing.Point(91, 0);
            this.MOTree.Name = "MOTree";
            this.MOTree.Size = new System.Drawing.Size(402, 295);
            this.MOTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MOTree.TabIndex = 50;
            // 
            // WizPageReport
            // 
            this.WizPageReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageReport.AntiAlias = false;
            this.WizPageReport.Controls.Add(this.label3);
            this.WizPageReport.Controls.Add(this.LabelCarsCount);
            this.WizPageReport.Controls.Add(this.progressBarX1);
            this.WizPageReport.Controls.Add(this.RichTextBox1);
            this.WizPageReport.Location = new System.Drawing.Point(7, 72);
            this.WizPageReport.Name = "WizPageReport";
            this.WizPageReport.PageDescription = "< Wizard step description >";
            this.WizPageReport.PageTitle = "< Wizard step title >";
            this.WizPageReport.Size = new System.Drawing.Size(613, 295);
            this.WizPageReport.Style.Class = "";
            this.WizPageReport.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageReport.StyleMouseDown.Class = "";
            this.WizPageReport.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageReport.StyleMouseOver.Class = "";
            this.WizPageReport.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageReport.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Raport:";
            // 
            // LabelCarsCount
            // 
            this.LabelCarsCount.AutoSize = true;
            this.LabelCarsCount.Location = new System.Drawing.Point(29, 0);
            this.LabelCarsCount.Name = "LabelCarsCount";
            this.LabelCarsCount.Size = new System.Drawing.Size(115, 13);
            this.LabelCarsCount.TabIndex = 2;
            this.LabelCarsCount.Text = "Wybranych pojazdów: ";
            // 
            // progressBarX1
            // 
            this.progressBarX1.BackgroundStyle.Class = "";
            this.progressBarX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.progressBarX1.Location = new System.Drawing.Point(32, 248);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(547, 20);
            this.progressBarX1.TabIndex = 1;
            this.progressBarX1.TextVisible = true;
            // 
            // RichTextBox1
            // 
            this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextBox1.Location = new System.Drawing.Point(32, 43);
            this.RichTextBox1.Name = "RichTextBox1";
            this.RichTextBox1.Size = new System.Drawing.Size(547, 198);
            this.RichTextBox1.TabIndex = 0;
            this.RichTextBox1.Text = "";
            // 
            // BGWorker1
            // 
            this.BGWorker1.WorkerReportsProgress = true;
            this.BGWorker1.WorkerSupportsCancellation = true;
            this.BGWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGWorker1_DoWork);
            this.BGWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BGWorker1_ProgressChanged);
            this.BGWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGWorker1_RunWorkerCompleted);
            // 
            // FWizAutoPlan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 425);
            this.Controls.Add(this.WizardAutoPlan);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWizAutoPlan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FWizAutoPlan";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FWizAutoPlan_FormClosing);
            this.Load += new System.EventHandler(this.FWizAutoPlan_Load);
            this.WizardAutoPlan.ResumeLayout(false);
            this.WizPageWelcome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BreakTimeInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartInput)).EndInit();
            this.WizPageCars.ResumeLayout(false);
            this.MOTree.ResumeLayout(false);
            this.WizPageReport.ResumeLayout(false);
            this.WizPageReport.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
