/*
 * One parameter cell: display text, numeric CompareValue, error flag and colour, black by default
 * and chocolate once marked virtual.
 */
using System.Drawing;

namespace Torlafen.Service.Devices
{
	public class FrameParameterViewItem
	{
		public string Value { get; set; }
		public Color MarkColor { get; set; }
		public bool IsNaN { get; set; }
		public long CompareValue { get; set; }
		public bool IsVirtual
		{
			set
			{
				if(value)
					MarkColor = Color.Chocolate;
			}
		}

		public FrameParameterViewItem()
		{
			MarkColor = Color.Black;
		}
	}
}
