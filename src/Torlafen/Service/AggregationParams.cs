using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.FuelAgregationDefs;
using Torlafen.Devices;
using System.Xml.Serialization;
using Torlafen.Devices.Base;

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
		CAN,
		// The knowledge base search: no sensor filter (FGetFromFKB lists Unknown as "All").
		All = Unknown
	};

}
