/*
 * Drives the service and admin modules' data classes and windows against a live SQL Server
 * database, reaching their non-public members by reflection through the small Get, Set, Field, New
 * and Call helpers. Each test seeds rows with Scalar, runs a writer, reader, static call or window
 * handler, then checks the database or the window's controls. Windows come from a module's
 * FormFactory after RemoveForm, and the cache and client connections are set on AGS first and
 * cleared in finally. Modal dialogs are worked by an Answering timer, which ticks inside the modal
 * loop that the invoked button handler enters.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.FuelAgregationDefs;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Service;
using Torlafen.Service.Tacho;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Service
{
    /// <summary>
    /// The service module's fuel aggregation upkeep and the admin's tacho driver activity window
    /// against the SQL stand-in loaded with db/: the program's state after login (AGS's SQL
    /// connection string, the logged-in user, the localizer), message boxes answered OK.
    /// </summary>
    [Collection("SqlServer")]
    public class ServiceDbTests : IDisposable
    {
        /// <summary>
        /// The shared database fixture of the "SqlServer" collection. Rows written by one test stay
        /// for the others, which is why each test seeds its own vehicle id (21, 22, 23 and so on)
        /// or filters by the ids it created.
        /// </summary>
        readonly SqlServerFixture mSql;
        /// <summary>
        /// The user that was logged in before this test ran. Dispose puts it back, because the
        /// constructor replaces it.
        /// </summary>
        readonly UserInfo mUser;

        /// <summary>
        /// xUnit builds a new instance for every test, so this setup and Dispose wrap each test. A
        /// test that changes the connection string only affects itself, because the next
        /// constructor sets it again.
        /// </summary>
        public ServiceDbTests(SqlServerFixture sql)
        {
            mSql = sql;
            // Points the program's own connection manager at the fixture, so code under test that
            // opens connections through AGS reaches the same database as Scalar.
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            // The localizer reads the Polish language files from the client's lng folder, so
            // captions such as "Wszystkie" come out in Polish.
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            mUser = AGS.Glob.User;
            var user = new UserInfo();
            // User id 7 is the id that the recalculation test later expects to find in
            // FuelRecalculation.idDBUser.
            user.SetUserId(7);
            AGS.Glob.User = user;
            // With NoShow set, message boxes are not shown and count as answered OK. The delete
            // test clears it for its own duration so that its question dialog appears.
            TorlafenMessageBox.NoShow = true;
        }

        /// <summary>
        /// Restores what the constructor changed. CloseAll releases the connections the manager
        /// opened during the test, so a later test that changes the connection string starts
        /// without them.
        /// </summary>
        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.Glob.User = mUser;
            AGS.SqlConnMgr.CloseAll();
        }

        /// <summary>
        /// Opens a new connection for every call and returns the first column of the first row as
        /// an int. Seeding statements end with SELECT CAST(SCOPE_IDENTITY() AS INT) to return the
        /// new row's id, or with SELECT 1 when the id is not needed.
        /// </summary>
        int Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToInt32(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        /// <summary>
        /// Invokes a static method, public or not, of a type from the service assembly (the one
        /// holding FRMTachoDriverActivity). GetType with true throws if the type name is wrong. The
        /// method is found by name alone, so it must have no overloads.
        /// </summary>
        static object Call(string type, string method, params object[] args)
        {
            Type t = typeof(FRMTachoDriverActivity).Assembly.GetType(type, true);
            return t.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
        }

        /// <summary>
        /// Reads a non-public instance field by name and casts it to T. Private fields declared in
        /// a base class are not found, and a wrong name ends in a NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Passing true lets Activator use a non-public parameterless constructor, so internal data
        /// classes of the service assembly can be created by name.
        /// </summary>
        static object New(string type)
        {
            return Activator.CreateInstance(typeof(FRMTachoDriverActivity).Assembly.GetType(type, true), true);
        }

        /// <summary>
        /// A timer that, once a dialog of one of the named types shows, answers it on each tick
        /// until it closes; one still open after 30 s is closed.
        /// </summary>
        static System.Windows.Forms.Timer Answering(string[] names, Action<Form> answer)
        {
            // The deadline is counted from the timer's creation, not from Start. After 120
            // seconds, a matching dialog is closed instead of answered, so a test that never
            // satisfies the dialog still returns from its modal loop.
            DateTime until = DateTime.UtcNow.AddSeconds(120);
            // A WinForms timer ticks on the UI thread only while messages are pumped. That happens
            // inside the modal loop of ShowDialog, started by the button handler the test invokes.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Matches on the type's short name and takes the first open form that matches.
                // While no such dialog is open, or it is not yet visible, the tick does nothing
                // and the timer tries again in 100 ms.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => names.Contains(f.GetType().Name));
                if (dialog == null || !dialog.Visible)
                    return;
                if (DateTime.UtcNow > until)
                    dialog.Close();
                else
                    answer(dialog);
            };
            return timer;
        }

        /// <summary>
        /// A field of any visibility is tried first, then a public property of the same name. A
        /// name that is neither ends in a NullReferenceException.
        /// </summary>
        static object Get(object o, string name)
        {
            FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name).GetValue(o);
        }

        /// <summary>
        /// Writes only fields, of any visibility. A string written to an enum field is parsed by
        /// member name, so "AddNew", "Update" or "GE" become the field's enum value.
        /// </summary>
        static void Set(object o, string name, object value)
        {
            FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            f.SetValue(o, value is string && f.FieldType.IsEnum ? Enum.Parse(f.FieldType, (string)value) : value);
        }

        /// <summary>
        /// The cache and the client connection as after login, and the service module's window of
        /// the name made anew (FormFactory).
        /// </summary>
        static ContainerControl OpenWithCache(string uniqName, out FormInfo info)
        {
            // The same order as after login: the cache connection, the cache manager built on it,
            // then the client connection. Windows read their lists through these in InitContent.
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            // RemoveForm drops any window still registered for this entry, so FormFactory builds a
            // new one instead of returning an open one, as ModulesMakeEachWindowTheyRegisterOnce
            // shows.
            info = MInf.ModInfo.Forms.Find(i => i.UniqName == uniqName);
            MInf.ModInfo.RemoveForm(info);
            bool isNew;
            return MInf.ModInfo.FormFactory(info, out isNew);
        }

        /// <summary>Closes what <see cref="OpenWithCache"/> opened, with the timer answering its dialogs.</summary>
        static void CloseWithCache(FormInfo info, Control form, IDisposable timer)
        {
            // The timer is disposed first, so no tick answers a dialog while the window is being
            // torn down. The globals are cleared last, in the reverse order of OpenWithCache.
            timer.Dispose();
            MInf.ModInfo.RemoveForm(info);
            form.Dispose();
            AGS.CliConn = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
        }

        /// <summary>
        /// The licence of one base (Torlafen_Main), the diagnostics connection object given and the
        /// admin module's device list made anew (FormFactory).
        /// </summary>
        static FrmDevicesInfo OpenDeviceList(DiagConn2 diagConn, out FormInfo info)
        {
            // The licence document is built in memory, with only the base name set. Which devices
            // the list shows depends on this name.
            AGS.LicenseKey = new Torlafen.Utils.LicenseKey();
            AGS.LicenseKey.InitDocument();
            AGS.LicenseKey.PutValue("/Data/BaseName", "Torlafen_Main");
            // The diagnostics connection may be null, which is the case
            // DeviceListOpensAndRefreshesWithoutTheDiagnosticsConnection covers.
            AGS.DiagConn = diagConn;
            bool isNew;
            // The device list is taken from AdminModInfo, not ModInfo. It is unregistered first so
            // that a new window is made.
            info = MInf.AdminModInfo.Forms.Find(i => i.UniqName == "FormDevicesInfo");
            MInf.AdminModInfo.RemoveForm(info);
            return (FrmDevicesInfo)MInf.AdminModInfo.FormFactory(info, out isNew);
        }

        /// <summary>A door parameter of the vehicle with a condition of "Vehicle work" (2) from 2026-01-01; the condition's id.</summary>
        int AddDoorCondition(int idMo, out int idPar)
        {
            // The parameter's id comes back through the out argument. Tests that only need the
            // condition pass a discard.
            idPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Door', 1, " + idMo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The condition starts on 2026-01-01 with value 5 and offFlag 0. Its identity is the
            // method's result, which tests compare with the selected item's IdEventCondition.
            return Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter, idSign, start, value, offFlag) VALUES (2, " + idPar + ", 1, '2026-01-01', 5, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
        }

        /// <summary>Saves an aggregation of the parameter as FWizFuel/FEditFuel do (AddNew, Continue).</summary>
        object SaveAggregation(int idMo, int idPar, DateTime start, string changeType, int idCurrent, float capacity, Action<FuelAlgXMLConfig> settings = null)
        {
            // Builds the aggregation with its non-public constructor. StartTime and the flags are
            // set as SqlTypes, because the fields hold SqlDateTime, SqlBoolean and SqlInt32.
            object agg = New("Torlafen.Service.AggregationParams");
            Set(agg, "StartTime", new SqlDateTime(start));
            Set(agg, "Off", SqlBoolean.False);
            Set(agg, "IdAggValue", SqlInt32.Null);
            // Configuration is reached through Get and changed in place, so the capacity, the
            // grade type and the optional settings are the ones the writer serialises.
            var cfg = (FuelAlgXMLConfig)Get(agg, "Configuration");
            cfg.MainParameters.Capacity = capacity;
            cfg.GradeSummary.Type = MatrixType.mttSymetricPrecise;
            if (settings != null)
                settings(cfg);

            // IdCurrentAggregation is 0 for "AddNew". For "Continue" it is the id of the
            // aggregation being continued, which FuelAggregationIsAddedAndContinuedWithItsSettings
            // then finds stopped at the new start.
            object writer = New("Torlafen.Service.BaseFuelParamsWriter");
            Set(writer, "IdMeasureObject", new SqlInt32(idMo));
            Set(writer, "IdFuelParameter", new SqlInt32(idPar));
            Set(writer, "IdCurrentAggregation", new SqlInt32(idCurrent));
            Set(writer, "Aggregation", agg);
            Set(writer, "ChangeType", changeType);
            // The test fails unless Save reports success. The returned aggregation then carries
            // the IdFuelAggregation that callers read.
            Assert.True((bool)writer.GetType().GetMethod("Save").Invoke(writer, null));
            return agg;
        }

        [Fact]
        public void FuelAggregationIsAddedAndContinuedWithItsSettings()
        {
            // A unit row is created so that the tank parameter has a unit (idJm), unlike the
            // parameters in the other tests.
            int idJm = Scalar("INSERT INTO ParamUnits (name, symbol) VALUES ('litr', 'l'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int idPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject, idJm) VALUES ('Tank', 1, 21, " + idJm + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The two saves trace a continuation. The first aggregation starts on 2026-02-01 with
            // a 300 l tank. The second starts on 2026-04-01 with 450 l and continues the first,
            // whose stop time is then 2026-04-01.
            object first = SaveAggregation(21, idPar, new DateTime(2026, 2, 1), "AddNew", 0, 300f);
            int idFirst = ((SqlInt32)Get(first, "IdFuelAggregation")).Value;
            object next = SaveAggregation(21, idPar, new DateTime(2026, 4, 1), "Continue", idFirst, 450f);
            int idNext = ((SqlInt32)Get(next, "IdFuelAggregation")).Value;
            Assert.NotEqual(idFirst, idNext);

            object reader = New("Torlafen.Service.BaseFuelParamsReader");
            // Read takes the vehicle id, 21 here, and fills FuelParameters with the vehicle's fuel
            // parameters and their aggregations.
            Assert.True((bool)reader.GetType().GetMethod("Read").Invoke(reader, new object[] { 21 }));
            var fuels = (IList)Get(reader, "FuelParameters");
            Assert.Single(fuels);
            var aggs = (IList)Get(fuels[0], "Aggregations");
            Assert.Equal(2, aggs.Count);
            // newest first; the continued one stops where the new one starts
            Assert.Equal(idNext, ((SqlInt32)Get(aggs[0], "IdFuelAggregation")).Value);
            Assert.Equal(new DateTime(2026, 4, 1), (DateTime)Get(aggs[1], "StopTime"));
            var cfg = (FuelAlgXMLConfig)Get(aggs[0], "Configuration");
            // The newest aggregation's configuration comes back with the 450 capacity and the
            // precise symmetric grade type written by SaveAggregation.
            Assert.Equal(450f, cfg.MainParameters.Capacity);
            Assert.Equal(MatrixType.mttSymetricPrecise, cfg.GradeSummary.Type);
            // One entry of the grade summary's accept matrix is checked, to show the matrix also
            // survives the round trip through the database.
            Assert.Equal(AcceptFuelChange.acfc1, cfg.GradeSummary.AcceptMatrix[4, 1]);
        }

        [Fact]
        public void AggregationSwitchedOffIsStoredOffAndOnAgain()
        {
            int idPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Tank', 1, 22); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The aggregation is saved once with Off false. The loop then writes the same object
            // twice with "Update", first switched off, then on again.
            object agg = SaveAggregation(22, idPar, new DateTime(2026, 2, 1), "AddNew", 0, 300f);
            int id = ((SqlInt32)Get(agg, "IdFuelAggregation")).Value;
            foreach (bool off in new[] { true, false })
            {
                // What FEditFuel saves when the aggregation's switch is flipped (AggChangeType.Update).
                Set(agg, "Off", new SqlBoolean(off));
                object writer = New("Torlafen.Service.BaseFuelParamsWriter");
                Set(writer, "IdMeasureObject", new SqlInt32(22));
                Set(writer, "IdFuelParameter", new SqlInt32(idPar));
                Set(writer, "IdCurrentAggregation", new SqlInt32(id));
                Set(writer, "Aggregation", agg);
                Set(writer, "ChangeType", "Update");
                Assert.True((bool)writer.GetType().GetMethod("Save").Invoke(writer, null));
                // After each save, offFlag holds 1 for off and 0 for on, so a stale value from the
                // first pass would fail the second.
                Assert.Equal(off ? 1 : 0, Scalar("SELECT offFlag FROM FuelAgregation WHERE idFuelAgregation = " + id));
            }
        }

        [Fact]
        public void EventConditionIsAddedAndReadBackUnderItsAggregationValue()
        {
            int idPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Door', 1, 23); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The condition is built by reflection. Sign "GE" is parsed into the field's enum by
            // Set, and the threshold is the decimal 12.5.
            object cond = New("Torlafen.Service.EventConditionParams");
            Set(cond, "IdParameter", new SqlInt32(idPar));
            Set(cond, "StartTime", new SqlDateTime(new DateTime(2026, 3, 1)));
            Set(cond, "Sign", "GE");
            Set(cond, "Value", 12.5m);
            Set(cond, "Off", SqlBoolean.False);
            // What FWizEvent saves: a new condition of the "Vehicle work" value (2).
            object writer = New("Torlafen.Service.BaseEventParamsWriter");
            Set(writer, "IdMeasureObject", new SqlInt32(23));
            Set(writer, "IdAggregateValue", 2);
            Set(writer, "Params", cond);
            Set(writer, "ChangeType", "AddNew");
            Assert.True((bool)writer.GetType().GetMethod("Save").Invoke(writer, null));

            object reader = New("Torlafen.Service.BaseEventParamsReader");
            // The reader takes vehicle id 23 and groups that vehicle's conditions by aggregation
            // value in EventAggregations.
            Assert.True((bool)reader.GetType().GetMethod("Read").Invoke(reader, new object[] { 23 }));
            // The value with the condition comes first, then the other values without any.
            var groups = (IList)Get(reader, "EventAggregations");
            // Five groups come back, one per aggregation value, even though only value 2 has a
            // condition.
            Assert.Equal(5, groups.Count);
            Assert.Equal(2, (int)Get(groups[0], "IdAggregationValue"));
            Assert.Empty((IList)Get(groups[1], "Aggregations"));
            var conds = (IList)Get(groups[0], "Aggregations");
            Assert.Single(conds);
            // The writer stored the new id on the params object it saved, which is the id the
            // reader returns for the only condition.
            Assert.Equal(((SqlInt32)Get(cond, "IdEventCondition")).Value, ((SqlInt32)Get(conds[0], "IdEventCondition")).Value);
            Assert.Equal(12.5m, (decimal)Get(conds[0], "Value"));
            // The condition was saved without a stop time, so it reads back as open-ended, with a
            // null StopTime.
            Assert.Null(Get(conds[0], "StopTime"));
        }

        [Fact]
        public void ModulesMakeEachWindowTheyRegisterOnce()
        {
            // As MainForm.RunFromFormInfo opens them: each registered window from its module's
            // FormFactory, the same window again while it is open.
            var made = new System.Collections.Generic.List<string>();
            // Both modules of the service assembly are walked. The order of their Forms lists sets
            // the order expected in made below.
            foreach (IModulePlugin module in new IModulePlugin[] { Torlafen.Service.MInf.ModInfo, Torlafen.Service.MInf.AdminModInfo })
            {
                // RemoveForm is looked up on the module's runtime type and invoked by reflection
                // on each entry.
                var remove = module.GetType().GetMethod("RemoveForm");
                foreach (FormInfo info in module.Forms)
                {
                    // Each entry is unregistered before the first FormFactory call, so isNew must
                    // be true. Asserting on the UniqName tells which entry failed.
                    remove.Invoke(module, new object[] { info });
                    bool isNew;
                    var form = module.FormFactory(info, out isNew);
                    try
                    {
                        Assert.True(isNew, info.UniqName);
                        made.Add(form.GetType().Name);
                        // A second call while the window is registered must return the same
                        // instance with isNew false.
                        Assert.Same(form, module.FormFactory(info, out isNew));
                        Assert.False(isNew);
                    }
                    finally
                    {
                        // What closing the window does (FormClosed).
                        remove.Invoke(module, new object[] { info });
                        form.Dispose();
                    }
                }
            }
            // ModInfo contributes the first five window types and AdminModInfo the last four, each
            // made exactly once.
            Assert.Equal(new[] { "FuelAggregParams", "FFuelAggStatus", "FFuelAlgAnalize", "EventAggregParams", "FEventAggStatus",
                "FrmDevicesInfo", "FRMDeviceFrames", "FRMDevicesEfficient", "FRMTachoDriverActivity" }, made.ToArray());
        }

        [Fact]
        public void AlgorithmAnalysisStartsOnlyWithAVehicleChosen()
        {
            // The analysis window reads its lists through the cache, so the cache connection and
            // manager are set before FormFactory.
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            bool isNew;
            // The entry is built here instead of being found in ModInfo.Forms. It carries the
            // FuelDbaseCorrect permission.
            var form = (FFuelAlgAnalize)MInf.ModInfo.FormFactory(new FormInfo(6500, 6503, "FuelAlgAnalize", EFormType.SingleForm,
                EGrantObjType.System, "", "", "", EDialogType.NonModal, null, WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect), out isNew);
            try
            {
                Assert.True(form.InitContent());
                // The parameters panel warns that no vehicle is chosen; nothing is read.
                Assert.False(form.Generate());
                // With no vehicle chosen, Generate returns false before anything reaches the
                // changes list.
                Assert.Empty(Field<ListView>(form, "LvChanges").Items);
            }
            finally
            {
                // The window unregisters itself by its own Info, which is the FormInfo it was made
                // from.
                MInf.ModInfo.RemoveForm(form.Info);
                form.Dispose();
                AGS.CacheMgr = null;
                AGS.CacheConn = null;
            }
        }

        [Fact]
        public void EventParametersAndFuelChangeWindowsListTheVehiclesOfTheChosenUnit()
        {
            // A new vehicle owned by unit 1 is created. Both windows must list it once unit 1 is
            // chosen.
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('SV 4701', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The user is logged in with the fixture's credentials, and ReadUserData must succeed.
            // This replaces user 7 from the constructor, and Dispose restores the original.
            AGS.Glob.User = new UserInfo(Torlafen.Tests.SqlServer.SqlServerFixture.Login, Torlafen.Tests.SqlServer.SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            // A list passes if any of its rows carries this vehicle's MOData in its tag, whatever
            // else the list holds.
            Func<Torlafen.CommonComp.MObjectList, bool> lists = l => l.TableModel.Rows.Cast<global::XPTable.Models.Row>().Any(r => ((Torlafen.CommonComp.MOData)r.Tag).IdMO == mo);
            FormInfo info = MInf.ModInfo.Forms.Find(i => i.UniqName == "EventAggreParams");
            MInf.ModInfo.RemoveForm(info);
            bool isNew;
            var events = (EventAggregParams)MInf.ModInfo.FormFactory(info, out isNew);
            var fuel = (FFuelAlgAnalize)MInf.ModInfo.FormFactory(new FormInfo(6500, 6503, "FuelAlgAnalize", EFormType.SingleForm,
                EGrantObjType.System, "", "", "", EDialogType.NonModal, null, WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect), out isNew);
            try
            {
                // The event parameters: the unit picked in the window's unit tree.
                Assert.True(events.InitContent());
                // SelectedUnitId is set in code, so the unit-changed handler is invoked directly
                // with null sender and arguments, as the tree's event would call it.
                Field<Torlafen.CommonComp.ComboTreeUnits>(events, "CBTreeUnits").SelectedUnitId = 1;
                events.GetType().GetMethod("OnOrgUnitChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(events, new object[] { null, null });
                Assert.True(lists(Field<Torlafen.CommonComp.MObjectList>(events, "VehiclesList")));

                // The fuel changes: the unit picked in the parameters panel's selector, then the
                // vehicle list filled again as the panel's start does (no vehicle chosen).
                Assert.True(fuel.InitContent());
                var panel = Field<FFuelAnalizeParams>(fuel, "mParamsPanel");
                var selector = Field<Torlafen.Reports.MObjectSelector>(panel, "MObjectSelector");
                // Setting the selector's unit fills its ObjectList. The list is checked again
                // after FillLViewVehicle(-1), the panel's refill with no vehicle chosen, which
                // must keep the vehicle listed.
                selector.SelectedUnitId = 1;
                var vehicles = Field<Torlafen.CommonComp.MObjectList>(selector, "ObjectList");
                Assert.True(lists(vehicles));
                panel.GetType().GetMethod("FillLViewVehicle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { -1 });
                Assert.True(lists(vehicles));
            }
            finally
            {
                // Both windows are unregistered and disposed before the shared cache and client
                // globals are cleared.
                MInf.ModInfo.RemoveForm(info);
                MInf.ModInfo.RemoveForm(fuel.Info);
                events.Dispose();
                fuel.Dispose();
                AGS.CliConn = null;
                AGS.CacheMgr = null;
                AGS.CacheConn = null;
            }
        }

        [Fact]
        public void FuelAggregationStatusShowsWhatTheServerReports()
        {
            int idPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Tank', 1, 24); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The aggregation row is written directly, with offFlag 0, on a new tank parameter of
            // vehicle 24. Its id is what the status message names.
            int idAgg = Scalar("INSERT INTO FuelAgregation (idParameter, idAgregationType, start, offFlag) VALUES (" + idPar + ", 1, '2026-01-01', 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            bool isNew;
            var form = (FFuelAggStatus)MInf.ModInfo.FormFactory(new FormInfo(6500, 6502, "FuelAggregStatus", EFormType.SingleForm,
                EGrantObjType.System, "", "", "", EDialogType.NonModal, null, WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect), out isNew);
            try
            {
                Assert.True(form.InitContent());
                // The status table is reached through the window's content and its TableRows
                // model. The row is found by the aggregation id held in each row's tag.
                var rows = Field<global::XPTable.Models.TableModel>(Field<FuelStatusContent>(form, "mContent"), "TableRows").Rows;
                global::XPTable.Models.Row row = null;
                foreach (global::XPTable.Models.Row r in rows)
                    if (((SqlInt32)Get(r.Tag, "IdFuelAggregation")).Value == idAgg)
                        row = r;
                Assert.NotNull(row);
                // Cell 5 holds the last record time, which stays empty until the server reports
                // one.
                Assert.Null(row.Cells[5].Data);

                // What the server sends through the diagnostics connection (AggregStatusMessageEvent).
                var status = new Shared.Communication3.MSG_AggregObjSatus();
                status.S_AggregType = (int)Torlafen.DataTypes.AggregationModules.Fuel;
                // S_BaseName is set to the current database's name, so the message names the base
                // the window shows, and S_AggregID names the row found above.
                status.S_BaseName = AGS.CurrentDBName;
                status.S_AggregID = idAgg;
                status.S_StartTime = new DateTime(2026, 1, 1);
                status.S_LastRecordTime = new DateTime(2026, 3, 4, 5, 6, 0);
                status.S_AggCount = 12;
                // Calling the handler directly stands for the server's message arriving through
                // the diagnostics connection.
                typeof(FFuelAggStatus).GetMethod("OnAggregStatusChange", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { Torlafen.DataTypes.DevDataType.AggregStatus, status });
                Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 0), row.Cells[5].Data);
                // Cell 6 shows S_AggCount as text, so 12 becomes "12".
                Assert.Equal("12", row.Cells[6].Text);
            }
            finally
            {
                MInf.ModInfo.RemoveForm(form.Info);
                form.Dispose();
                AGS.CacheMgr = null;
                AGS.CacheConn = null;
            }
        }

        [Fact]
        public void EventAggregationStatusShowsWhatTheServerReports()
        {
            // The door condition on vehicle 25 is the row whose status is checked. The area
            // condition beside it checks how a threshold naming an area is shown.
            int idCond = AddDoorCondition(25, out _);
            // A condition on entering one area.
            int idArea = Scalar("INSERT INTO Areas (name, idAreaType, tolerance) VALUES ('Depot', 1, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int idAreaPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Zone', " + (int)Torlafen.DataTypes.ParamTypes.IDarea + ", 25); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // For the area condition, the value column holds the area's id, and the window turns
            // that id into the area's name in the threshold cell.
            int idAreaCond = Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter, idSign, start, value, offFlag) VALUES (4, " + idAreaPar + ", 1, '2026-01-01', " + idArea + ", 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            bool isNew;
            // The window reads parameters from the cache as loaded (PreferCached), as other windows leave it.
            AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Parameters);
            var form = (FEventAggStatus)MInf.ModInfo.FormFactory(MInf.ModInfo.Forms.Find(i => i.UniqName == "EventAggregStatus"), out isNew);
            try
            {
                Assert.True(form.InitContent());
                var rows = Field<global::XPTable.Models.TableModel>(Field<EventStatusContent>(form, "mContent"), "TableRows").Rows;
                global::XPTable.Models.Row row = null;
                foreach (global::XPTable.Models.Row r in rows)
                    if (((SqlInt32)Get(r.Tag, "IdEventCondition")).Value == idCond)
                        row = r;
                Assert.NotNull(row);
                // Before any status arrives the row has 9 cells, and cell 8, the last record time,
                // is empty.
                Assert.Equal(9, row.Cells.Count);
                Assert.Null(row.Cells[8].Data);
                // Its threshold cell names the area.
                Assert.Equal("Depot", rows.Cast<global::XPTable.Models.Row>().Single(r => ((SqlInt32)Get(r.Tag, "IdEventCondition")).Value == idAreaCond).Cells[5].Text);

                // What the server sends through the diagnostics connection (AggregStatusMessageEvent).
                var status = new Shared.Communication3.MSG_AggregObjSatus();
                status.S_AggregType = (int)Torlafen.DataTypes.AggregationModules.Event;
                status.S_BaseName = AGS.CurrentDBName;
                status.S_AggregID = idCond;
                status.S_StartTime = new DateTime(2026, 1, 1);
                status.S_LastRecordTime = new DateTime(2026, 3, 4, 5, 6, 0);
                typeof(FEventAggStatus).GetMethod("OnAggregStatusChange", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { Torlafen.DataTypes.DevDataType.AggregStatus, status });
                // After the message, cell 8 shows the last record time, and the row gains a tenth
                // cell for the progress of a running condition.
                Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 0), row.Cells[8].Data);
                // A running condition with a last record shows its progress too.
                Assert.Equal(10, row.Cells.Count);
            }
            finally
            {
                MInf.ModInfo.RemoveForm(form.Info);
                form.Dispose();
                AGS.CacheMgr = null;
                AGS.CacheConn = null;
            }
        }

        [Fact]
        public void FuelKnowledgeBaseStaysClosedWithoutTheAllBasesLicence()
        {
            // The knowledge base is open only to the licence named "Torlafen_AllBases"; no licence
            // is loaded here (every licence check refuses), so FAddToFKB and FGetFromFKB get nothing.
            object kb = New("Torlafen.Service.BaseFuelKnowledgeBase");
            // LoadVehicleTypes returns null when the knowledge base stays closed, and no licence
            // has been set up in this test.
            Assert.Null(kb.GetType().GetMethod("LoadVehicleTypes").Invoke(kb, null));
        }

        [Fact]
        public void FuelAggregationIsCopiedToTheKnowledgeBaseAndBack()
        {
            // Behind the client's start: the licence of all bases with the knowledge base's login
            // as the licence file holds it (the password encrypted), the server and base logged in.
            AGS.LicenseKey = new Torlafen.Utils.LicenseKey();
            AGS.LicenseKey.InitDocument();
            AGS.LicenseKey.PutValue("/Data/BaseName", "Torlafen_AllBases");
            AGS.LicenseKey.PutValue("/Data/Login", SqlServerFixture.Login);
            AGS.LicenseKey.PutValue("/Data/Password", FentaTo.PsswdSupport.Encrypt(SqlServerFixture.Password));
            // The server address, database name and Configuration are saved here and restored in
            // finally, because this test points them at the fixture.
            string server = AGS.DatabaseServerAddress, dbName = AGS.CurrentDBName;
            AGS.DatabaseServerAddress = mSql.DataSource;
            AGS.CurrentDBName = SqlServerFixture.Database;
            Configuration config = AGS.Config;
            AGS.Config = new Configuration();
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            // The vehicle gets a trade mark through MOVehicles. Its name, "Jelcz", is expected in
            // the knowledge base entry joined through idMark.
            int mark = Scalar("INSERT INTO TradeMark (name) VALUES ('Jelcz'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('FKB 1001', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO MOVehicles (idMeasureObject, idMark) VALUES (" + mo + ", " + mark + "); SELECT 1");
            int tank = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Tank', 1, " + mo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The second tank parameter is of the Digital type and has no aggregation. It is the
            // target of "Pobierz parametry".
            int tank2 = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Tank 2', " + (int)Torlafen.DataTypes.ParamTypes.Digital + ", " + mo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            SaveAggregation(mo, tank, new DateTime(2026, 2, 1), "AddNew", 0, 350f);
            // A second connection goes straight to the FuelKnowledgeBase database, to seed a
            // vehicle type and to read what the window writes there.
            var kbConn = new SqlConnection(mSql.ConnectionString(database: "FuelKnowledgeBase"));
            kbConn.Open();
            Func<string, object> kbScalar = sql => new SqlCommand(sql, kbConn).ExecuteScalar();
            // "Cysterna" is inserted into the knowledge base, so the vehicle type list of
            // FAddToFKB has an entry to tick, at index 0.
            kbScalar("INSERT INTO VehicleTypes (name) VALUES ('Cysterna')");
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);

            FormInfo info = MInf.ModInfo.Forms.Find(i => i.UniqName == "FuelAggreParams");
            MInf.ModInfo.RemoveForm(info);
            bool isNew;
            var form = (FuelAggregParams)MInf.ModInfo.FormFactory(info, out isNew);
            // The dialogs as the user works them: the vehicle's data confirmed with a sensor type
            // and a vehicle type; the first entry found.
            object preview = null;
            // One timer serves all three dialogs, branching on the dialog's type name. FAddToFKB
            // and FGetFromFKB fall through to their save handler, while FEditFuel is captured and
            // closed without saving.
            var timer = Answering(new[] { "FAddToFKB", "FGetFromFKB", "FEditFuel" }, dialog =>
            {
                if (dialog.GetType().Name == "FAddToFKB")
                {
                    var sensors = Field<ComboBox>(dialog, "CBoxSensorType");
                    // Single throws unless exactly one sensor type's Type reads "Probe". The entry
                    // is stored with sensorType 1, as checked after sending.
                    sensors.SelectedItem = sensors.Items.Cast<object>().Single(t => Get(t, "Type").ToString() == "Probe");
                    Field<CheckedListBox>(dialog, "CLBoxVehicleTypes").SetItemChecked(0, true);
                    // The description is typed with leading and trailing spaces, and the knowledge
                    // base row holds it trimmed, "Zbiornik 350 l".
                    Field<TextBox>(dialog, "TBoxDesc").Text = " Zbiornik 350 l ";
                }
                else if (dialog.GetType().Name == "FGetFromFKB")
                {
                    dialog.GetType().GetMethod("OnBtnSearchClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
                    var found = Field<ListView>(dialog, "LvParams").Items;
                    // If the search finds nothing yet, the tick returns without saving and the
                    // next tick searches again.
                    if (found.Count == 0)
                        return;
                    found[0].Selected = true;
                }
                else
                {
                    // The settings' preview (FEditFuel) is cancelled: the entry has only the
                    // few settings given here, which the preview's pages would not accept.
                    preview = Get(dialog, "CurrentAggregation");
                    dialog.Close();
                    return;
                }
                dialog.GetType().GetMethod("OnBtnSaveClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
            });
            try
            {
                Assert.True(form.InitContent());
                // SetContent loads the parameters of the new vehicle into CBoxFuelParameters. The
                // timer is started only after this, so it runs only while the send and get
                // handlers are open.
                form.GetType().GetMethod("SetContent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { mo });
                var pars = Field<ComboBox>(form, "CBoxFuelParameters");
                timer.Start();

                // "Wyślij parametry" on the tank with the aggregation.
                pars.SelectedItem = pars.Items.Cast<object>().Single(p => ((SqlInt32)Get(p, "IdFuelParameter")).Value == tank);
                form.GetType().GetMethod("OnBtnSendParamsClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(1, Convert.ToInt32(kbScalar("SELECT COUNT(*) FROM AlgParams")));
                // The entry holds the client id, the vehicle's name and id, the 350 capacity,
                // sensor type 1, compound false, the trimmed description and the trade mark's
                // name. The char columns are RTRIMmed before they are compared.
                Assert.Equal(new object[] { "Torlafen_Main", "FKB 1001", mo, 350, 1, false, "Zbiornik 350 l", "Jelcz" },
                    Row(kbConn, "SELECT RTRIM(ap.clientID), RTRIM(ap.vehicleName), ap.idMeasureObject, ap.capacity, ap.sensorType, ap.compound, ap.description, RTRIM(tm.name) " +
                                "FROM AlgParams ap JOIN TradeMark tm ON tm.idMark = ap.idMark"));
                Assert.Equal("Cysterna", kbScalar("SELECT RTRIM(t.name) FROM VehicleTags vt JOIN VehicleTypes t ON t.idVehicleType = vt.idVehicleType"));

                // "Pobierz parametry" on the tank without one: the entry found is offered as its
                // new aggregation, with the settings saved above; cancelled, nothing is written.
                pars.SelectedItem = pars.Items.Cast<object>().Single(p => ((SqlInt32)Get(p, "IdFuelParameter")).Value == tank2);
                // Getting parameters for tank2 opens FGetFromFKB, then FEditFuel with the entry
                // found. FEditFuel is closed, so no aggregation is written for tank2.
                form.GetType().GetMethod("OnBtnGetParamsClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.NotNull(preview);
                Assert.Equal(350f, ((FuelAlgXMLConfig)Get(preview, "Configuration")).MainParameters.Capacity);
                Assert.Equal(MatrixType.mttSymetricPrecise, ((FuelAlgXMLConfig)Get(preview, "Configuration")).GradeSummary.Type);
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FuelAgregation WHERE idParameter = " + tank2));
            }
            finally
            {
                // The timer is disposed before the window so that no tick works a dialog
                // afterwards. Every global changed above is then set back.
                timer.Dispose();
                MInf.ModInfo.RemoveForm(info);
                form.Dispose();
                kbConn.Dispose();
                AGS.CliConn = null;
                AGS.LicenseKey = null;
                AGS.CacheMgr = null;
                AGS.CacheConn = null;
                AGS.Config = config;
                AGS.DatabaseServerAddress = server;
                AGS.CurrentDBName = dbName;
            }
        }

        [Fact]
        public void EventConditionEditedInItsEditorIsStoredInPlace()
        {
            // The condition is added on vehicle 26 before the window opens, so SetContent finds
            // it.
            int idCond = AddDoorCondition(26, out int idPar);
            FormInfo info;
            var form = (EventAggregParams)OpenWithCache("EventAggreParams", out info);
            // The editor (FEditEvent) as the user works it: a new threshold, saved without
            // continuing; the recalculation it then offers is declined.
            var timer = Answering(new[] { "FEditEvent" }, dialog =>
            {
                // The threshold is formatted with the current culture, matching what a user would
                // type into the text box under that culture.
                Field<TextBox>(Get(dialog, "ParamsCanv"), "TBoxThreshold").Text = 17.5m.ToString();
                dialog.GetType().GetMethod("OnBtnSaveClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
            });
            try
            {
                Assert.True(form.InitContent());
                form.GetType().GetMethod("SetContent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { 26 });
                // The condition added above is the one selected once the vehicle's content is
                // shown, so the edit applies to it.
                Assert.Equal(idCond, ((SqlInt32)Get(Field<ComboBox>(form, "CBoxAggregations").SelectedItem, "IdEventCondition")).Value);
                timer.Start();
                form.GetType().GetMethod("OnBtnEditClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

                // Editing in place means the parameter still has exactly one condition row, with
                // no new row and no continuation.
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM EventConditions WHERE idParameter = " + idPar));
                using (var c = new SqlConnection(mSql.ConnectionString()))
                {
                    c.Open();
                    // The value and the aggregation value are compared after the non-decimal
                    // column is converted to int. The threshold is now 17.5 and the aggregation
                    // value is still 2.
                    Assert.Equal(new object[] { 17.5m, 2 }, Row(c, "SELECT value, idAggregateValue FROM EventConditions WHERE idEventCondition = " + idCond).Select(v => v is decimal ? v : (object)Convert.ToInt32(v)).ToArray());
                }
            }
            finally
            {
                CloseWithCache(info, form, timer);
            }
        }

        [Fact]
        public void FuelAggregationEditedInItsEditorIsStoredInPlace()
        {
            int idPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Tank', 1, 27); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The settings every page of the editor checks, as FWizFuel stores them.
            object saved = SaveAggregation(27, idPar, new DateTime(2026, 2, 1), "AddNew", 0, 300f, cfg =>
            {
                MainParams m = cfg.MainParameters;
                m.MeasureInterval = 60; m.ChangeThreshold = 10; m.ChangePoints = 3; m.LevelSize = 5; m.LevelAccuracy = 2;
                m.MinChangeSpeed = 1; m.MaxChangeSpeed = 100; m.CavityMinSpeed = 1;
                cfg.AdvancedParameters.BorderTestRange = 0.05f; cfg.AdvancedParameters.BreakCount = 2; cfg.AdvancedParameters.CommonValue = 0.5f;
                GradeParams g = cfg.GreadeParameters;
                g.AcceptLinesRate = 0.5f; g.SpeedDisturbed = 0.2f; g.TimeAccuracy = 0.1f; g.ValueError = 0.1f; g.MaxValueError = 0.2f; g.ValueErrorALR = 0.1f;
                cfg.GradeSummary.MovePriority = MovePriorityType.Sale;
            });
            int idAgg = ((SqlInt32)Get(saved, "IdFuelAggregation")).Value;
            FormInfo info;
            var form = (FuelAggregParams)OpenWithCache("FuelAggreParams", out info);
            // The editor (FEditFuel) as the user works it: the last value chosen, a larger tank,
            // saved without continuing.
            var timer = Answering(new[] { "FEditFuel" }, dialog =>
            {
                // Index 1 picks the aggregation value that the test then expects as
                // idAggregationValue 5. The capacity typed is 420.
                Field<ComboBox>(Get(dialog, "AggOptionsCanv"), "ComboFuelAggVals").SelectedIndex = 1;
                Field<TextBox>(Get(dialog, "VehicleCanv"), "TBoxCapacity").Text = "420";
                dialog.GetType().GetMethod("OnBtnSaveClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
            });
            try
            {
                Assert.True(form.InitContent());
                form.GetType().GetMethod("SetContent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { 27 });
                timer.Start();
                form.GetType().GetMethod("OnBtnEditClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

                // One row for the parameter and the same idFuelAgregation show that the
                // aggregation was updated rather than continued.
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM FuelAgregation WHERE idParameter = " + idPar));
                Assert.Equal(5, Scalar("SELECT idAggregationValue FROM FuelAgregation WHERE idFuelAgregation = " + idAgg));
                object reader = New("Torlafen.Service.BaseFuelParamsReader");
                Assert.True((bool)reader.GetType().GetMethod("Read").Invoke(reader, new object[] { 27 }));
                object agg = ((IList)Get(((IList)Get(reader, "FuelParameters"))[0], "Aggregations"))[0];
                Assert.Equal(420f, ((FuelAlgXMLConfig)Get(agg, "Configuration")).MainParameters.Capacity);
                // The reader sees the new capacity, 420, while ChangeThreshold keeps the 10 set
                // when the aggregation was first saved.
                Assert.Equal(10f, ((FuelAlgXMLConfig)Get(agg, "Configuration")).MainParameters.ChangeThreshold);
            }
            finally
            {
                CloseWithCache(info, form, timer);
            }
        }

        [Fact]
        public void EventConditionAddedInTheWizardIsShownAndStored()
        {
            // Vehicle 28 has only the Door parameter, so index 0 of CBoxParameters in the wizard
            // picks it.
            int idPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Door', 1, 28); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            FormInfo info;
            var form = (EventAggregParams)OpenWithCache("EventAggreParams", out info);
            // The wizard (FWizEvent) as the user works it: the options' page as it comes ("Dalej"),
            // then the parameter, ">=" and a threshold ("Zakończ").
            var timer = Answering(new[] { "FWizEvent" }, dialog =>
            {
                // Past the welcome page to the options' page, then "Dalej" there.
                var wizard = (DevComponents.DotNetBar.Wizard)Get(dialog, "WizardEvent");
                // The wizard is placed on its start page before "Next" is run, so one tick moves
                // it to the parameters page.
                wizard.SelectedPage = (DevComponents.DotNetBar.WizardPage)Get(dialog, "EventStartPage");
                var cancel = new System.ComponentModel.CancelEventArgs();
                dialog.GetType().GetMethod("OnBtnNextClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, cancel });
                // If moving on was cancelled, the tick stops here, and the next tick starts the
                // wizard pages again.
                if (cancel.Cancel)
                    return;
                object canv = Get(dialog, "ParamsCanv");
                Field<ComboBox>(canv, "CBoxParameters").SelectedIndex = 0;
                var signs = Field<ComboBox>(canv, "CBoxSign");
                signs.SelectedItem = signs.Items.Cast<object>().Single(i => i.ToString() == ">=");
                Field<TextBox>(canv, "TBoxThreshold").Text = "12";
                // The same CancelEventArgs is passed to the finish handler. The wizard then stores
                // the condition, and the window shows it.
                dialog.GetType().GetMethod("OnBtnFinishClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, cancel });
            });
            try
            {
                Assert.True(form.InitContent());
                form.GetType().GetMethod("SetContent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { 28 });
                // "Vehicle work" (2), which has no condition yet.
                var values = Field<ComboBox>(form, "CBoxAggregValue");
                values.SelectedItem = values.Items.Cast<object>().Single(v => (int)Get(v, "IdAggregationValue") == 2);
                // Value 2 starts with no conditions listed, so the single item afterwards is the
                // condition added by the wizard.
                Assert.Empty(Field<ComboBox>(form, "CBoxAggregations").Items);
                timer.Start();
                form.GetType().GetMethod("OnBtnAddNewClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

                object shown = Assert.Single(Field<ComboBox>(form, "CBoxAggregations").Items.Cast<object>());
                int id = ((SqlInt32)Get(shown, "IdEventCondition")).Value;
                using (var c = new SqlConnection(mSql.ConnectionString()))
                {
                    c.Open();
                    // The stored row must be open-ended, match the Door parameter and value 2,
                    // hold threshold 12 and be on. Integer-like columns are converted to int,
                    // while decimals and booleans are compared as they are.
                    Assert.Equal(new object[] { idPar, 2, 12m, false },
                        Row(c, "SELECT idParameter, idAggregateValue, value, offFlag FROM EventConditions WHERE stop IS NULL AND idEventCondition = " + id)
                            .Select(v => v is decimal || v is bool ? v : (object)Convert.ToInt32(v)).ToArray());
                }
            }
            finally
            {
                CloseWithCache(info, form, timer);
            }
        }

        [Fact]
        public void DeletedEventConditionStaysGoneAfterAnotherValueIsShown()
        {
            int idCond = AddDoorCondition(33, out _);
            FormInfo info;
            var form = (EventAggregParams)OpenWithCache("EventAggreParams", out info);
            // The delete question answered Yes.
            var timer = Answering(new[] { "FormMessage" }, dialog => dialog.DialogResult = DialogResult.Yes);
            try
            {
                Assert.True(form.InitContent());
                form.GetType().GetMethod("SetContent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { 33 });
                var values = Field<ComboBox>(form, "CBoxAggregValue");
                object work = values.Items.Cast<object>().Single(v => (int)Get(v, "IdAggregationValue") == 2);
                values.SelectedItem = work;
                Assert.Equal(idCond, ((SqlInt32)Get(Field<ComboBox>(form, "CBoxAggregations").SelectedItem, "IdEventCondition")).Value);
                // The message box is shown for real here, so the timer can answer it. The finally
                // block sets NoShow back.
                TorlafenMessageBox.NoShow = false;
                timer.Start();
                form.GetType().GetMethod("OnBtnDelClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM EventConditions WHERE idEventCondition = " + idCond));

                // Moving to another value and back reloads the conditions of value 2, which must
                // now be empty.
                values.SelectedItem = values.Items.Cast<object>().First(v => v != work);
                values.SelectedItem = work;
                Assert.Empty(Field<ComboBox>(form, "CBoxAggregations").Items);
            }
            finally
            {
                TorlafenMessageBox.NoShow = true;
                CloseWithCache(info, form, timer);
            }
        }

        [Fact]
        public void ReadOnlyUserGetsNoChangeButtonsForFuelOrEventRules()
        {
            int idTank = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Tank', 1, 34); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Vehicle 34 gets both a fuel aggregation and a door condition, so each window has a
            // rule selected when the buttons are checked.
            SaveAggregation(34, idTank, new DateTime(2026, 2, 1), "AddNew", 0, 300f);
            AddDoorCondition(34, out _);
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // Each window as a user with read rights opens it, with the vehicle's rule shown.
            foreach (var win in new[] { Tuple.Create("FuelAggreParams", Torlafen.DataTypes.EUserRightLevel.readAccess),
                                        Tuple.Create("EventAggreParams", Torlafen.DataTypes.EUserRightLevel.mClient) })
            {
                FormInfo info = MInf.ModInfo.Forms.Find(i => i.UniqName == win.Item1);
                MInf.ModInfo.RemoveForm(info);
                bool isNew;
                var form = (Torlafen.BaseForms.CFBaseForm)MInf.ModInfo.FormFactory(info, out isNew);
                try
                {
                    Assert.True(((IFormInitialize)form).InitContent());
                    // Grants are applied before SetContent, so the buttons' state after loading
                    // content must still reflect read-only rights.
                    Assert.True(form.SetGrants(win.Item2));
                    form.GetType().GetMethod("SetContent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { 34 });
                    if (win.Item1 == "EventAggreParams")
                    {
                        var values = Field<ComboBox>(form, "CBoxAggregValue");
                        // The event window lists conditions per value, so value 2 is chosen to
                        // bring the door condition into CBoxAggregations.
                        values.SelectedItem = values.Items.Cast<object>().Single(v => (int)Get(v, "IdAggregationValue") == 2);
                    }
                    Assert.NotNull(Field<ComboBox>(form, "CBoxAggregations").SelectedItem);
                    foreach (string button in new[] { "BItemAddNew", "BItemEdit", "BItemDel" })
                        Assert.False(Field<DevComponents.DotNetBar.ButtonItem>(form, button).Enabled, win.Item1 + "." + button);
                }
                finally
                {
                    MInf.ModInfo.RemoveForm(info);
                    form.Dispose();
                }
            }
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
        }

        /// <summary>
        /// Returns all columns of the first row of the query, and fails the test if the query
        /// returns no row.
        /// </summary>
        static object[] Row(SqlConnection c, string sql)
        {
            using (var r = new SqlCommand(sql, c).ExecuteReader())
            {
                Assert.True(r.Read());
                var row = new object[r.FieldCount];
                r.GetValues(row);
                return row;
            }
        }

        [Fact]
        public void DeviceListShowsTheDevicesOfTheLicensedBase()
        {
            // Behind the client's start: a licence of one base (Torlafen_Main) and the diagnostics
            // connection object (not connected: the server here speaks the older protocol).
            FormInfo info;
            // A new DiagConn2 is given but never connected. The device list is pushed to the
            // content by hand below.
            var form = OpenDeviceList(new DiagConn2(), out info);
            try
            {
                Assert.True(form.InitContent());
                var content = Field<Torlafen.Service.Devices.FRMDevicesInfoContent>(form, "mContent");
                // The device list as the server sends it (DevInfoMessageEvent): one device of this
                // base, one of another.
                var list = new FentaTo.Communication.MsgList<Shared.Communication3.MSG_DeviceInfo>();
                // The device of "Torlafen_Main" matches the licensed base and ends in 71. The
                // other base's device ends in 72.
                foreach (var db in new[] { "Torlafen_Main", "Torlafen_Other" })
                {
                    var di = new Shared.Communication3.MSG_DeviceInfo();
                    di.S_DBName = db;
                    di.S_SerialNumber = db == "Torlafen_Main" ? 351000000000071UL : 351000000000072UL;
                    di.DevType = Torlafen.DataTypes.DeviceType.Teltonika;
                    list.Add(di);
                }
                // The message is handed to the content, but rows appear only after the refresh
                // tick, which is why the tick handler is invoked next.
                content.OnDevInfoMessage(Torlafen.DataTypes.DevDataType.DeviceInfoList, list);
                content.GetType().GetMethod("RefreshTimer_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(content, new object[] { null, EventArgs.Empty });
                var rows = Field<global::XPTable.Models.TableModel>(content, "TableModel1").Rows;
                // Only the device of the licensed base is kept. Its row shows the base in cell 2
                // and the serial number in cell 3.
                Assert.Equal(1, rows.Count);
                Assert.Equal("MAIN", rows[0].Cells[2].Text);
                Assert.Equal("351000000000071", rows[0].Cells[3].Text);
            }
            finally
            {
                MInf.AdminModInfo.RemoveForm(info);
                form.Dispose();
                AGS.DiagConn = null;
                AGS.LicenseKey = null;
            }
        }

        [Fact]
        public void DeviceListOpensAndRefreshesWithoutTheDiagnosticsConnection()
        {
            // The client's start when the diagnostics server could not be reached: no connection.
            FormInfo info;
            var form = OpenDeviceList(null, out info);
            try
            {
                Assert.True(form.InitContent());
                var content = Field<Torlafen.Service.Devices.FRMDevicesInfoContent>(form, "mContent");
                // The refresh runs with AGS.DiagConn null and must leave the table empty instead
                // of failing.
                content.GetType().GetMethod("TSB_Refresh_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(content, new object[] { null, EventArgs.Empty });
                Assert.Equal(0, Field<global::XPTable.Models.TableModel>(content, "TableModel1").Rows.Count);
            }
            finally
            {
                MInf.AdminModInfo.RemoveForm(info);
                form.Dispose();
                AGS.LicenseKey = null;
            }
        }

        [Fact]
        public void DeviceEfficiencyOfAllBasesCountsTheGapsAndIsExported()
        {
            // Behind the client's start: the licence of all bases, so every base the server lists
            // is offered and read ("Wszystkie").
            AGS.LicenseKey = new Torlafen.Utils.LicenseKey();
            AGS.LicenseKey.InitDocument();
            // With the licence of all bases, the company list starts with "Wszystkie" and also
            // offers "Main".
            AGS.LicenseKey.PutValue("/Data/BaseName", "Torlafen_AllBases");
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            Configuration config = AGS.Config;
            // A new Configuration is put in for the report and restored in finally.
            AGS.Config = new Configuration();
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('EF 1001', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int dev = Scalar("INSERT INTO Device (serialNr, globalTypeId) VALUES ('EF-4715', " + (int)Torlafen.DataTypes.DeviceType.GaltavangerF + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int sensor = Scalar("INSERT INTO Sensors (name, idSensorType) VALUES ('GPS', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The first device's GPS sensor is tied to a GPS parameter of vehicle EF 1001. Its
            // positions and connections below give one of each kind of gap counted.
            Scalar("INSERT INTO SensorDeviceR (idSensor, idDevice, connInfo) VALUES (" + sensor + ", " + dev + ", '<ConnInfo />'); " +
                   "INSERT INTO Parameters (name, idParamType, idMeasureObject, idSensor) VALUES ('GPS', " + (int)Torlafen.DataTypes.ParamTypes.optGPS + ", " + mo + ", " + sensor + "); " +
                   // A fix, 15 minutes without a position, a fix, an hour without data and a fix 11 km on.
                   "INSERT INTO ValuesGPS (idMeasureObject, time, longitude, latitude) VALUES (" + mo + ", '2026-09-01 08:00:00.000', 19.0, 50.0); " +
                   "INSERT INTO ValuesGPS (idMeasureObject, time, longitude, latitude) VALUES (" + mo + ", '2026-09-01 08:05:00.000', 999, 999); " +
                   "INSERT INTO ValuesGPS (idMeasureObject, time, longitude, latitude) VALUES (" + mo + ", '2026-09-01 08:20:00.000', 19.0, 50.0); " +
                   "INSERT INTO ValuesGPS (idMeasureObject, time, longitude, latitude) VALUES (" + mo + ", '2026-09-01 09:20:00.000', 19.0, 50.1); " +
                   // Off line for 40 minutes between two connections.
                   "INSERT INTO DeviceGPRSConnections (idDevice, connect, disconnect) VALUES (" + dev + ", '2026-09-01 08:00:00.000', '2026-09-01 08:30:00.000'); " +
                   "INSERT INTO DeviceGPRSConnections (idDevice, connect, disconnect) VALUES (" + dev + ", '2026-09-01 09:10:00.000', '2026-09-01 10:00:00.000'); SELECT 1");
            // A second unit whose power failed for 10 minutes and then 10 more in a row that
            // continues the first.
            int mo2 = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('EF 1002', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int dev2 = Scalar("INSERT INTO Device (serialNr, globalTypeId) VALUES ('EF-4716', " + (int)Torlafen.DataTypes.DeviceType.TorlafenGSMGPS + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int sensor2 = Scalar("INSERT INTO Sensors (name, idSensorType) VALUES ('Power', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int power = Scalar("INSERT INTO SensorDeviceR (idSensor, idDevice, connInfo) VALUES (" + sensor2 + ", " + dev2 + ", '<ConnInfo kind=\"Ext\" devInIndex=\"8\" />'); " +
                   "INSERT INTO Parameters (name, idParamType, idMeasureObject, idSensor) VALUES ('Power', " + (int)Torlafen.DataTypes.ParamTypes.optGPSStr + ", " + mo2 + ", " + sensor2 + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The two power rows are back to back, 08:10 to 08:20 and 08:20 to 08:30. They are
            // counted as one failure of 00:20:00, as asserted for EF-4716.
            Scalar("INSERT INTO ValuesBinary (idParameter, startTime, stopTime, value) VALUES (" + power + ", '2026-09-01 08:10:00.000', '2026-09-01 08:20:00.000', 1); " +
                   "INSERT INTO ValuesBinary (idParameter, startTime, stopTime, value) VALUES (" + power + ", '2026-09-01 08:20:00.000', '2026-09-01 08:30:00.000', 1); SELECT 1");

            FormInfo info = MInf.AdminModInfo.Forms.Find(i => i.UniqName == "FormDevicesEfficient");
            MInf.AdminModInfo.RemoveForm(info);
            bool isNew;
            var form = (FRMDevicesEfficient)MInf.AdminModInfo.FormFactory(info, out isNew);
            // The PDF gets a unique name in the temp folder and is deleted in finally.
            string pdf = Path.Combine(Path.GetTempPath(), "deveff-" + Guid.NewGuid().ToString("N") + ".pdf");
            try
            {
                Assert.True(form.InitContent());
                Assert.True(form.SetGrants(Torlafen.DataTypes.EUserRightLevel.Admin));
                var par = Field<FRMDevEffParams>(form, "mProperties");
                Assert.Equal("Wszystkie", Field<ComboBox>(par, "CBoxCompany").Items[0]);
                Assert.Contains("Main", Field<ComboBox>(par, "CBoxCompany").Items.Cast<string>());
                var range = Field<Torlafen.Reports.PeriodCanv>(par, "DateRange").DtRange;
                // The range runs from 08:00 to 10:00 UTC and covers every seeded row.
                range.StartUTC = new DateTime(2026, 9, 1, 8, 0, 0, DateTimeKind.Utc);
                range.StopUTC = new DateTime(2026, 9, 1, 10, 0, 0, DateTimeKind.Utc);
                // The limits decide which gaps count. The 40-minute disconnection exceeds
                // MaxOffTime 30, the 15 minutes without a position exceed MaxBreakGPS 10, and the
                // hour without data exceeds MaxBrakeTime 30.
                Field<NumericUpDown>(par, "MaxOffTime").Value = 30;
                Field<NumericUpDown>(par, "MaxBreakGPS").Value = 10;
                Field<NumericUpDown>(par, "MaxBrakeTime").Value = 30;
                Field<NumericUpDown>(par, "MaxJump").Value = 1000;
                // No type ticked: every type, also the power-fail units' that the list doesn't name.
                var types = Field<CheckedListBox>(par, "CLBoxDeviceTypes");
                for (int i = 0; i < types.Items.Count; i++)
                    types.SetItemChecked(i, false);

                // The report is generated away from the calling code. The loop waits for mData to
                // be set, pumping messages every 25 ms for up to 4800 rounds, which is about 120
                // seconds.
                form.GetType().GetMethod("OnBtnGenerateClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                for (int i = 0; i < 4800 && form.GetType().GetField("mData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form) == null; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                // The table the window prints and exports: this device's row.
                var table = (System.Data.DataTable)form.GetType().GetMethod("FillPrintTable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                System.Data.DataRow row = table.Rows.Cast<System.Data.DataRow>().Single(r => (string)r["Device"] == "EF-4715");
                // EF-4715 shows one of each gap. The disconnection runs from 08:30 to 09:10 (40
                // minutes), the missing position from 08:05 to 08:20 (15 minutes), the missing
                // data from 08:20 to 09:20 (1 hour), and there is one jump. Its power columns are
                // empty.
                Assert.Equal(new object[] { "Main", "EF 1001", "1", "00:40:00", "1", "00:15:00", "1", "01:00:00", "1", "", "" },
                    new[] { "Company", "Vehicle", "OnOffCnt", "OnOffTime", "NoGPSCnt", "NoGPSTime", "NoDataCnt", "NoDataTime", "JumpsCnt", "PowerFailCnt", "PowerFailTime" }.Select(c => row[c]).ToArray());
                // The jump goes from latitude 50.0 to 50.1 at the same longitude. A tenth of a
                // degree of latitude is about 11.12 km, compared here to two decimals.
                Assert.Equal(11.12, double.Parse((string)row["JumpsLen"]), 2);
                row = table.Rows.Cast<System.Data.DataRow>().Single(r => (string)r["Device"] == "EF-4716");
                Assert.Equal(new object[] { "1", "00:20:00" }, new[] { row["PowerFailCnt"], row["PowerFailTime"] });

                // What the window's PDF export writes once its file dialog is answered.
                new Torlafen.CommonComp.ExportByMSRepView().Export(table, Torlafen.CommonComp.ExportType.PDF, pdf, form.FillPrintHeader());
                Assert.Contains("EF-4715", File.ReadAllText(pdf));
            }
            finally
            {
                MInf.AdminModInfo.RemoveForm(info);
                form.Dispose();
                AGS.LicenseKey = null;
                AGS.CacheMgr = null;
                AGS.CacheConn = null;
                AGS.Config = config;
                File.Delete(pdf);
            }
        }

        /// <summary>An aggregation (off) with levels at 10:00 and 12:00 and the change between them.</summary>
        int AddAggregationWithResults()
        {
            // The parameter belongs to vehicle 1. The aggregation is switched off (offFlag 1), so
            // the recalculation test can see it switched back on.
            int idPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Fuel', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int idAgg = Scalar("INSERT INTO FuelAgregation (idParameter, idAgregationType, start, offFlag) VALUES (" + idPar + ", 1, '2026-01-01', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The two levels, 10:00 to 11:00 and 12:00 to 13:00, are joined by one FuelChanges
            // row, which refers to both by id.
            int l1 = Scalar("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + idAgg + ", '2026-03-01 10:00', '2026-03-01 11:00', 40); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int l2 = Scalar("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + idAgg + ", '2026-03-01 12:00', '2026-03-01 13:00', 90); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO FuelChanges (idMeasureObject, idFuelAgregation, idFuelLevelStart, idFuelLevelStop) VALUES (1, " + idAgg + ", " + l1 + ", " + l2 + "); SELECT 1");
            return idAgg;
        }

        [Fact]
        public void RecalculationDropsResultsFromTheDateSwitchesOnAndIsQueued()
        {
            int idAgg = AddAggregationWithResults();

            // Recalculating from 11:30 removes the level starting at 12:00 and the change that
            // refers to it, but keeps the 10:00 level.
            Assert.True((bool)Call("Torlafen.Service.BaseFuelAggData", "Recalculate", idAgg, new DateTime(2026, 3, 1, 11, 30, 0)));

            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM FuelLevels WHERE idFuelAgregation = " + idAgg));
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FuelChanges WHERE idFuelAgregation = " + idAgg));
            Assert.Equal(0, Scalar("SELECT offFlag FROM FuelAgregation WHERE idFuelAgregation = " + idAgg));
            // The request is queued under the logged-in user, 7, as set in the constructor.
            Assert.Equal(7, Scalar("SELECT idDBUser FROM FuelRecalculation WHERE idFuelAgregation = " + idAgg));
        }

        [Fact]
        public void DeletedAggregationTakesItsResultsAlong()
        {
            int idAgg = AddAggregationWithResults();

            // Removing the aggregation must also remove its levels and changes, so all three
            // counts drop to zero.
            Assert.True((bool)Call("Torlafen.Service.BaseFuelAggData", "RemoveAggregation", idAgg));

            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FuelAgregation WHERE idFuelAgregation = " + idAgg));
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FuelLevels WHERE idFuelAgregation = " + idAgg));
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FuelChanges WHERE idFuelAgregation = " + idAgg));
        }

        [Fact]
        public void DriverActivityListsTheCardsRowsOfTheRange()
        {
            // Card 1234567 has three rows: a closed one and an open-ended one in May, and a closed
            // one in April.
            Scalar("INSERT INTO TachoCardStatus (idCard, idMO, start, stop, state) VALUES (1234567, 3, '2026-05-02 08:00', '2026-05-02 09:00', 3); SELECT 1");
            Scalar("INSERT INTO TachoCardStatus (idCard, idMO, start, stop, state) VALUES (1234567, 3, '2026-05-03 08:00', NULL, 2); SELECT 1");
            Scalar("INSERT INTO TachoCardStatus (idCard, idMO, start, stop, state) VALUES (1234567, 3, '2026-04-01 08:00', '2026-04-01 09:00', 3); SELECT 1");

            using (var form = new FRMTachoDriverActivity())
            {
                Assert.True(form.InitContent());
                var content = Field<FRMTachoDriverActivityContent>(form, "mContent");
                var list = Field<ListView>(content, "lvDriverActivities");
                Field<TextBox>(content, "txtCardNumber").Text = "1234567";
                Field<DateTimePicker>(content, "DateFrom").Value = new DateTime(2026, 5, 1);
                Field<DateTimePicker>(content, "DateTo").Value = new DateTime(2026, 5, 10);
                // With the range from 1 to 10 May, the two May rows are listed, including the one
                // without a stop. The April row is left out.
                content.GetType().GetMethod("btnGenerate_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(content, new object[] { null, EventArgs.Empty });
                Assert.Equal(2, list.VirtualListSize);
            }
        }

        [Fact]
        public void DriverActivityWithTheDatabaseUnreachableListsNothing()
        {
            // The database server stopped: nothing listens where the connection points.
            AGS.SqlConnMgr.CloseAll();
            // FreePort supplies the port. ConnectTimeout 2 makes the connection attempt give up
            // after two seconds. The next test's constructor sets the connection string back.
            AGS.SqlConnMgr.ConnectionString = new SqlConnectionStringBuilder(mSql.ConnectionString())
            { DataSource = "127.0.0.1," + Torlafen.Tests.FentaToTests.CommunicationTests.FreePort(), ConnectTimeout = 2 }.ConnectionString;
            using (var form = new FRMTachoDriverActivity())
            {
                Assert.True(form.InitContent());
                var content = Field<FRMTachoDriverActivityContent>(form, "mContent");
                Field<TextBox>(content, "txtCardNumber").Text = "1234567";
                content.GetType().GetMethod("btnGenerate_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(content, new object[] { null, EventArgs.Empty });
                // The failed query leaves the virtual list empty, and generating must not throw.
                Assert.Equal(0, Field<ListView>(content, "lvDriverActivities").VirtualListSize);
            }
        }
    }
}
