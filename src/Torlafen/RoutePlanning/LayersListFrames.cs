using Torlafen.MapControl;

namespace Torlafen.RoutePlanning
{
	/// <summary>
	/// Frame mode of the planner's map objects: RoutePlanFrameRenderer draws each object by the
	/// EFrameTypeRoutePlan held in its Tag, so a new mode is set on every object that holds one.
	/// </summary>
	public static class LayersListFrames
	{
		public static void SetTags(this LayersList layers, EFrameTypeRoutePlan frameType)
		{
			foreach (Layer l in layers)
				foreach (MapObject o in l)
					if (o.Tag is EFrameTypeRoutePlan)
						o.Tag = frameType;
		}
	}
}
