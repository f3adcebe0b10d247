using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.FuelAgregationDefs;
using Torlafen.Devices;
using TorlafenDB = Torlafen.Devices.TorlafenDB;
using CanDB = Torlafen.Devices.CanDB;
using Torlafen.EventAgregationDefs;
using System.Xml.Serialization;
using MIDDB = Torlafen.DAL.MID.DB;
using Torlafen.Devices.Base;
using Torlafen.Web;
using Torlafen.DataChart.Sensors;

namespace Torlafen.Service
{
	internal enum AggChangeType
	{
		AddNew,
		Continue,
		Update
	};

	/// <summary>
	/// Unknown is first, so it is the default value of an unassigned FuelSensorType.
	/// </summary>
	internal enum FuelSensorType
	{
		Unknown,
		Probe,
		Swimmer,
		CAN
	};

}
