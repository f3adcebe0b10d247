using Torlafen.MapControl;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Frame of an event, alarm or area on the AP_PO map: the one-line frame of
    /// SimpleFrameRenderer with the object's CarRefNr (the event or alarm name) or description.
    /// </summary>
    internal class AreaFrameRenderer : SimpleFrameRenderer
    {
        public AreaFrameRenderer(MapObject ob)
            : base(ob)
        {
        }
    }
}
