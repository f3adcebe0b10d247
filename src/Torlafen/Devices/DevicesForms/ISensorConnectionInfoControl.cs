/*
 * Contract for controls that edit, fill, clear and enable sensor connection info.
 */
namespace Torlafen.Devices.DevicesForms
{
	internal interface ISensorConnectionInfoControl
	{
		bool Enabled { get; set; }

		SensorConnectionInfo GetConnectionInfo();

		void SetConnectionInfo(SensorConnectionInfo connectionInfo);

		void ResetContent();
	}
}
