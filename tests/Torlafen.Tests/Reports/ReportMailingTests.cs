/*
 * Drives the report-mailing dialog through its private handlers against the shared SQL Server
 * database and checks what ends up in MailReports. The constructor points the global connection
 * manager, cache, user and localizer at the fixture's database, and Dispose deletes the workers
 * the test inserted before clearing those globals. AddWorker inserts a person and a worker row and
 * records the id for that cleanup, while Field and Call reach the form's private controls and
 * handlers by reflection. The test first offers a recipient without an address and expects the
 * dialog to stay open, then swaps in one with an address and reads the stored row back.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Reports
{
    /// <summary>
    /// A report scheduled for mailing in FormAutoGenParams (as FUELALL_POL's toolbar opens it) and
    /// stored by addMailReport in the SQL stand-in loaded with db/.
    /// </summary>
    [Collection("SqlServer")]
    public class ReportMailingTests : IDisposable
    {
        /// <summary>
        /// Used only by Scalar, which opens its own connections outside AGS.SqlConnMgr.
        /// </summary>
        readonly SqlServerFixture mSql;

        public ReportMailingTests(SqlServerFixture sql)
        {
            mSql = sql;
            // The order matters: the cache connection is taken from the manager once its
            // connection string is set, and the cache manager is built on that connection before
            // the user's data is read through it.
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // Message boxes the dialog raises, such as the one refusing a recipient without an
            // address, must not block the test.
            TorlafenMessageBox.NoShow = true;
        }

        /// <summary>Workers a test added; they leave the shared database, where the card-file tests list every worker.</summary>
        readonly System.Collections.Generic.List<int> mWorkers = new System.Collections.Generic.List<int>();

        public void Dispose()
        {
            // Deletes each added worker with the SQL that FuelAndShiftReportsTests.DeleteWorker
            // builds, run on a fresh connection through Scalar.
            foreach (int w in mWorkers)
                Scalar(FuelAndShiftReportsTests.DeleteWorker(w));
            TorlafenMessageBox.NoShow = false;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        /// <summary>
        /// Runs one batch and converts the first column of its first row to int. ExecuteScalar
        /// gives null when the batch returns no row, which Convert.ToInt32 turns into 0, so plain
        /// inserts end with SELECT 1 to return a value.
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
        /// The name must match a private instance field exactly, or GetField returns null and the
        /// call throws.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Exceptions thrown inside the invoked handler reach the test wrapped in a
        /// TargetInvocationException.
        /// </summary>
        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        int AddWorker(string lastName, string email)
        {
            // A null email is written as SQL NULL. SCOPE_IDENTITY is cast to INT so the new
            // person's id comes back as an int.
            int worker = Scalar("INSERT INTO Persons (name, lastName, acronym, email) VALUES ('Jan', '" + lastName + "', 'JM', " +
                (email == null ? "NULL" : "'" + email + "'") + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The worker row is unarchived, so the person is listed among the workers.
            Scalar("INSERT INTO WorkersNew (idUser, archived, idAppointment, idOwner) VALUES (" + worker + ", 0, 1, 1); SELECT 1");
            // Recorded before any assertion runs, so Dispose removes the worker even when the test
            // fails.
            mWorkers.Add(worker);
            return worker;
        }

        /// <summary>
        /// A daily report with an XLS attachment for a worker with an address is stored with its
        /// symbol, period, parameters and recipient; a recipient without an address keeps the
        /// dialog open and stores nothing.
        /// </summary>
        [Fact]
        public void AScheduledReportIsStoredForItsRecipients()
        {
            int withMail = AddWorker("Mailowy", "jan.mailowy@example.test");
            int noMail = AddWorker("Bezadresowy", null);
            // The same Serialize output goes into the dialog and is later compared with the stored
            // XML.
            var prm = new FuelAllPolParamsObj { DateStart = new DateTime(2036, 4, 1), DateStop = new DateTime(2036, 4, 2) };
            // Taken after both inserts, so that both new workers can be looked up by their ids.
            var cache = (WorkersCache)AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Workers, FentaTo.CacheRefreshType.Normal);

            using (var form = new FormAutoGenParams(prm.Serialize(), "FUELALL_POL"))
            {
                // Day sending, the whole-day range and XLS only; these come back as
                // ReportSendMode.Day, ReportRange.AllDay and AttachmentType.Xls.
                Field<CheckBoxX>(form, "RBDay").Checked = true;
                Field<CheckBoxX>(form, "RBAllDay").Checked = true;
                Field<CheckBoxX>(form, "CHBXls").Checked = true;
                Field<CheckBoxX>(form, "CHBPdf").Checked = false;
                Call(form, "AddToList", new List<WorkerSearchObj> { new WorkerSearchObj { Obj = cache.GetItem(noMail), Name = "Bezadresowy Jan" } });
                // Counted first so the refused OK can be shown to have added no row.
                int before = Scalar("SELECT COUNT(*) FROM MailReports");

                Call(form, "okCancelLogo1_ClickOk", form, EventArgs.Empty);
                // DialogResult staying None means the handler kept the dialog open.
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(before, Scalar("SELECT COUNT(*) FROM MailReports"));

                // Clears the refused recipient, so only the worker with an address is saved.
                Field<DataGridViewX>(form, "Grid").Rows.Clear();
                Call(form, "AddToList", new List<WorkerSearchObj> { new WorkerSearchObj { Obj = cache.GetItem(withMail), Name = "Mailowy Jan" } });
                // A double-click on the column header removes no recipient (one on a row removes it).
                Call(form, "Grid_CellDoubleClick", Field<DataGridViewX>(form, "Grid"), new DataGridViewCellEventArgs(0, -1));
                // Row index -1 is the header, so the single recipient is still listed.
                Assert.Equal(1, Field<DataGridViewX>(form, "Grid").Rows.Count);
                Call(form, "okCancelLogo1_ClickOk", form, EventArgs.Empty);
            }

            // Single fails if the save stored nothing or more than one report for this worker.
            AutoRepParams stored = AutoRepParams.GetList(false, withMail).Single();
            // Other windows list every mailed report (FMailRep): this one goes once read.
            Assert.True(AutoRepParams.Del(stored.IdMailReport, withMail));
            // Trimmed so a symbol padded by its column still compares equal.
            Assert.Equal("FUELALL_POL", stored.RepSymbol.Trim());
            Assert.Equal(AttachmentType.Xls, stored.AttType);
            Assert.Equal(ReportSendMode.Day, stored.SendMode);
            Assert.Equal(ReportRange.AllDay, stored.Range);
            // The stored owner is the logged-in user's database id.
            Assert.Equal(AGS.Glob.User.IdDbUser, stored.IdUser);
            Assert.Equal(prm.Serialize(), stored.ReportParamsXml);
            // The refused recipient has no report stored, not even from the second, successful
            // save.
            Assert.Empty(AutoRepParams.GetList(false, noMail));
        }
    }
}
