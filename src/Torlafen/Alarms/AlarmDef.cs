/*
 * Plain holder for one AlarmTypes row, filled by BaseAlarmTypeRead.Read() and read by the factory.
 */
using Torlafen.DataTypes;
using System.Data.SqlTypes;
using Torlafen.DBTools;

namespace Torlafen.Alarms
{
	/// <summary>
	/// Alarm definition.
	/// </summary>
	public class AlarmDef
	{
		public string Name { get; set; }		
		public string Symbol { get; set; }		
		public int IdAlarmType { get; set; }
		public ETypeGroup TypeGroup { get; set; }
	}
}
