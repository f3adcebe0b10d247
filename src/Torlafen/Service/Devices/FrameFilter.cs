/*
 * Chooses frames to show: a frame passes if any set flag or listed frame-type id matches it.
 */
using System.Collections.Generic;

namespace Torlafen.Service.Devices
{
	public class FrameFilter
	{
		public bool AllFrames { get; set; }
		public bool ReceivedFromDevice { get; set; }
		public bool SentToDevice { get; set; }
		public HashSet<int> CustomFrames { get; }

		public FrameFilter()
		{
			CustomFrames = new HashSet<int>();
		}
	}
}
