using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Tests.Kernel;
using Xunit;

namespace Torlafen.Tests.RoutePlanning
{
    /// <summary>
    /// The import wizards' source pages reading CSV/TXT files as their Add button hands them over
    /// (LoadFiles with the chosen names): Privibex orders (PrivibexImportSourceCanv) and Sollenia
    /// routes (ImportSourceCanv).
    /// </summary>
    public class RoutePlanningImportTests : IDisposable
    {
        readonly string mDir = Path.Combine(Path.GetTempPath(), "rpimport-" + Guid.NewGuid().ToString("N"));

        public RoutePlanningImportTests()
        {
            Directory.CreateDirectory(mDir);
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
        }

        public void Dispose()
        {
            try { Directory.Delete(mDir, true); } catch (IOException) { }
        }

        string Csv(string name, params string[] lines)
        {
            string path = Path.Combine(mDir, name);
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }

        static string Row(string sep, int fields, string prefix)
        {
            var f = new string[fields];
            for (int i = 0; i < fields; i++)
                f[i] = prefix + i;
            return string.Join(sep, f);
        }

        [Fact]
        public void OrderFilesAreCheckedRowByRow()
        {
            string good = Csv("good.csv", Row(";", 13, "H"), Row(";", 13, "a"), "\"Krakow; Rynek\";" + Row(";", 12, "b"));
            // The third record has too few fields: the file is an error, the record before it stays.
            string bad = Csv("bad.csv", Row("\t", 13, "H"), Row("\t", 13, "a"), Row("\t", 5, "b"), Row("\t", 13, "c"));
            // A header of fewer than 13 columns is an error of its own.
            string narrow = Csv("narrow.csv", Row(",", 5, "H"), Row(",", 5, "a"));

            Type t = typeof(Torlafen.RoutePlanning.RPlanDataSource).Assembly.GetType("Torlafen.RoutePlanning.Privibex.PrivibexImportSourceCanv", true);
            using (var canv = (UserControl)Activator.CreateInstance(t, true))
            {
                t.GetMethod("Init").Invoke(canv, null);
                t.GetMethod("LoadFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canv, new object[] { new[] { good, bad, narrow, good } });

                var list = (ListView)t.GetField("LvFiles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(canv);
                // The second choice of the same file is skipped.
                Assert.Equal(3, list.Items.Count);
                // Image index = state: 0 ok, 2 error; columns and records (the header not counted).
                Assert.Equal(new[] { "13", "2" }, new[] { list.Items[0].SubItems[1].Text, list.Items[0].SubItems[2].Text });
                Assert.Equal(0, list.Items[0].ImageIndex);
                Assert.Equal(2, list.Items[1].ImageIndex);
                Assert.Equal("1", list.Items[1].SubItems[2].Text);
                Assert.Equal(2, list.Items[2].ImageIndex);
            }
        }

        [Fact]
        public void SolleniaRouteFilesAreMergedUpToTheFirstBadOne()
        {
            string first = Csv("r1.csv", Row(";", 14, "H"), Row(";", 14, "a"), Row(";", 14, "b"));
            string second = Csv("r2.txt", Row("\t", 14, "H"), Row("\t", 14, "c"));
            // A row of other width: the file is an error; one of 5 columns is not compatible.
            string bad = Csv("r3.csv", Row(";", 14, "H"), Row(";", 13, "d"));
            string narrow = Csv("r4.csv", Row(";", 5, "H"), Row(";", 5, "e"));

            Type t = typeof(Torlafen.RoutePlanning.RPlanDataSource).Assembly.GetType("Torlafen.RoutePlanning.Sollenia.ImportSourceCanv", true);
            using (var canv = (UserControl)Activator.CreateInstance(t, true))
            {
                t.GetMethod("Init").Invoke(canv, null);
                t.GetMethod("LoadFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canv, new object[] { new[] { first, second, bad, narrow } });
                var list = (ListView)t.GetField("LvFiles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(canv);
                // Image index = state: 0 ok, 1 not compatible, 2 error.
                Assert.Equal(new[] { 0, 0, 2, 1 }, list.Items.Cast<ListViewItem>().Select(i => i.ImageIndex).ToArray());

                // One header, then the records of the files before the bad one (the question
                // whether to go on is answered OK).
                var values = new List<List<string>>();
                Torlafen.Kernel.TorlafenMessageBox.NoShow = true;
                try
                {
                    Assert.True((bool)t.GetMethod("ReadData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canv, new object[] { values }));
                }
                finally
                {
                    Torlafen.Kernel.TorlafenMessageBox.NoShow = false;
                }
                Assert.Equal(new[] { "H0", "a0", "b0", "c0" }, values.Select(v => v[0]).ToArray());
            }
        }

        [Fact]
        public void PrivibexOrdersArePastedFromTheClipboard()
        {
            Type t = typeof(Torlafen.RoutePlanning.RPlanDataSource).Assembly.GetType("Torlafen.RoutePlanning.Privibex.PrivibexImportSourceCanv", true);
            using (var canv = (UserControl)Activator.CreateInstance(t, true))
            {
                t.GetMethod("Init").Invoke(canv, null);
                // Rows copied from a spreadsheet: tab separated, header first, each line ended.
                Clipboard.SetText(string.Join("\r\n", Row("\t", 13, "H"), Row("\t", 13, "a"), Row("\t", 14, "b")) + "\r\n");
                t.GetMethod("BtnClipboard_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canv, new object[] { canv, EventArgs.Empty });
                Assert.Equal("Ok", ((Control)t.GetField("LState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(canv)).Text);

                // The clipboard chosen as the source: the header and both records go on.
                ((ComboBox)t.GetField("CBoxSorce", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(canv)).SelectedIndex = 0;
                var values = new List<List<string>>();
                Assert.True((bool)t.GetMethod("ReadData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canv, new object[] { values }));
                Assert.Equal(new[] { "H0", "a0", "b0" }, values.Select(v => v[0]).ToArray());
                Assert.Equal("b13", values[2][13]);

                // A paste of the header alone is refused.
                Clipboard.SetText(Row("\t", 13, "H") + "\r\n");
                t.GetMethod("BtnClipboard_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canv, new object[] { canv, EventArgs.Empty });
                Torlafen.Kernel.TorlafenMessageBox.NoShow = true;
                try
                {
                    Assert.False((bool)t.GetMethod("ReadData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canv, new object[] { values }));
                }
                finally
                {
                    Torlafen.Kernel.TorlafenMessageBox.NoShow = false;
                }
            }
        }

        [Fact]
        public void AnOrderFileWhoseLastRecordEndsWithoutALineBreakIsReadWhole()
        {
            string path = Path.Combine(mDir, "last.csv");
            File.WriteAllText(path, string.Join("\r\n", Row(";", 13, "H"), Row(";", 13, "a"), Row(";", 13, "b")));

            Type t = typeof(Torlafen.RoutePlanning.RPlanDataSource).Assembly.GetType("Torlafen.RoutePlanning.Privibex.PrivibexImportSourceCanv", true);
            using (var canv = (UserControl)Activator.CreateInstance(t, true))
            {
                t.GetMethod("Init").Invoke(canv, null);
                t.GetMethod("LoadFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canv, new object[] { new[] { path } });
                var list = (ListView)t.GetField("LvFiles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(canv);
                // The file is ok with both records, the last one included.
                Assert.Equal(0, list.Items[0].ImageIndex);
                Assert.Equal("2", list.Items[0].SubItems[2].Text);
            }
        }
    }
}
