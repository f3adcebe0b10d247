/*
 * Helper for the DictVehicleOwner dictionary, allowing names of up to 30 characters and filling
 * its list from the vehicle owner cache.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using System.Windows.Forms;

namespace Torlafen.BaseForms
{
	/// <summary>
	/// Summary description for VehicleOwnerHelper.
	/// </summary>
	public class VehicleOwnerHelper : BaseDictHelper
	{
		public VehicleOwnerHelper() : base()
		{
			DictName = "DictVehicleOwner";
		}
		
		public override int MaxLength
		{
			get
			{
				return 30;
			}
		}

		/// <summary>
		/// Appends rows numbered 1, 2, 3 and so on, with Name as a subitem and Index in Tag. Does
		/// nothing if the cache is missing or of another type.
		/// </summary>
		public override void FillList(ListView list)
		{
			DictVehicleOwnerCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.DictVehicleOwner) as DictVehicleOwnerCache;
			if (cache == null)
				return;

			int i = 1;
			foreach (DictVehicleOwnerObj obj in cache.Items)
			{
				ListViewItem item = list.Items.Add(new ListViewItem(i.ToString()));
				item.SubItems.Add(obj.Name);
				item.Tag = obj.Index;
				i++;
			}
		}
	}
}
