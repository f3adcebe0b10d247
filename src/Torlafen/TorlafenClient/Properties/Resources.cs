using System.Drawing;

namespace Torlafen.TorlafenClient.Properties
{
    /// <summary>
    /// The client program's own images, blank placeholders of the pictures' sizes (the product's
    /// artwork is not in the source).
    /// </summary>
    internal static class Resources
    {
        public static Bitmap LogoTT_sm32 { get { return new Bitmap(32, 32); } }

        public static Bitmap Update { get { return new Bitmap(16, 16); } }

        public static Bitmap Update2 { get { return new Bitmap(16, 16); } }

        public static Bitmap ServerConnectOn { get { return new Bitmap(16, 16); } }

        public static Bitmap ServerConnectOff { get { return new Bitmap(16, 16); } }
    }
}
