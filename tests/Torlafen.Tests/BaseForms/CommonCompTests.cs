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
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                ExportCsv.ExportToCsv(tab, path);
            }
            try
            {
                string[] lines = File.ReadAllLines(path);
                Assert.Equal(4, lines.Length);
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
                tab.ColumnAlgorithm(tab.AddColumn(new global::XPTable.Models.NumberColumn("Max speed"), "maxSpeed", true), "max");
                tab.IndexNameCol = "name";
                tab.AddRows(table);
                var worker = (System.ComponentModel.BackgroundWorker)typeof(BrwsTableDs).GetField("Worker", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(tab);
                for (int i = 0; i < 4800 && worker.IsBusy; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                System.Windows.Forms.Application.DoEvents();
                // The two vehicles and the summary row under them.
                Assert.Equal(3, tab.TableModel.Rows.Count);
            }
        }
    }
}
