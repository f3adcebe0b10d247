/*
 * Shows a fixed embedded image resource and resizes itself to the image's size.
 */
namespace Torlafen.Kernel {
	public class LogoTTsmall : System.Windows.Forms.PictureBox {
		public LogoTTsmall() {
			this.Image = global::Torlafen.Kernel.Properties.Resources.LogoTT_sm32;
			this.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		}
	}
}
