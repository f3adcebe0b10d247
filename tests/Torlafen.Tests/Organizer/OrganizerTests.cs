using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torlafen.ClientConn;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Organizer;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Organizer
{
    /// <summary>
    /// Organizer (part 034) against the SQL stand-in loaded with db/ (db/034_Organizer.sql): weekly
    /// shift plans saved as FWizShift saves them (BaseShiftsSave), read as FormNewShift reads them,
    /// deleted as FormNewShift deletes them; calendar days as FAddDay saves them; and ShiftCalculator
    /// splitting a period into the shifts of a plan, as the reports use it.
    /// </summary>
    public class OrganizerTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        readonly SqlServerFixture mSql;

        public OrganizerTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            AGS.CacheMgr.LoadCaches();
            // FormConnect's connection object; the windows subscribe to its card-file changes.
            AGS.CliConn = new ClientConn2();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
        }

        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.Glob.User = null;
            AGS.CliConn = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        object Scalar(string sql, int id = 0)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                var cmd = new SqlCommand(sql, c);
                cmd.Parameters.AddWithValue("@id", id);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>A shift as FWizShift.AddDayShifts and EditDayShitfCanv.CheckData build it.</summary>
        static BaseShiftData Shift(int nr, DayOfWeek day, int startHour, int stopHour)
        {
            var monday = new DateTime(2000, 1, 3);
            return new BaseShiftData
            {
                StartDate = new DateTime(2000, 1, 2),
                Recurrence = 1,
                StartHour = monday.AddHours(startHour).ToUniversalTime(),
                StopHour = monday.AddHours(stopHour).ToUniversalTime(),
                BreakTime = 15,
                OrderNumber = nr,
                DayOfWeek = (byte)day,
                IdScheduleTask = nr,
                StopDate = SqlDateTime.Null,
            };
        }

        static bool SavePlan(int idEntity, EntityTypes type, params BaseShiftData[] shifts)
        {
            var save = new BaseShiftsSave { IdScheduleEntity = idEntity, EntityType = (short)type };
            foreach (var s in shifts)
                save.Shifts.Add(new ShiftKey(s.OrderNumber.Value, s.DayOfWeek.Value), s);
            return save.Save();
        }

        [Fact]
        public void WeeklyShiftPlanIsSavedReplacedReadAndDeleted()
        {
            Assert.True(SavePlan(1, EntityTypes.Company, Shift(1, DayOfWeek.Monday, 6, 14)));
            // Saving again replaces the open plan instead of adding to it.
            Assert.True(SavePlan(1, EntityTypes.Company, Shift(1, DayOfWeek.Monday, 6, 14), Shift(2, DayOfWeek.Monday, 14, 22)));

            var read = new BaseShiftsRead();
            Assert.True(read.ReadShifts(1, EntityTypes.Company));
            Assert.Equal(2, read.Shifts.Count);
            var second = read.Shifts.Single(kv => kv.Key.Nr == 2 && kv.Key.Day == DayOfWeek.Monday).Value;
            Assert.Equal("Zmiana 2", second.TaskName.Value);
            Assert.Equal(15, second.BreakTime.Value);
            // The whole company is the special entity AllCompany, named without the database.
            Assert.Equal(LC.Localizer["Organizer.AllCompany"], read.GetEntityName(1, EntityTypes.Company));

            Assert.True(new BaseShiftsDel().Save(read, new Entity(1, EntityTypes.Company)));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM RelEntityScheduleData WHERE idScheduleEntity = @id AND entityType = 4", 1)));
        }

        /// <summary>A window as MainForm.RunFromFormInfo opens it: the module's own FormInfo.</summary>
        static Form Open(int idForm)
        {
            bool isNew;
            FormInfo info = MInf.ModInfo.Forms.First(i => i.IdObject == idForm);
            var f = (Form)MInf.ModInfo.FormFactory(info, out isNew);
            Assert.True(isNew);
            var init = f as IFormInitialize;
            if (init != null)
                Assert.True(init.InitContent());
            f.Show();
            return f;
        }

        [Fact]
        public void ShiftNamesAreRenamedInTheShiftsWindowAndCalendarOpens()
        {
            var shifts = (FormNewShift)Open(5501);
            try
            {
                // An empty name falls back to the default one.
                Assert.True(shifts.ModShiftsNames("Ranna", "", "Nocna"));
                Assert.Equal("Ranna", Convert.ToString(Scalar("SELECT RTRIM(name) FROM ScheduleTasks WHERE taskType = 3 AND orderNumber = 1")));
                Assert.Equal("Zmiana 2", Convert.ToString(Scalar("SELECT RTRIM(name) FROM ScheduleTasks WHERE taskType = 3 AND orderNumber = 2")));
            }
            finally { shifts.Close(); }
            Open(5502).Close();
        }

        [Fact]
        public void CalendarDayOfAUnitIsSavedChangedAndDeleted()
        {
            var day = new BaseDefDaySave
            {
                IdOwner = 1, IdMeasurObject = SqlInt32.Null, Day = new DateTime(2026, 12, 24),
                Name = "Wigilia", IsWorkDay = false,
            };
            Assert.True(day.Save());
            // A second day on the same date for the same unit is refused.
            Assert.False(day.IsDateCorrect(new DateTime(2026, 12, 24), 1, SqlInt32.Null));
            Assert.True(day.SetIdDayCalendar());
            int id = day.IdDayCalendar.Value;
            Assert.False(Convert.ToBoolean(Scalar("SELECT isWorkDay FROM DayCalendar WHERE idDayCalendar = @id", id)));

            day.IsWorkDay = true;
            Assert.True(day.Mod());
            Assert.True(Convert.ToBoolean(Scalar("SELECT isWorkDay FROM DayCalendar WHERE idDayCalendar = @id", id)));

            Assert.True(new BaseDefDayDel().Save(id));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DayCalendar WHERE idDayCalendar = @id", id)));
        }

        [Fact]
        public void ShiftCalculatorSplitsAPeriodIntoThePlansShifts()
        {
            Assert.True(SavePlan(1, EntityTypes.OrgUnit, Shift(1, DayOfWeek.Monday, 6, 14), Shift(3, DayOfWeek.Monday, 22, 6)));

            // Monday 7 December 2026, local time, as a report passes its period in UTC.
            var monday = new DateTime(2026, 12, 7);
            // The client's vehicle tree has read the units by then; CheckDays takes them from the cache as they are.
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.OrgUnit);
            var shifts = new ShiftCalculator().Calculate(monday.ToUniversalTime(), monday.AddDays(2).ToUniversalTime(), 1, null);

            Assert.NotNull(shifts);
            var first = shifts.Single(s => s.Number == 1 && s.Start.ToLocalTime().Date == monday);
            Assert.Equal(monday.AddHours(6), first.Start.ToLocalTime());
            Assert.Equal(monday.AddHours(14), first.Stop.ToLocalTime());
            // A night shift ends on the next day; the period's end would clip it.
            var night = shifts.Single(s => s.Number == 3 && s.Start.ToLocalTime().Date == monday);
            Assert.Equal(monday.AddDays(1).AddHours(6), night.Stop.ToLocalTime());
        }
        [Fact]
        public void WizardRefusesOverlappingShiftsOfADay()
        {
            using (var wizard = new FWizShift())
            {
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                var monday = (EditDayShitfCanv)typeof(FWizShift).GetField("CanvMo", flags).GetValue(wizard);
                Func<string, DateTimePicker> picker = n => (DateTimePicker)typeof(EditDayShitfCanv).GetField(n, flags).GetValue(monday);
                monday.ActiveSh1 = true;
                monday.ActiveSh2 = true;
                var day = new DateTime(2000, 1, 3);
                picker("PickerStart1").Value = day.AddHours(6);
                picker("PickerStop1").Value = day.AddHours(14);
                picker("PickerStart2").Value = day.AddHours(12);
                picker("PickerStop2").Value = day.AddHours(20);
                var checkData = typeof(FWizShift).GetMethod("CheckData", flags);

                object[] args = { new BaseShiftsSave() };
                Assert.False((bool)checkData.Invoke(wizard, args));

                // A second shift starting where the first ends is taken, for the whole company.
                picker("PickerStart2").Value = day.AddHours(14);
                args = new object[] { new BaseShiftsSave() };
                Assert.True((bool)checkData.Invoke(wizard, args));
                var save = (BaseShiftsSave)args[0];
                Assert.Equal((short)EntityTypes.Company, save.EntityType);
                Assert.Equal(2, save.Shifts.Count);
            }
        }
    }
}
