/*
 * Holds the single GDI+ device context that renderers attach a Graphics to before drawing.
 */
using GFramework;
using GFramework.View.Text;

namespace Torlafen.Kernel
{
	public static class Globals
	{
		public static readonly GGdiPlusDeviceContext GdiPlusDevice;

		static Globals()
		{
			GdiPlusDevice = new GGdiPlusDeviceContext();
		}
	}
}
