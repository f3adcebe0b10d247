namespace Torlafen.SharedObj.VT300
{
    /// <summary>Content of the VT300 frames that set or report a flag (power, settings): no location.</summary>
    public class VT300Flag
    {
        /// <summary>The frame's body as it came.</summary>
        public byte[] Value;
    }
}
