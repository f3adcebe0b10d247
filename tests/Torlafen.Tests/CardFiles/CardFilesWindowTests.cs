using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using Torlafen.CardFiles;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using XPTable.Models;
using Xunit;

namespace Torlafen.Tests.CardFiles
{
    /// <summary>
    /// The card files' windows against the SQL stand-in loaded with db/, with the program's state
    /// after login.
    /// </summary>
    [Collection("SqlServer")]
    public class CardFilesWindowTests : IDisposable
    {
        readonly SqlServerFixture mSql;

        public CardFilesWindowTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.CliConn = new ClientConn2();
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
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

        int Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToInt32(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        [Fact]
        public void OrgUnitWindowRefusesToDeleteAUnitThatHoldsWorkers()
        {
            using (var f = new FormOrgUnit())
            {
                Assert.True(f.InitContent());
                // The root unit holds the administrator's worker: delete stops before asking.
                f.SetContent(1);
                typeof(FormOrgUnit).GetMethod("BItemDel_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                Assert.Equal(1, f.ActIndex);
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Owners WHERE idOwner = 1"));
            }
        }

        [Fact]
        public void MailReportsAreListedWithTheWorkerTheyAreMailedTo()
        {
            // The report's name is the title of its window among the registered modules, as
            // MainForm registers them.
            bool registered = AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.modTacho);
            AGS.Glob.ModuleList[ERegisteredModules.modTacho] = Torlafen.Tacho.MInf.ModInfo;
            int id = Scalar("INSERT INTO MailReports (idUser, symbol, period, reportParams, format) VALUES (1, 'TACHO_1', " +
                "'<Period><ReportSendMode>0</ReportSendMode><ReportRange>0</ReportRange><HourStart>0</HourStart><HourStop>0</HourStop><DayStart>1</DayStart></Period>', NULL, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO RelWorkersMailReport (idMailReport, idWorker) VALUES (" + id + ", 1); SELECT 1");
            try
            {
                using (var f = new FMailRep())
                {
                    var model = (TableModel)typeof(FMailRep).GetField("TabModel1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                    Row row = model.Rows.Cast<Row>().Single(r => ((AutoRepParams)r.Tag).IdMailReport == id);
                    Assert.Equal(1, ((AutoRepParams)row.Tag).IdWorker);
                    Assert.Equal(LC.Localizer["StdReports.TACHO_1_Title"], row.Cells[1].Text);
                    // The worker's name comes from the workers cache; "-" would mean no worker.
                    Assert.Contains("Torlafen", row.Cells[2].Text);
                    Assert.Equal(model.Rows.Count, f.ObjectCount);
                }
            }
            finally
            {
                if (!registered)
                    AGS.Glob.ModuleList.Remove(ERegisteredModules.modTacho);
                Scalar("EXEC delMailReport " + id + ", 1; SELECT 1");
            }
        }
    }
}
