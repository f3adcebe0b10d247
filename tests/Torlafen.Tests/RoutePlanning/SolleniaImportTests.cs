using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Xunit;
using static Torlafen.Tests.RoutePlanning.RoutePlanningWindowsTests;

namespace Torlafen.Tests.RoutePlanning
{
    /// <summary>
    /// Sollenia routes imported through the wizard of its planner (FImportRoutes): the seller's
    /// worker, vehicle and home area from the caches, the client geocoded by the MapCenter
    /// stand-in, the day's route routed by it and saved (the map tests' setup).
    /// </summary>
    public partial class RoutePlanningMapTests
    {
        [Fact]
        public void SolleniaImportsTheWeeksRoutesOfASellerFromACsvFile()
        {
            string cs = mSql.ConnectionString();
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            // The seller: a worker, the vehicle he takes care of, the area named after him.
            int worker = Scalar(cs, "INSERT INTO Persons (name, lastName, acronym) VALUES ('Adam', 'Nowicki', 'AN'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar(cs, "INSERT INTO WorkersNew (idUser, archived, idAppointment, idOwner) VALUES (@p0, 0, 1, 1); SELECT 0", worker);
            int mo = Scalar(cs, "INSERT INTO MeasureObjects (name, type, idOwner, idCarer) VALUES ('KR 5507', 1, 1, @p0); SELECT CAST(SCOPE_IDENTITY() AS INT)", worker);
            int home = AddArea(cs, "Baza Adam Nowicki", 19.90, 50.00);
            Directory.CreateDirectory(mCacheDir);
            // The default columns: department, seller, short name 6, name 7, city 8, post code 9,
            // street 10, number 11, client id 12, Monday..Saturday 16-21; the client visited on Monday.
            string[] row = Enumerable.Range(0, 22).Select(i => "x" + i).ToArray();
            string header = string.Join(";", row);
            row[0] = "KRK"; row[1] = "Adam Nowicki"; row[6] = "Rynek"; row[7] = "Sklep Rynek"; row[8] = "Kraków"; row[9] = "31-001";
            row[10] = "Rynek Główny"; row[11] = "1"; row[12] = "77";
            for (int i = 16; i < 22; i++)
                row[i] = i == 16 ? "1" : "0";
            string csv = Path.Combine(mCacheDir, "routes.csv");
            File.WriteAllText(csv, header + "\r\n" + string.Join(";", row) + "\r\n", System.Text.Encoding.Default);

            Form form = Open(module, "FSolleniaRoutePlanning");
            Form dialog = null;
            try
            {
                string[] listed = null;
                WhenShown("Torlafen.RoutePlanning.Sollenia.FImportRoutes", f =>
                {
                    dialog = f;
                    var wizard = (DevComponents.DotNetBar.Wizard)Member(f, "WizardImport");
                    wizard.NavigateNext();
                    // The file chosen as the Add button hands it over.
                    object source = Member(f, "SourceCanv");
                    source.GetType().GetMethod("LoadFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(source, new object[] { new[] { csv } });
                    source.GetType().GetProperty("FileChanged").SetValue(source, true);
                    // Source, filter, then the preview: its first Next geocodes, the second goes
                    // on to the routes.
                    for (int i = 0; i < 4; i++)
                        wizard.NavigateNext();
                    Assert.Same(Member(f, "RoutePage"), wizard.SelectedPage);

                    // Routed by its button in the background, then saved. The worker's progress and
                    // end are run here as the message loop would run them.
                    object routes = Member(f, "RoutesCanv");
                    var posts = new Posts();
                    SynchronizationContext ui = SynchronizationContext.Current;
                    SynchronizationContext.SetSynchronizationContext(posts);
                    try
                    {
                        Click(routes, "OnBtnRoutingClick");
                    }
                    finally
                    {
                        SynchronizationContext.SetSynchronizationContext(ui);
                    }
                    var button = (Button)Member(routes, "BtnOptimalize");
                    for (int i = 0; i < 2400 && !button.Enabled; i++)
                    {
                        Action post;
                        while (posts.Queue.TryDequeue(out post))
                            post();
                        Thread.Sleep(50);
                    }
                    ListViewItem item = ((ListView)Member(routes, "LvRoutes")).Items.Cast<ListViewItem>().Single();
                    listed = new[] { item.SubItems[2].Text, item.SubItems[3].Text };
                    f.GetType().GetMethod("OnBtnFinishClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(f, new object[] { wizard, new System.ComponentModel.CancelEventArgs() });
                });
                Click(form, "OnBtnImportClick");
                Check();

                // One point; the way out and back is about 2 x 7.3 km.
                Assert.Equal("1", listed[0]);
                Assert.InRange(double.Parse(listed[1]), 14.0, 15.5);
                // The route of the next Monday: from the seller's area through the new client's
                // area (where the map found the address) back home.
                int route = Scalar(cs, "SELECT idRoutePlanner FROM RoutePlannersSchedule WHERE idMO = @p0", mo);
                DateTime monday = DateTime.Today.AddDays(((int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7);
                Assert.Equal(route, Scalar(cs, "SELECT idRoutePlanner FROM RoutePlannersSchedule WHERE idMO = @p0 AND startTime = @p1", mo, monday.AddHours(5).ToUniversalTime()));
                int contr = Scalar(cs, "SELECT idContractor FROM Contractors WHERE idClientForeignDB = @p0", (0x4B524BL << 32) + 77);
                int area = Scalar(cs, "SELECT idArea FROM RelContractors WHERE idContractor = @p0 AND idContrAreaType = 1", contr);
                Assert.Equal(new[] { home, area, home }, new[] { 0, 1, 2 }.Select(o =>
                    Scalar(cs, "SELECT idArea FROM RoutePlannerPoints WHERE idRoutePlanner = @p0 AND pointOrder = @p1", route, o)).ToArray());
                Assert.Equal(19937, Scalar(cs, "SELECT CAST(ROUND(lon * 1000, 0) AS INT) FROM AreaPoints WHERE idArea = @p0 AND idPoint = 1", area));
            }
            finally
            {
                // The planner leaves its closed wizard to the collector.
                dialog?.Dispose();
                Close(module, form);
            }
        }

        /// <summary>Keeps what a background worker posts to its thread: Mono's WinForms context
        /// posts to the thread that first made it, which a test's thread need not be.</summary>
        class Posts : SynchronizationContext
        {
            public readonly System.Collections.Concurrent.ConcurrentQueue<Action> Queue = new System.Collections.Concurrent.ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                Queue.Enqueue(() => d(state));
            }
        }
    }
}
