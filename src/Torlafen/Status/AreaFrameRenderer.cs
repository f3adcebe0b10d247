using Torlafen.MapControl;

namespace Torlafen.Status
{
    /// <summary>
    /// Frame of an area shown on the status map: the one-line frame of SimpleFrameRenderer with
    /// the area's name.
    /// </summary>
    internal class AreaFrameRenderer : SimpleFrameRenderer
    {
        public AreaFrameRenderer(MapObject ob)
            : base(ob)
        {
        }
    }
}
