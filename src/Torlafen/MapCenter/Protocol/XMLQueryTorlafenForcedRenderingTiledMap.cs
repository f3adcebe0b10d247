/*
 * Defines the forced-rendering tiled map query and answer as the render tiled map query and answer
 * under another name and QueryType. All loading and saving comes from those base classes through
 * their internal constructors.
 */
using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    public class XmlQueryTorlafenForcedRenderingTiledMap : XMLQueryTorlafenRenderTiledMap
    {
        public XmlQueryTorlafenForcedRenderingTiledMap(): base("TorlafenForcedRenderingTiledMap",QueryType.TorlafenForcedRenderingTiledMap)
        {
        }
    }

    public class XmlAnswerTorlafenForcedRenderingTiledMap : XMLAnswerTorlafenRenderTiledMap
    {
        public XmlAnswerTorlafenForcedRenderingTiledMap()
            : base("TorlafenForcedRenderingTiledMap", QueryType.TorlafenForcedRenderingTiledMap)
        {
        }
    }
}
