/*
 * Holds one frame for display: a from-device flag, the raw frame object, and parameter view items
 * keyed by full parameter key.
 */
using System.Collections.Generic;

namespace Torlafen.Service.Devices
{
	public class FrameViewItem
	{
        public bool FromDevice { get; set; }

        public Dictionary<ParameterFullKey, FrameParameterViewItem> Parameters { get; }

        public object FrameData { get; set; }

        public FrameViewItem()
        {
            Parameters = new Dictionary<ParameterFullKey, FrameParameterViewItem>();
        }

    }
}
