using Torlafen.DataTypes;
using Torlafen.Service.Devices;

namespace Torlafen.Service
{
	/// <summary>
	/// The frame view models by device type, as the device list sends the types to this window
	/// (iTek, iTek V2 and Teltonika).
	/// </summary>
	public partial class FRMDeviceFrames
	{
		static partial void CreateViewModel(DeviceType type, ref IFrameViewModel viewModel)
		{
			switch (type)
			{
				case DeviceType.iTek:
					viewModel = new ITekFrameViewModel();
					break;
				case DeviceType.ITekV2:
					viewModel = new ITek20FrameViewModel();
					break;
				case DeviceType.Teltonika:
					viewModel = new FmbFramesViewModel();
					break;
			}
		}
	}
}
