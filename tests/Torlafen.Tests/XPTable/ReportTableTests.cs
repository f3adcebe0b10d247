using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Torlafen.CommonComp;
using XPTable.Events;
using XPTable.Models;
using Xunit;

namespace Torlafen.Tests.XPTable
{
    /// <summary>
    /// 015's BrwsTableDs, the table every report shows its rows in, on a form under Xvfb: rows
    /// loaded from a DataTable by its background worker, a summary row, a row selected by a click
    /// and the rows sorted by clicks on a column header.
    /// </summary>
    public class ReportTableTests
    {
        [Fact]
        public void ReportTableShowsRowsSelectsAndSortsByClickedHeader()
        {
            // What Application.Run sets up: the worker hands its rows back on the UI thread. Mono's
            // WindowsFormsSynchronizationContext (which Mono installs when a control is made) posts to
            // the thread that first made one, which need not be this test's thread, so the posts are
            // queued here and run by the wait loop.
            var ui = new UiThreadContext();
            try
            {
                using (var form = new Form { ClientSize = new Size(400, 300) })
                {
                    var table = new BrwsTableDs { Dock = DockStyle.Fill, IndexNameCol = "Id", ShowSummary = true };
                    form.Controls.Add(table);
                    form.Show();
                    table.AddColumn(new TextColumn("Vehicle", 120), "Name");
                    table.AddColumn(new DoubleColumn("Distance", 80), "Distance", true, "F1");

                    var data = new DataTable();
                    data.Columns.Add("Id", typeof(int));
                    data.Columns.Add("Name", typeof(string));
                    data.Columns.Add("Distance", typeof(double));
                    data.Rows.Add(1, "Truck C", 30.25);
                    data.Rows.Add(2, "Van A", 5.5);
                    data.Rows.Add(3, "Car B", 12.0);
                    SynchronizationContext.SetSynchronizationContext(ui);
                    table.AddRows(data);
                    for (int i = 0; i < 12000 && table.TableModel.Rows.Count < 4; i++) { ui.RunPosted(); Application.DoEvents(); Thread.Sleep(10); }

                    // Three data rows keyed by Id, then the summary row (no key) with the rounded sum.
                    Assert.Equal(new object[] { 1, 2, 3, null }, Tags(table));
                    Row summary = table.TableModel.Rows[3];
                    Assert.Equal(47.7.ToString("F1"), table.ColumnModel.Columns[1].GetCellText(summary.Cells[1]));

                    // The rows are drawn: the second row has the alternating colour, the first the window colour.
                    int rowH = table.TableModel.RowHeight, headH = table.ColumnModel.HeaderHeight;
                    using (var bmp = new Bitmap(table.Width, table.Height))
                    {
                        table.DrawToBitmap(bmp, new Rectangle(Point.Empty, table.Size));
                        Assert.Equal(Color.WhiteSmoke.ToArgb(), bmp.GetPixel(115, headH + rowH + rowH / 2).ToArgb());
                        Assert.Equal(SystemColors.Window.ToArgb(), bmp.GetPixel(115, headH + rowH / 2).ToArgb());
                    }

                    // A click on "Van A" selects that row.
                    int[] newSelection = null;
                    table.SelectionChanged += (s, e) => newSelection = e.NewSelectedIndicies;
                    Click(table, 20, headH + rowH + 2);
                    Assert.Equal(new[] { 1 }, newSelection);
                    Assert.Equal(2, table.SelectedItems.Single().Tag);

                    // A click on the Distance header sorts ascending, a second one descending; the summary
                    // row stays last and "Van A" stays selected.
                    int ended = 0;
                    table.EndSort += (s, e) => ended++;
                    Click(table, 160, headH / 2);
                    Assert.Equal(new object[] { 2, 3, 1, null }, Tags(table));
                    Assert.Equal(SortOrder.Ascending, table.ColumnModel.Columns[1].SortOrder);
                    Assert.Equal(2, table.SelectedItems.Single().Tag);
                    Click(table, 160, headH / 2);
                    Assert.Equal(new object[] { 1, 3, 2, null }, Tags(table));
                    Assert.Equal(2, ended);
                    Assert.Equal(new[] { 2 }, table.SelectedIndicies);
                }
            }
            finally { SynchronizationContext.SetSynchronizationContext(null); }
        }

        sealed class UiThreadContext : SynchronizationContext
        {
            readonly System.Collections.Concurrent.ConcurrentQueue<Action> posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();
            public override void Post(SendOrPostCallback d, object state) { posted.Enqueue(() => d(state)); }
            public void RunPosted() { Action a; while (posted.TryDequeue(out a)) a(); }
        }

        static object[] Tags(Table table)
        {
            return table.TableModel.Rows.Cast<Row>().Select(r => r.Tag).ToArray();
        }

        // A left click as the control receives it: button down, then up, at a client point.
        static void Click(Control c, int x, int y)
        {
            var e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }
    }
}
