/*
 * Plain holder for one selectable sensor input: its identity, display texts and the connection
 * info used to read it.
 */
namespace Torlafen.Devices.DevicesForms
{
    internal class SensorInputInfo
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Unit { get; set; }

        public string Description { get; set; }

        public string DevSupport { get; set; }

        public SensorConnectionInfo ConnectionInfo { get; set; }
    }
}
