using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Torlafen.DataTypes;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Devices
{
    /// <summary>
    /// The device list (CommonComp.DeviceList.RefreshList, which selects with OUTER APPLY) of
    /// FListDevices as the Devices module opens it.
    /// </summary>
    [Collection("SqlServer")]
    public class DeviceListTests : IDisposable
    {
        readonly SqlServerFixture mSql;

        public DeviceListTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
        }

        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.SqlConnMgr.CloseAll();
        }

        int Scalar(string sql)
        {
            using (var c = new System.Data.SqlClient.SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToInt32(new System.Data.SqlClient.SqlCommand(sql, c).ExecuteScalar());
            }
        }

        [Fact]
        public void DeviceListShowsTheSavedDeviceAndTheVehicleOfALinkedOne()
        {
            var dev = new BaseDevicesSave { SerialNR = "351000000000094", GlobalTypeID = (int)DeviceType.Teltonika, Subtype = 2 };
            Assert.NotEqual(-1, dev.Save());
            // A second device whose sensor feeds a parameter of a vehicle (two parameters: one row still).
            var linked = new BaseDevicesSave { SerialNR = "351000000000095", GlobalTypeID = (int)DeviceType.Teltonika, Subtype = 2 };
            int idLinked = linked.Save();
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 9401  ', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int sensor = Scalar("INSERT INTO Sensors (name, idSensorType) VALUES ('s', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO SensorDeviceR (idSensor, idDevice, connInfo) VALUES (" + sensor + ", " + idLinked + ", '<c/>'); " +
                "INSERT INTO Parameters (name, idParamType, idMeasureObject, idSensor) VALUES ('a', 1, " + mo + ", " + sensor + "); " +
                "INSERT INTO Parameters (name, idParamType, idMeasureObject, idSensor) VALUES ('b', 2, " + mo + ", " + sensor + "); SELECT 1");
            FormInfo info = MInf.ModInfo.Forms.Find(i => i.UniqName == "FListDevices");
            bool isNew;
            using (var f = (FListDevices)MInf.ModInfo.FormFactory(info, out isNew))
            {
                Assert.True(f.InitContent());
                var list = (Torlafen.CommonComp.DeviceList)typeof(FListDevices).GetField("DevicesList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                var rows = list.TableModel.Rows.Cast<global::XPTable.Models.Row>().ToList();
                Assert.Contains(rows, r => r.Cells[1].Text.Contains("351000000000094"));
                var row = Assert.Single(rows, r => r.Cells[1].Text.Contains("351000000000095"));
                Assert.Contains(": KR 9401</font>", row.Cells[1].Text);
                f.Close();
            }
        }
    }
}
