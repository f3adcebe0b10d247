/*
 * Helper for the DictVehicleGroup dictionary, allowing names of up to 200 characters and filling
 * its list from the vehicle group cache.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using System.Windows.Forms;

namespace Torlafen.BaseForms
{
	/// <summary>
	/// Summary description for VehicleGroupHelper.
	/// </summary>
	public class VehicleGroupHelper : BaseDictHelper
	{
		public VehicleGroupHelper():base()
		{
			DictName = "DictVehicleGroup";
		}
		
		public override int MaxLength
		{
			get
			{
				return 200;
			}
		}

		/// <summary>
		/// Appends rows numbered 1, 2, 3 and so on, with Name as a subitem and Index in Tag. Does
		/// nothing if the cache is missing or of another type.
		/// </summary>
		public override void FillList(ListView list)
		{
			DictVehicleGroupCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.DictVehicleGroup) as DictVehicleGroupCache;
			if (cache == null)
				return;

			int i = 1;
			foreach (DictVehicleGroupObj obj in cache.Items)
			{
				ListViewItem item = list.Items.Add(new ListViewItem(i.ToString()));
				item.SubItems.Add(obj.Name);
				item.Tag = obj.Index;
				i++;
			}
		}
	}
}
