/*
 * Drives the route-planning forms end to end against a SQL Server database. The constructor points
 * the shared AGS state at the fixture's connection, logs the fixture user in and installs a fresh
 * configuration, and Dispose puts that state back. Each test seeds rows through Scalar, AddRoute
 * and AddArea, opens a planner with Open, and works it through reflection: Member reads fields and
 * Click invokes handlers. It then checks the rows the form wrote. A modal dialog is answered by
 * WhenShown, which must be armed before the click that shows it, and Check must follow that click.
 * Every test closes its form with Close in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using XPTable.Models;
using Xunit;

namespace Torlafen.Tests.RoutePlanning
{
    /// <summary>
    /// The planners opened as the main form opens them (the MInf modules' FormFactory, then
    /// InitContent) and worked as their buttons work, against the SQL stand-in loaded with db/,
    /// with the program's state after login.
    /// </summary>
    [Collection("SqlServer")]
    public class RoutePlanningWindowsTests : IDisposable
    {
        /// <summary>
        /// Gives the connection string for every direct query; xUnit shares one fixture across the
        /// SqlServer collection and does not run that collection's tests in parallel, which the
        /// global AGS state here relies on.
        /// </summary>
        readonly SqlServerFixture mSql;
        /// <summary>
        /// Field initialisers run before the constructor body, so this holds the configuration that
        /// was current before the constructor replaces AGS.Config, and Dispose restores it.
        /// </summary>
        readonly Configuration mConfig = AGS.Config;

        public RoutePlanningWindowsTests(SqlServerFixture sql)
        {
            mSql = sql;
            // Order matters: the cache connection is taken from the manager after its connection
            // string is set, and the cache manager is then built on that connection.
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            // Fails the test here if the fixture's login cannot be read from the seeded database.
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            AGS.Config = new Configuration();
            AGS.TableColSettings = new TableColumnSettings();
            // Set for the whole life of the test and cleared again in Dispose.
            TorlafenMessageBox.NoShow = true;
        }

        /// <summary>
        /// Undoes the constructor: restores the captured configuration, clears the user and cache
        /// objects and closes every connection the manager holds, so the next test in the
        /// collection starts from the same point.
        /// </summary>
        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.Config = mConfig;
            AGS.TableColSettings = null;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        int Scalar(string sql, params object[] args)
        {
            return Scalar(mSql.ConnectionString(), sql, args);
        }

        internal static int Scalar(string cs, string sql, params object[] args)
        {
            using (var c = new SqlConnection(cs))
            {
                c.Open();
                var cmd = new SqlCommand(sql, c);
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Looks for an instance field of the name, public or not, and falls back to a property of
        /// that name. Private members declared on a base class are not found. If neither a field
        /// nor a property matches, GetProperty returns null and the call throws
        /// NullReferenceException.
        /// </summary>
        internal static object Member(object o, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            FieldInfo f = o.GetType().GetField(name, all);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, all).GetValue(o);
        }

        /// <summary>
        /// Calls a non-public instance handler by name, with the form as sender and
        /// EventArgs.Empty, as the wired event would. An exception thrown inside the handler
        /// arrives wrapped in TargetInvocationException.
        /// </summary>
        internal static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        /// <summary>The form of the name, new from the module and initialised.</summary>
        internal static Form Open(IModulePlugin module, string name)
        {
            // Single throws if the module has no form of that UniqName or has more than one.
            FormInfo info = module.Forms.Single(f => f.UniqName == name);
            bool isNew;
            var form = (Form)module.FormFactory(info, out isNew);
            // The factory must build a new form, so InitContent below runs on fresh state; Close
            // removes the form from the module for this reason.
            Assert.True(isNew);
            Assert.Same(info, ((IFormPlugin)form).Info);
            // The test requires InitContent to return true before any of the form's tables are
            // read.
            Assert.True(((IFormInitialize)form).InitContent());
            return form;
        }

        internal static void Close(IModulePlugin module, Form form)
        {
            // RemoveForm is looked up by name on the module's runtime type and given the form's
            // FormInfo before the form is disposed.
            module.GetType().GetMethod("RemoveForm").Invoke(module, new object[] { ((IFormPlugin)form).Info });
            form.Dispose();
        }

        /// <summary>A route with its schedule (addRoutePlannersSchedule), as the planners save it.</summary>
        internal static int AddRoute(string cs, int idMO, DateTime start, out int idSchedule)
        {
            using (var c = new SqlConnection(cs))
            {
                c.Open();
                var cmd = new SqlCommand("addRoutePlannersSchedule", c) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@archive", false);
                cmd.Parameters.AddWithValue("@name", "Plan TR");
                cmd.Parameters.AddWithValue("@idMO", idMO);
                cmd.Parameters.AddWithValue("@startTime", start);
                // The stop time is always eight hours after the start, so a start one hour from
                // now gives a window from +1 h to +9 h.
                cmd.Parameters.AddWithValue("@stopTime", start.AddHours(8));
                cmd.Parameters.AddWithValue("@orderPoints", false);
                cmd.Parameters.AddWithValue("@defaultBreakTime", 900);
                // The procedure returns the new route's key only through this output parameter;
                // the cast on the read below throws if it comes back as DBNull.
                cmd.Parameters.Add("@idRoutePlanner", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();
                int id = (int)cmd.Parameters["@idRoutePlanner"].Value;
                // The schedule's key is read back through the route's key. The lookup gives 0 if
                // the procedure wrote no schedule row.
                idSchedule = Scalar(cs, "SELECT idRoutePlannersSchedule FROM RoutePlannersSchedule WHERE idRoutePlanner = @p0", id);
                return id;
            }
        }

        /// <summary>A circle area (centre and border point) of the name, saved as the areas card
        /// file saves it (addAreas, addAreaPoints: the change is logged for the area cache).</summary>
        internal static int AddArea(string cs, string name, double lon, double lat, short areaType = 1)
        {
            using (var c = new SqlConnection(cs))
            {
                c.Open();
                var cmd = new SqlCommand("addAreas", c) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@idAreaType", areaType);
                // Each area is saved with a tolerance of 10.0.
                cmd.Parameters.AddWithValue("@tolerance", 10.0);
                cmd.Parameters.AddWithValue("@name", name);
                cmd.Parameters.AddWithValue("@info", "");
                cmd.Parameters.Add("@idArea", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();
                int id = (int)cmd.Parameters["@idArea"].Value;
                // Writes two points per area. Point 0 is at (lon, lat) and point 1 is at the same
                // longitude, 0.001 further north; lat 50.06 gives 50.06 and 50.061.
                for (int i = 0; i < 2; i++)
                {
                    var pt = new SqlCommand("addAreaPoints", c) { CommandType = CommandType.StoredProcedure };
                    pt.Parameters.AddWithValue("@idPoint", i);
                    pt.Parameters.AddWithValue("@idArea", id);
                    pt.Parameters.AddWithValue("@lon", lon);
                    pt.Parameters.AddWithValue("@lat", lat + i * 0.001);
                    pt.ExecuteNonQuery();
                }
                return id;
            }
        }

        [Fact]
        public void MarsPlansTheWaitingOrdersOfAContractorOnARoute()
        {
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            // A new vehicle row; its key becomes the route's idMO, and its name is what the
            // document list shows later.
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 5501', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int area = AddArea(mSql.ConnectionString(), "Sklep Rynek", 19.94, 50.06);
            int contr = Scalar("INSERT INTO Contractors (idClientForeignDB, nameP1, city) VALUES (501, 'Hurtownia', 'Krakow'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Links the contractor to its one area; the planner turns this area into the route
            // point when orders are moved. SELECT 0 only gives Scalar a value to convert.
            Scalar("INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1); SELECT 0", contr, area);
            // Two new orders of the contractor (send state 1, the list's first filter), of today.
            int d1 = Scalar("INSERT INTO DeliveryDocuments (idContractor, date, number, value, idSendState) VALUES (@p0, @p1, 'ZAM/1', 10, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", contr, DateTime.Now);
            int d2 = Scalar("INSERT INTO DeliveryDocuments (idContractor, date, number, value, idSendState) VALUES (@p0, @p1, 'ZAM/2', 20, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", contr, DateTime.Now);
            // A route of today, as the quick-add button saves it (addRoutePlannersSchedule).
            int schedule;
            // Starts one hour from now, so the route lies within the planner's day unless the test
            // runs near midnight.
            int idRoute = AddRoute(mSql.ConnectionString(), mo, DateTime.Now.AddHours(1), out schedule);

            Form form = Open(module, "FMarsRoutePlanning");
            try
            {
                var docs = (Table)Member(form, "TableDocuments");
                // Keeps only this test's orders, since the seeded database may hold other
                // documents.
                Row[] orders = docs.TableModel.Rows.Cast<Row>().Where(r => ((string)Member(r.Tag, "Number")).StartsWith("ZAM/")).ToArray();
                // The numbers are trimmed before they are compared and sorted, because row order
                // in the table is not part of the check.
                Assert.Equal(new[] { "ZAM/1", "ZAM/2" }, orders.Select(r => ((string)Member(r.Tag, "Number")).Trim()).OrderBy(n => n).ToArray());

                // The route chosen in the list, both orders moved onto it (the contractor's one
                // area becomes the point), then saved.
                var plans = (Table)Member(form, "PlanRouteList");
                // SelectedRoute is set by reflection as a click in the list would set it, and the
                // next line requires the list to have found that route's plan.
                plans.GetType().GetProperty("SelectedRoute").SetValue(plans, idRoute);
                Assert.NotNull(plans.GetType().GetProperty("SelectedBasePlanRoute").GetValue(plans));
                // SelectCell replaces the selection and AddCell extends it, so both orders are
                // selected when the button is clicked.
                docs.TableModel.Selections.SelectCell(orders[0].Index, 0);
                docs.TableModel.Selections.AddCell(orders[1].Index, 0);
                Click(form, "BtnUp_Click");
                // Moving an order onto the route takes its row out of the document table; an empty
                // intersection means both rows left.
                Assert.Empty(docs.TableModel.Rows.Cast<Row>().Intersect(orders));
                Click(form, "BItemSave_Click");

                // Both orders belong to one contractor with one area, so they must share a single
                // point, at order 0.
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM RoutePlannerPoints WHERE idRoutePlanner = @p0 AND idArea = @p1 AND pointOrder = 0", idRoute, area));
                // This lookup is exact only because the line above proved that the route has one
                // point.
                int point = Scalar("SELECT idRoutePlannerPoint FROM RoutePlannerPoints WHERE idRoutePlanner = @p0", idRoute);
                // Both orders are scheduled (3) on the point.
                Assert.Equal(2, Scalar("SELECT COUNT(*) FROM DeliveryDocuments WHERE idRoutePlannerPoint = @p0 AND idSendState = 3 AND idDeliveryDocument IN (@p1, @p2)", point, d1, d2));
            }
            finally
            {
                Close(module, form);
            }
        }

        [Fact]
        public void QuariraPutsTheFuelOrdersOfTheDayOnARoute()
        {
            string cs = mSql.ConnectionString();
            // Loads the module with the PetroInfo settings, which offer the FQuariraRoutePlanning
            // form.
            IModulePlugin module = RoutePlanningSettingsTests.Module("PetroInfo");
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 5503', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int area = AddArea(cs, "Stacja Wola", 20.95, 52.23);
            int contr = Scalar("INSERT INTO Contractors (idClientForeignDB, nameP1, city) VALUES (502, 'Stacja', 'Warszawa'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1); SELECT 0", contr, area);
            // A diesel (3) order of 5000 l, new (send state 1), of today.
            int d1 = Scalar("INSERT INTO DeliveryDocuments (idContractor, date, number, boxesCnt, idOrderType, idSendState) VALUES (@p0, @p1, 'PAL/1', 5000, 3, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", contr, DateTime.Now);
            int schedule;
            // Noon of today, so the route falls in the day whose fuel orders are listed.
            int idRoute = AddRoute(cs, mo, DateTime.Today.AddHours(12), out schedule);

            Form form = Open(module, "FQuariraRoutePlanning");
            try
            {
                var docs = (Table)Member(form, "TableDocuments");
                // Single also proves that the order is listed exactly once.
                Row order = docs.TableModel.Rows.Cast<Row>().Single(r => ((string)Member(r.Tag, "Number")).Trim() == "PAL/1");

                // The day's route chosen, the order moved onto it (the contractor's area becomes
                // the point), then saved.
                var plans = (Table)Member(form, "PlanRouteList");
                plans.GetType().GetProperty("SelectedRoute").SetValue(plans, idRoute);
                docs.TableModel.Selections.SelectCell(order.Index, 0);
                // The button handlers of this planner carry other names than those of
                // FMarsRoutePlanning, but they are called the same way.
                Click(form, "OnBtnUpClick");
                Assert.DoesNotContain(order, docs.TableModel.Rows.Cast<Row>());
                Click(form, "OnBItemSaveClick");

                int point = Scalar("SELECT idRoutePlannerPoint FROM RoutePlannerPoints WHERE idRoutePlanner = @p0 AND idArea = @p1", idRoute, area);
                // The order is scheduled (3) on the point.
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM DeliveryDocuments WHERE idDeliveryDocument = @p0 AND idRoutePlannerPoint = @p1 AND idSendState = 3", d1, point));
            }
            finally
            {
                Close(module, form);
            }
        }

        [Fact]
        public void LorranexExportsTheDaysPlansOfAUnitAsXml()
        {
            string cs = mSql.ConnectionString();
            IModulePlugin module = RoutePlanningSettingsTests.Module("LorranexInfo");
            // The owner 4242 is the unit passed to ExportPlan below; only vehicles of that unit
            // are exported.
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 5504', 1, 4242); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int area = AddArea(cs, "Sklep C", 18.60, 54.35);
            int contr = Scalar("INSERT INTO Contractors (idClientForeignDB, nameP1, city) VALUES (503, 'Odbiorca', 'Gdansk'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1); SELECT 0", contr, area);
            DateTime day = new DateTime(2033, 6, 1);
            int schedule;
            int idRoute = AddRoute(cs, mo, day.AddHours(8), out schedule);
            // The point is written directly at order 0, so the export has one point without the
            // planner's move and save.
            Scalar("INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 0, @p1); SELECT 0", idRoute, area);
            // A unique temporary path, so runs do not collide; the finally block deletes the file.
            string path = Path.Combine(Path.GetTempPath(), "rpexport-" + Guid.NewGuid().ToString("N") + ".xml");

            Form form = Open(module, "FLorranexRoutePlanning");
            try
            {
                // What the export button does once the file is chosen, for the unit 4242.
                form.GetType().GetMethod("ExportPlan", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { path, 4242, "Oddzial", day });

                var doc = new System.Xml.XmlDocument();
                doc.Load(path);
                // The day attribute is written day-month-year, zero-padded and separated by
                // dashes.
                Assert.Equal("01-06-2033", doc.SelectSingleNode("/Plan/@Day").Value);
                Assert.Equal("KR 5504", doc.SelectSingleNode("/Plan/Car/@Name").Value);
                System.Xml.XmlNode point = doc.SelectNodes("/Plan/Car/PlanRoute/Point").Cast<System.Xml.XmlNode>().Single();
                // Order is the point's pointOrder, and the second value is the contractor's
                // idClientForeignDB, 503.
                Assert.Equal(new[] { "0", "503", "Odbiorca", "Sklep C" },
                    new[] { "Order", "HermesID", "Name", "AreaName" }.Select(a => point.Attributes[a].Value).ToArray());
                // Parsed with the invariant culture and compared to six decimals; 54.35 is point 0
                // of the area, not the border point at 54.351.
                Assert.Equal(54.35, double.Parse(point["Latitude"].InnerText, System.Globalization.CultureInfo.InvariantCulture), 6);
                Assert.Equal(18.60, double.Parse(point["Longitude"].InnerText, System.Globalization.CultureInfo.InvariantCulture), 6);
            }
            finally
            {
                Close(module, form);
                File.Delete(path);
            }
        }

        [Fact]
        public void MarsShowsAnOrdersDetailsAndChangesTheStateOfTheChosenOrders()
        {
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            // The contractor's info column holds XML whose OpenTime and Other elements the details
            // dialog shows as its from-to and warnings texts.
            int contr = Scalar("INSERT INTO Contractors (idClientForeignDB, nameP1, nameP2, city, postCode, streetAddr, phone, info) VALUES (504, 'Sklepik', 'Sklepik u Ani', 'Krakow', '30-001', 'Dluga 5', '123456789', " +
                "'<Info><OpenTime>8-16</OpenTime><Other>Rampa</Other></Info>'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1); SELECT 0", contr, AddArea(mSql.ConnectionString(), "Sklepik", 19.95, 50.07));
            int d1 = Scalar("INSERT INTO DeliveryDocuments (idContractor, date, number, value, idSendState) VALUES (@p0, @p1, 'ZST/1', 10, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", contr, DateTime.Now);
            int d2 = Scalar("INSERT INTO DeliveryDocuments (idContractor, date, number, value, idSendState) VALUES (@p0, @p1, 'ZST/2', 20, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", contr, DateTime.Now);

            Form form = Open(module, "FMarsRoutePlanning");
            try
            {
                var docs = (Table)Member(form, "TableDocuments");
                Row[] orders = docs.TableModel.Rows.Cast<Row>().Where(r => ((string)Member(r.Tag, "Number")).StartsWith("ZST/")).ToArray();
                Assert.Equal(2, orders.Length);

                // The details of the first order: the document, its state and its contractor.
                docs.TableModel.Selections.SelectCell(orders[0].Index, 0);
                // These start unset, so a dialog that never shows leaves values that fail the
                // asserts below.
                string[] details = null;
                int areas = -1;
                // Armed before the click, because the click below blocks in the modal dialog until
                // the answer closes it.
                WhenShown<Torlafen.RoutePlanning.FDocDetails>(f =>
                {
                    details = new[] { "TBNr", "TBState", "TBIDC", "TBName1C", "TBCityC", "TBStreetC", "TBFromToC", "TBWarningsC" }.Select(n => ((Control)Member(f, n)).Text).ToArray();
                    areas = ((ListView)Member(f, "LVAreasC")).Items.Count;
                });
                Click(form, "MIDocDetails_Click");
                Check();
                // The contractor's client number 504 is shown padded to eight digits, and the
                // state text comes from the DDSendStates dictionary for New.
                Assert.Equal(new[] { ((string)Member(orders[0].Tag, "Number")).Trim(), Torlafen.RoutePlanning.DDSendStates.Dict[Torlafen.DataTypes.DeliveryDocSendStates.New], "00000504", "Sklepik", "Krakow", "Dluga 5", "8-16", "Rampa" }, details);
                Assert.Equal(1, areas);

                // Adds the second order to the selection, so the state change below applies to
                // both.
                docs.TableModel.Selections.AddCell(orders[1].Index, 0);
                // The state dialog opens on the orders' state (new); cancelled is chosen and confirmed.
                object shown = null;
                WhenShown<Torlafen.RoutePlanning.FChangeDocState>(f =>
                {
                    var combo = (ComboBox)Member(f, "ComboDocSendState");
                    shown = ((Torlafen.RoutePlanning.DDSendStatesItem)combo.SelectedItem).State;
                    // Picks the cancelled state and then calls the dialog's OK handler, which
                    // applies it and closes the dialog.
                    combo.SelectedItem = combo.Items.Cast<Torlafen.RoutePlanning.DDSendStatesItem>().Single(i => i.State == Torlafen.DataTypes.DeliveryDocSendStates.Skasowane);
                    f.GetType().GetMethod("okCancelLogo1_ClickOk", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                });
                Click(form, "MIChangeState_Click");
                Check();

                // The dialog opened on the state the chosen orders share.
                Assert.Equal(Torlafen.DataTypes.DeliveryDocSendStates.New, shown);
                // After the change, both orders are stored with send state 5.
                Assert.Equal(2, Scalar("SELECT COUNT(*) FROM DeliveryDocuments WHERE idSendState = 5 AND idDeliveryDocument IN (@p0, @p1)", d1, d2));
            }
            finally
            {
                Close(module, form);
            }
        }

        [Fact]
        public void MarsListsTheDocumentsSentInAPeriodForPrinting()
        {
            string cs = mSql.ConnectionString();
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 5505', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int contr = Scalar("INSERT INTO Contractors (idClientForeignDB, nameP1, city) VALUES (505, 'Piekarnia', 'Krakow'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int schedule;
            int route = AddRoute(cs, mo, new DateTime(2034, 2, 3, 8, 0, 0), out schedule);
            // Both documents hang on this point, which links them to the route and so to the
            // vehicle whose name the list shows.
            int point = Scalar("INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 0, @p1); SELECT CAST(SCOPE_IDENTITY() AS INT)", route, AddArea(cs, "Piekarnia", 19.9, 50.1));
            // Sent on the 3rd; one sent a day later is outside the period.
            Scalar("INSERT INTO DeliveryDocuments (idContractor, date, number, sendDate, idSendState, idRoutePlannerPoint) VALUES (@p0, @p1, 'WYS/1', @p2, 3, @p3); SELECT 0",
                contr, new DateTime(2034, 2, 1), new DateTime(2034, 2, 3, 10, 0, 0), point);
            // Sent a day later, so a period that covers only the 3rd must leave it out.
            Scalar("INSERT INTO DeliveryDocuments (idContractor, date, number, sendDate, idSendState, idRoutePlannerPoint) VALUES (@p0, @p1, 'WYS/2', @p2, 3, @p3); SELECT 0",
                contr, new DateTime(2034, 2, 1), new DateTime(2034, 2, 4, 10, 0, 0), point);

            Form form = Open(module, "FMarsRoutePlanning");
            try
            {
                string[] listed = null;
                int printed = -1;
                WhenShown<Torlafen.RoutePlanning.Mars.FDocList>(f =>
                {
                    ((DevComponents.Editors.DateTimeAdv.DateTimeInput)Member(f, "DateTimeFrom")).Value = new DateTime(2034, 2, 3);
                    ((DevComponents.Editors.DateTimeAdv.DateTimeInput)Member(f, "DateTimeTo")).Value = new DateTime(2034, 2, 3, 23, 59, 59);
                    Click(f, "BtnGet_Click");
                    // Single proves that only WYS/1 falls in the period.
                    ListViewItem item = ((ListView)Member(f, "LvDoc")).Items.Cast<ListViewItem>().Single();
                    // Reads the number, contractor, vehicle and client's number from sub-items 3,
                    // 4 and 8.
                    listed = new[] { item.Text, item.SubItems[3].Text, item.SubItems[4].Text, item.SubItems[8].Text };
                    // FillPrintTable builds the table handed to printing; one row means the
                    // printout matches the list.
                    printed = ((DataTable)f.GetType().GetMethod("FillPrintTable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null)).Rows.Count;
                    Assert.True(((Button)Member(f, "BtnPrint")).Enabled);
                });
                // Opens the document list as a modal dialog, so the answer armed above runs while
                // this call waits.
                Click(form, "BItemDoc_Click");
                Check();

                // Number, contractor, vehicle, the client's number.
                Assert.Equal(new[] { "WYS/1", "Piekarnia", "KR 5505", "505" }, listed);
                Assert.Equal(1, printed);
            }
            finally
            {
                Close(module, form);
            }
        }

        /// <summary>Answers the modal dialog of the type once it shows; a failed answer closes the
        /// dialog and is thrown again by Check, after the dialog's caller returns.</summary>
        static Exception sAnswerFailure;

        /// <summary>
        /// Takes the stored failure and clears it, so each failure is thrown once and a later Check
        /// does not see it again.
        /// </summary>
        internal static void Check()
        {
            Exception e = sAnswerFailure;
            sAnswerFailure = null;
            if (e != null)
                throw new Exception("The dialog's answer failed", e);
        }

        internal static void WhenShown<T>(Action<T> answer) where T : Form
        {
            WhenShown(typeof(T), f => answer((T)f));
        }

        /// <summary>The same for a dialog type the module keeps internal, named in full.</summary>
        internal static void WhenShown(string type, Action<Form> answer)
        {
            // GetType with true throws if no type of that full name exists in the assembly that
            // holds RPlanDataSource.
            WhenShown(typeof(Torlafen.RoutePlanning.RPlanDataSource).Assembly.GetType(type, true), answer);
        }

        /// <summary>
        /// A WinForms timer ticks on the UI thread's message loop, and ShowDialog runs a nested
        /// loop, so this polls every 100 ms while the dialog is open. It finds the first open,
        /// visible form of the type.
        /// </summary>
        static void WhenShown(Type type, Action<Form> answer)
        {
            // Clears any failure left from an earlier answer that was never checked.
            sAnswerFailure = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => type.IsInstanceOfType(x) && x.Visible);
                if (f == null)
                    return;
                // Stopped and disposed before the answer runs, so each arming answers only one
                // dialog.
                timer.Stop();
                timer.Dispose();
                try
                {
                    answer(f);
                }
                catch (Exception ex)
                {
                    // An exception thrown inside the timer tick would escape into the message
                    // loop, so it is kept for Check.
                    sAnswerFailure = ex;
                }
                finally
                {
                    // A failed answer still closes the dialog, so the test goes on to its asserts.
                    if (f.DialogResult == DialogResult.None)
                        f.DialogResult = DialogResult.Cancel;
                }
            };
            // Starts polling now; the dialog itself is shown by the click that follows.
            timer.Start();
        }
    }
}
