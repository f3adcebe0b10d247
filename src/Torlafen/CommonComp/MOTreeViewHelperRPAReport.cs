/*
 * Narrows the measure-object leaves to objects with VehicleGPS set, keeping the same owner and
 * archived filters as its parent helper; the unit tree itself is built by the base classes.
 */
using System.Windows.Forms;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;

namespace Torlafen.CommonComp
{
	public class MOTreeViewHelperRPAReport : MOTreeViewHelper
	{
		public MOTreeViewHelperRPAReport() : base() { }

		protected override void AddOtherObjects(TreeNode parent, int idOwner)
		{
			MeasureObjectsCache mc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MEASOBJECTS, CacheRefreshType.ToUpdate) as MeasureObjectsCache;
			if (mc == null) return;
			foreach (MeasureObjectObj mo in mc.Items)
			{
				if (mo.IdOwner == idOwner)
				{
					if (mo.IsArchived && !mShowArchived)
						continue;
					if (!mo.IsArchived && mOnlyArchived)
						continue;
					if (!mo.VehicleGPS) continue;
					AddMeasureObject(mo, parent);
				}
			}
		}
	}
}
