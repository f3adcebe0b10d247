using System.Drawing;

namespace Torlafen.Kernel.Properties
{
    /// <summary>
    /// The kernel's resources. The images are blank placeholders of the pictures' sizes (the
    /// product's artwork is not in the source). RegInfo is the schema of the organisational units'
    /// extra registration fields (XMLControlsCreate): one schema type, active, whose Reading,
    /// Editing and Info schemas define no fields yet.
    /// </summary>
    public static class Resources
    {
        public static Bitmap LogoTT_sm32 { get { return new Bitmap(32, 32); } }

        public static Bitmap ConfirmShield64 { get { return new Bitmap(64, 64); } }

        public static Bitmap ErrorShield64 { get { return new Bitmap(64, 64); } }

        public static Bitmap InfoShield64a { get { return new Bitmap(64, 64); } }

        public static Bitmap OKShield64 { get { return new Bitmap(64, 64); } }

        public static Bitmap WarningShield64 { get { return new Bitmap(64, 64); } }

        public static string RegInfo
        {
            get
            {
                return "<XMLCtrls>"
                     + "<config><activeSchema id=\"1\" /></config>"
                     + "<schemaType id=\"1\">"
                     + "<Schema name=\"Reading\" />"
                     + "<Schema name=\"Editing\" />"
                     + "<Schema name=\"Info\" />"
                     + "</schemaType>"
                     + "</XMLCtrls>";
            }
        }
    }
}
