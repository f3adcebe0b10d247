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
    /// The areas window (FormClientAreasMap) from the module's FormFactory, as MainForm.RunFromFormInfo
    /// opens it.
    /// </summary>
    public class AreasWindowTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        readonly SqlServerFixture mSql;
        readonly Configuration mConfig = AGS.Config;

        public AreasWindowTests(SqlServerFixture sql)
        {
            mSql = sql;
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            AGS.Config = new Configuration();
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
        }

        public void Dispose()
        {
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
            AGS.Config = mConfig;
        }

        static BaseArea NewArea(AreaTypes type, string name, params LonLat[] points)
        {
            var ba = new BaseArea { AreaType = type, Name = name, Info = name + " info", Tolerance = 0.1 };
            ba.PointList.AddRange(points);
            return ba;
        }

        [Fact]
        public void AreasWindowListsActiveAreasAndTheArchivedView()
        {
            int idActive = NewArea(AreaTypes.Polygon, "Active", new LonLat(21.0, 52.0), new LonLat(21.1, 52.0), new LonLat(21.1, 52.1)).Save();
            BaseArea archived = NewArea(AreaTypes.Circle, "Old", new LonLat(19.0, 50.0), new LonLat(19.01, 50.0));
            int idArchived = archived.Save();
            Assert.True(archived.ArchiveRestoreArea(true, false));
            AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Areas, FentaTo.CacheRefreshType.Refresh);

            FormInfo fi = MInf.ModInfo.Forms.Find(f => f.UniqName == "FormClientAreasMap");
            bool isNew;
            var form = (FormClientAreasMap)MInf.ModInfo.FormFactory(fi, out isNew);
            try
            {
                Assert.True(isNew);
                Assert.True(form.InitContent());
                var tree = (AreasTreeView)typeof(FormClientAreasMap).GetField("AreasTree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.NotNull(tree.FindNode(idActive));
                Assert.Null(tree.FindNode(idArchived));

                typeof(FormClientAreasMap).GetMethod("BtnShowArchived_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.True(tree.ShowArchived);
                Assert.NotNull(tree.FindNode(idArchived));
                Assert.Null(tree.FindNode(idActive));
            }
            finally
            {
                form.Dispose();
                MInf.ModInfo.RemoveForm(fi);
            }
        }
    }
}
