/*
 * Runs the area and area tag code against a SQL Server database from SqlServerFixture and checks
 * every effect by querying the tables directly. The constructor points the AGS connection manager
 * at the fixture's database, then builds the cache connection and the cache manager over it, in
 * that order. Dispose clears those statics and calls CloseAll so the next test starts from the
 * same state. Scalar is the read path for every assertion, and NewArea builds unsaved areas that
 * the tests then store with Save.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.TrackAreas;
using Xunit;

namespace Torlafen.Tests.Areas
{
    /// <summary>
    /// Geofences (parts 020 and 021) against the SQL stand-in loaded with db/ (db/020_Areas.sql):
    /// the program's state after login is set up as FormConnect leaves it, areas are stored
    /// through BaseArea as FormClientAreasMap.SaveArea does, and tags through the tags dictionary
    /// helper that MainForm's menu hands to FormDict.
    /// </summary>
    public class AreasTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        /// <summary>
        /// Kept to build connection strings for the checking queries and to switch back to the
        /// fixture's database after a test points AGS elsewhere.
        /// </summary>
        readonly SqlServerFixture mSql;

        public AreasTests(SqlServerFixture sql)
        {
            mSql = sql;
            // The connection string is set first so that the cache connection fetched next comes
            // from this database.
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
        }

        public void Dispose()
        {
            // Undoes what the constructor set on the shared AGS statics, so one test's cache
            // manager or connection cannot reach the next test.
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

        /// <summary>
        /// Info is derived from the name and Tolerance is fixed at 0.1. Points are kept in the
        /// order given, so a three-point polygon is expected to store three AreaPoints rows.
        /// </summary>
        static BaseArea NewArea(AreaTypes type, string name, params LonLat[] points)
        {
            var ba = new BaseArea { AreaType = type, Name = name, Info = name + " info", Tolerance = 0.1 };
            ba.PointList.AddRange(points);
            return ba;
        }

        [Fact]
        public void AreaIsAddedEditedColouredArchivedRestoredAndDeleted()
        {
            // The tag is created first so that its id, read back by name, can be attached to the
            // polygon before it is saved.
            var tags = new TagsAreasHelper();
            Assert.True(tags.SaveValue("Depots"));
            int idTag = Convert.ToInt32(Scalar("SELECT idAreaTag FROM AreaTags WHERE name = 'Depots'"));

            BaseArea polygon = NewArea(AreaTypes.Polygon, "Yard", new LonLat(21.0, 52.0), new LonLat(21.1, 52.0), new LonLat(21.1, 52.1));
            polygon.TagsList.Add(idTag);
            // Save returns the new idArea, which keys all the point and tag relation checks below.
            int id = polygon.Save();
            Assert.Equal(3, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AreaPoints WHERE idArea = @id", id)));
            Assert.Equal(idTag, Convert.ToInt32(Scalar("SELECT idAreaTag FROM RelTagsAreas WHERE idArea = @id", id)));
            int idLine = NewArea(AreaTypes.Polyline, "Road", new LonLat(20.0, 51.0), new LonLat(20.5, 51.5)).Save();
            // A circle is stored as its two given points, which the point count below confirms.
            int idCircle = NewArea(AreaTypes.Circle, "Stop", new LonLat(19.0, 50.0), new LonLat(19.01, 50.0)).Save();
            Assert.Equal((int)AreaTypes.Polyline, Convert.ToInt32(Scalar("SELECT idAreaType FROM Areas WHERE idArea = @id", idLine)));
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AreaPoints WHERE idArea = @id", idCircle)));

            // Editing rewrites the points and tags in one transaction.
            polygon.Name = "Yard 2";
            polygon.PointList.Add(new LonLat(21.0, 52.1));
            polygon.TagsList.Clear();
            // The point count going from 3 to 4 (not 3 + 4 = 7), and the cleared TagsList leaving
            // no relation rows, show that Mod replaces the old rows rather than appending to them.
            Assert.True(polygon.Mod());
            // Trim allows for trailing padding in the stored name.
            Assert.Equal("Yard 2", ((string)Scalar("SELECT name FROM Areas WHERE idArea = @id", id)).Trim());
            Assert.Equal(4, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AreaPoints WHERE idArea = @id", id)));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM RelTagsAreas WHERE idArea = @id", id)));

            Assert.True(polygon.ModAreaColor(Color.Red));
            // The colour is stored as its ARGB integer, and passing null sets the column back to
            // NULL.
            Assert.Equal(Color.Red.ToArgb(), Convert.ToInt32(Scalar("SELECT color FROM Areas WHERE idArea = @id", id)));
            Assert.True(polygon.ModAreaColor(null));
            Assert.Equal(DBNull.Value, Scalar("SELECT color FROM Areas WHERE idArea = @id", id));

            // Archiving writes 1, while restoring writes NULL rather than 0, as the next check
            // expects.
            Assert.True(polygon.ArchiveRestoreArea(true, false));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT archived FROM Areas WHERE idArea = @id", id)));
            Assert.True(polygon.ArchiveRestoreArea(false, false));
            Assert.Equal(DBNull.Value, Scalar("SELECT archived FROM Areas WHERE idArea = @id", id));

            // Delete removes the area's points as well as the area row.
            Assert.True(polygon.Delete(false));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Areas WHERE idArea = @id", id)));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AreaPoints WHERE idArea = @id", id)));
        }

        [Fact]
        public void AreaDeleteFailingForAnotherReasonThanHistoryShowsTheServersError()
        {
            // The area is saved while AGS still points at the fixture's database, so the row is
            // there to check after the refused delete.
            int id = NewArea(AreaTypes.Circle, "Gate", new LonLat(18.0, 49.0), new LonLat(18.01, 49.0)).Save();
            // A localizer is set before the delete because the error message window is shown
            // during it.
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // A database without the zone procedures: the server refuses the delete with an error
            // that is no reference from history.
            AGS.SqlConnMgr.CloseAll();
            AGS.SqlConnMgr.ConnectionString = mSql.ConnectionString(database: "FuelKnowledgeBase");
            var shown = new List<string>();
            var answered = new HashSet<FormMessage>();
            // The WinForms timer ticks inside the modal loop that the failing Delete(true) opens.
            // Each tick closes every visible FormMessage with OK, and the answered set makes sure
            // each message's text is recorded only once, even if the window is still open on the
            // next tick.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (FormMessage m in Application.OpenForms.OfType<FormMessage>().Where(x => x.Visible).ToList())
                {
                    if (answered.Add(m))
                        shown.Add(m.LabelMessage.Text);
                    m.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try
            {
                // The delete is refused and returns false, after the message window has been
                // answered.
                Assert.False(new BaseArea { IdArea = id }.Delete(true));
            }
            finally
            {
                // Restored in finally so that a failed assertion cannot leave later tests pointed
                // at the other database.
                timer.Dispose();
                AGS.SqlConnMgr.CloseAll();
                AGS.SqlConnMgr.ConnectionString = mSql.ConnectionString();
            }
            // Exactly one message was shown and it carries the server's text naming delAreas. The
            // area row is still on the main database.
            Assert.Contains("delAreas", Assert.Single(shown));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Areas WHERE idArea = @id", id)));
        }

        [Fact]
        public void AreaTagsDictionaryAddsRenamesListsAndDeletes()
        {
            var helper = new TagsAreasHelper();
            Assert.True(helper.SaveValue("Customers"));
            // MAX takes the newest tag as the one just saved.
            int id = Convert.ToInt32(Scalar("SELECT MAX(idAreaTag) FROM AreaTags"));
            Assert.True(helper.ModValue(id, "Clients"));

            var list = new ListView();
            // The tags cache is refreshed before FillList so the list is filled after the rename
            // rather than from an older cached copy.
            AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.AreaTagsDict, FentaTo.CacheRefreshType.Refresh);
            helper.FillList(list);
            // Each item carries the tag id in Tag and the name in its second column.
            Assert.Contains(list.Items.Cast<ListViewItem>(), i => (int)i.Tag == id && i.SubItems[1].Text == "Clients");

            Assert.True(helper.DelValue(id));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AreaTags WHERE idAreaTag = @id", id)));
        }
    }
}
