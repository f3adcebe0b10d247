/*
 * Exercises the shared controls without a database: the report table's CSV export and summary row,
 * column removal in report templates, the route combo boxes and the grouped unit tree. BrwsTableDs
 * fills on a background worker. The two table tests therefore pump the message loop in 25 ms
 * sleeps until rows arrive or the worker stops, capped at 4800 steps, about two minutes. The tree
 * tests create the internal TreeObjectsCollection by reflection, feed it units of the local Unit
 * type, and read the tree's private TreeView to see how nodes respond to changes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Torlafen.CommonComp;
using Xunit;

namespace Torlafen.Tests.BaseForms
{
    /// <summary>
    /// Shared controls as the report windows use them.
    /// </summary>
    public class CommonCompTests
    {
        [Fact]
        public void ReportTableExportsToCsv()
        {
            var table = new DataTable();
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("km", typeof(int));
            table.Rows.Add("WX 1234", 120);
            table.Rows.Add("WX 5678", 80);
            // A value containing quotes, to check escaping in the export.
            table.Rows.Add("Volvo \"FH\"", 40);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            using (var tab = new BrwsTableDs())
            {
                tab.AddColumn(new global::XPTable.Models.TextColumn("Vehicle"), "name");
                tab.AddColumn(new global::XPTable.Models.NumberColumn("Km"), "km");
                tab.IndexNameCol = "name";
                tab.AddRows(table);
                // The rows are built on the table's worker and added as it reports progress.
                for (int i = 0; i < 4800 && tab.TableModel.Rows.Count < 3; i++)
                {
                    // DoEvents lets the progress callbacks run on this thread and add rows. The
                    // loop stops at three rows or when the cap is reached.
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                // Exported only after the rows are in the model, since the export reads the table
                // control rather than the DataTable.
                ExportCsv.ExportToCsv(tab, path);
            }
            try
            {
                string[] lines = File.ReadAllLines(path);
                // A header line plus one line per row.
                Assert.Equal(4, lines.Length);
                // Fields are separated by ';', as the expected third row shows.
                Assert.Contains("Vehicle", lines[0]);
                Assert.Contains("WX 1234", lines[1]);
                Assert.Contains("120", lines[1]);
                // A quote in a name is doubled inside its quoted field.
                Assert.Equal("\"Volvo \"\"FH\"\"\";40", lines[3]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReportTableSummaryRowComesWithTheMaximumOfAWholeNumberColumn()
        {
            var table = new DataTable();
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("maxSpeed", typeof(int));
            table.Rows.Add("WX 1234", 92);
            table.Rows.Add("WX 5678", 88);
            using (var tab = new BrwsTableDs { ShowSummary = true })
            {
                tab.AddColumn(new global::XPTable.Models.TextColumn("Vehicle"), "name");
                // The column added as a whole-number column is given the "max" algorithm, so the
                // summary row is expected to show its maximum.
                tab.ColumnAlgorithm(tab.AddColumn(new global::XPTable.Models.NumberColumn("Max speed"), "maxSpeed", true), "max");
                tab.IndexNameCol = "name";
                tab.AddRows(table);
                // Waits until the private Worker stops, rather than for a row count, so that the
                // summary row has also had its chance to be added.
                var worker = (System.ComponentModel.BackgroundWorker)typeof(BrwsTableDs).GetField("Worker", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(tab);
                for (int i = 0; i < 4800 && worker.IsBusy; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                // One more pass lets any callback posted as the worker finished run before the
                // count is checked.
                System.Windows.Forms.Application.DoEvents();
                // The two vehicles and the summary row under them.
                Assert.Equal(3, tab.TableModel.Rows.Count);
            }
        }

        [Fact]
        public void HiddenColumnsLeaveTheOtherHeadersOverTheirColumns()
        {
            // The report definition namespace that the template is written in and that the result
            // is queried with.
            const string Ns = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
            string cell = "<TablixCell><CellContents><Textbox Name=\"{0}\"><Value>{0}</Value></Textbox>{1}</CellContents></TablixCell>";
            string span = "<ColSpan>2</ColSpan>";
            // A five-column tablix. The header row has Vehicle spanning columns 0 and 1, Period
            // spanning 2 and 3, and Sum at 4, with empty cells filling the spanned places. The
            // body row holds A to E.
            string rdl = "<Report xmlns=\"" + Ns + "\"><Body><ReportItems><Tablix Name=\"Table1\"><TablixBody><TablixColumns>" +
                string.Concat(Enumerable.Repeat("<TablixColumn><Width>2cm</Width></TablixColumn>", 5)) + "</TablixColumns><TablixRows>" +
                "<TablixRow><Height>0.6cm</Height><TablixCells>" + string.Format(cell, "Vehicle", span) + "<TablixCell />" +
                string.Format(cell, "Period", span) + "<TablixCell />" + string.Format(cell, "Sum", "") + "</TablixCells></TablixRow>" +
                "<TablixRow><Height>0.6cm</Height><TablixCells>" + string.Concat(new[] { "A", "B", "C", "D", "E" }.Select(v => string.Format(cell, v, ""))) +
                "</TablixCells></TablixRow></TablixRows></TablixBody><TablixColumnHierarchy><TablixMembers>" +
                string.Concat(Enumerable.Repeat("<TablixMember />", 5)) + "</TablixMembers></TablixColumnHierarchy></Tablix></ReportItems></Body></Report>";
            string template = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rdlc");
            string result = template + ".out";
            File.WriteAllText(template, rdl);
            try
            {
                // The user hides the vehicle's two columns and the period's second one.
                Assert.True(ReportTemplColumnMngr.RemoveColumns(template, result, new[] { 0, 1, 3 }, false));
                var doc = new System.Xml.XmlDocument();
                doc.Load(result);
                var ns = new System.Xml.XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("rp", Ns);
                // Each row is flattened to its cell values joined by '|', with '*n' appended where
                // a cell has a ColSpan.
                string[] rows = doc.SelectNodes("//rp:TablixRow", ns).Cast<System.Xml.XmlNode>().Select(r => string.Join("|",
                    r.SelectNodes("rp:TablixCells/rp:TablixCell", ns).Cast<System.Xml.XmlNode>().Select(c =>
                        (c.SelectSingleNode("rp:CellContents/rp:Textbox/rp:Value", ns)?.InnerText ?? "") +
                        (c.SelectSingleNode("rp:CellContents/rp:ColSpan", ns) != null ? "*" + c.SelectSingleNode("rp:CellContents/rp:ColSpan", ns).InnerText : "")))).ToArray();
                // The period's header over its one column left, the sum's over its own.
                Assert.Equal(new[] { "Period*1|Sum", "C|E" }, rows);
            }
            finally
            {
                File.Delete(template);
                File.Delete(result);
            }
        }

        [Fact]
        public void RouteCalculationModesAndVehicleTypesAreListedOnceWhenRefreshedAgain()
        {
            // A localizer is set first, since the combos fill their entries on refresh.
            Torlafen.LangTools.LC.Localizer = new Torlafen.LangTools.TorlafenLocalizer(Path.Combine(Torlafen.Tests.Kernel.RepoFiles.ClientDir, "lng"), "Polish");
            using (var combo = new ComboRouteCalculateTypes())
            {
                combo.RefreshCombo();
                // As after a change of language.
                combo.RefreshCombo();
                // Three entries each, not six: a second RefreshCombo replaces the items rather
                // than adding to them.
                Assert.Equal(new[] { Torlafen.MapInterface.RouteCalculateTypes.Quickest, Torlafen.MapInterface.RouteCalculateTypes.Cheapest, Torlafen.MapInterface.RouteCalculateTypes.Shortest },
                    combo.Items.Cast<RouteCalcType>().Select(t => t.Type).ToArray());
            }
            using (var combo = new ComboRouteCarTypes())
            {
                combo.RefreshCombo();
                combo.RefreshCombo();
                Assert.Equal(new[] { Torlafen.MapInterface.VehicleTypes.PassengerCar, Torlafen.MapInterface.VehicleTypes.DeliveryTruck, Torlafen.MapInterface.VehicleTypes.TransportTruck },
                    combo.Items.Cast<RouteCarType>().Select(t => t.Type).ToArray());
            }
        }

        /// <summary>
        /// A minimal tree object, where PatentId holds the parent's Id and is null for a top unit.
        /// </summary>
        sealed class Unit : Torlafen.CommonComp.TreeControls.ITreeObject
        {
            public int Id { get; set; }
            public int? PatentId { get; set; }
            public string DisplayName { get; set; }
            public bool Archived { get; set; }
        }

        [Fact]
        public void UnitMovedToTheTopStaysOnTheTreeWithItsUnits()
        {
            // The tree's own collection of units, as TreeObjectsCollectionFactory makes it.
            Type collection = typeof(BrwsTableDs).Assembly.GetType("Torlafen.CommonComp.TreeControls.TreeObjectsCollection");
            // The collection is built from the units plus two null arguments, as CreateInstance is
            // called here.
            Func<Unit[], Torlafen.CommonComp.TreeControls.ITreeObjectsCollection> make = units =>
                (Torlafen.CommonComp.TreeControls.ITreeObjectsCollection)Activator.CreateInstance(collection, units.Cast<Torlafen.CommonComp.TreeControls.ITreeObject>(), null, null);
            // A three-level chain: Firm holds North, which holds Depot.
            var groups = make(new[] { new Unit { Id = 1, DisplayName = "Firm" }, new Unit { Id = 2, PatentId = 1, DisplayName = "North" }, new Unit { Id = 3, PatentId = 2, DisplayName = "Depot" } });
            using (var form = new System.Windows.Forms.Form())
            using (var tree = new Torlafen.CommonComp.TreeControls.GroupedObjectTreeView { Dock = System.Windows.Forms.DockStyle.Fill })
            {
                form.Controls.Add(tree);
                form.Show();
                // The second collection passed to the tree is empty.
                tree.SetData(groups, make(new Unit[0]));
                // A server notice: North is made a top unit.
                collection.GetMethod("UpdateObject").Invoke(groups, new object[] { new Unit { Id = 2, DisplayName = "North" } });
                // The tree's private TreeControl holds the nodes that are actually shown.
                var nodes = ((System.Windows.Forms.TreeView)typeof(Torlafen.CommonComp.TreeControls.GroupedObjectTreeView).GetField("TreeControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(tree)).Nodes;
                // North is now a root beside Firm and still carries Depot under it.
                Assert.Equal(new[] { "Firm", "North" }, nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text).OrderBy(t => t).ToArray());
                Assert.Equal("Depot", nodes.Cast<System.Windows.Forms.TreeNode>().Single(n => n.Text == "North").Nodes[0].Text);
            }
        }

        [Fact]
        public void UnitAddedUnderAShownUnitGetsItsCheckBox()
        {
            Type collection = typeof(BrwsTableDs).Assembly.GetType("Torlafen.CommonComp.TreeControls.TreeObjectsCollection");
            Func<Unit[], Torlafen.CommonComp.TreeControls.ITreeObjectsCollection> make = units =>
                (Torlafen.CommonComp.TreeControls.ITreeObjectsCollection)Activator.CreateInstance(collection, units.Cast<Torlafen.CommonComp.TreeControls.ITreeObject>(), null, null);
            var groups = make(new[] { new Unit { Id = 1, DisplayName = "Firm" } });
            using (var form = new System.Windows.Forms.Form())
            using (var tree = new Torlafen.CommonComp.TreeControls.GroupedObjectTreeView { Dock = System.Windows.Forms.DockStyle.Fill })
            {
                form.Controls.Add(tree);
                form.Show();
                // Checkboxes are turned on before the data is set, so nodes added later are
                // expected to show them too.
                tree.SetVisibleCheckBoxes(true);
                tree.SetData(groups, make(new Unit[0]));
                // A server notice: a new unit under Firm.
                collection.GetMethod("AddObject").Invoke(groups, new object[] { new Unit { Id = 2, PatentId = 1, DisplayName = "North" } });
                var nodes = ((System.Windows.Forms.TreeView)typeof(Torlafen.CommonComp.TreeControls.GroupedObjectTreeView).GetField("TreeControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(tree)).Nodes;
                var north = nodes[0].Nodes.Cast<System.Windows.Forms.TreeNode>().Single(n => n.Text == "North");
                // A state image index of Unchecked means the new node is drawn with its checkbox.
                Assert.Equal((int)System.Windows.Forms.CheckState.Unchecked, north.StateImageIndex);
            }
        }
    }
}
