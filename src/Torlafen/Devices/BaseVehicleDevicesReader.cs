/*
 * Lists vehicles and their devices whose global type is among the requested DeviceType values. It
 * reads distinct rows from ViewMObjectDevices into VehicleDevice items that format themselves for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FentaTo.Log;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
	class VehicleDevice
	{
		public string VehicleName;
		public string RegistrationNr;
		public string SerialNumber;
		public DeviceType DevType;

		/// <summary>
		/// Gives "Van ABC12 : SN7" with a registration and "Van : SN7" when the registration is
		/// empty.
		/// </summary>
		public override string ToString()
		{
			if (RegistrationNr != "")
				return string.Format("{0} {1} : {2}", VehicleName, RegistrationNr, SerialNumber);
			else
				return string.Format("{0} : {1}", VehicleName, SerialNumber);
		}
	}

	class BaseVehicleDevicesReader
	{
		public BaseVehicleDevicesReader()
		{
		}

		public List<VehicleDevice> Read(DeviceType[] types)
		{
			SqlStmt stmt = null;
			List<VehicleDevice> list = null;
			try
			{
				// The IN list is built from the enum numbers using the D format, so types with
				// values 3 and 7 give "3, 7". An empty array produces IN (), which the server
				// rejects, and the method then returns null.
				string inClause = "";
				foreach (DeviceType type in types)
				{
					if (inClause != "") inClause += ", ";
					inClause += type.ToString("D");
				}

				stmt = new SqlStmt(AGS.SqlConn);

				stmt.InitQuery();
				stmt.Append("SELECT DISTINCT MoName, registrationNr, serialNr, globalTypeID ");
				stmt.Append("FROM ViewMObjectDevices ");
				stmt.AppendFormat("WHERE globalTypeID IN ({0})", inClause);
				stmt.PrepareQuery();
				stmt.Execute();

				list = new List<VehicleDevice>();
				// The registration is read with an empty-string default, so ToString can test it
				// against an empty string. All text columns are trimmed as read.
				while (stmt.Read())
				{
					VehicleDevice item = new VehicleDevice();
					item.VehicleName = stmt.GetString(0).Trim();
					item.RegistrationNr = stmt.GetString(1, "").Trim();
					item.SerialNumber = stmt.GetString(2).Trim();
					item.DevType = (DeviceType)stmt.GetInt32(3);
					list.Add(item);
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return null;
			}
			finally
			{
				if (stmt != null) stmt.Close();
			}

			return list;
		}
	}

}
