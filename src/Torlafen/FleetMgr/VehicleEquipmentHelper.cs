/*
 * Edits a dictionary of vehicle equipment names for the generic dictionary editor in
 * BaseDictHelper. Each add, modify or delete creates a new BaseVehicleEquipmentWriter holding just
 * the fields that operation needs. FillList reads entries from the VEHICLE_EQUIPMENT cache instead
 * of the writer.
 */
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using System.Data.SqlTypes;
using System.Windows.Forms;

namespace Torlafen.FleetMgr
{
    public class VehicleEquipmentHelper : BaseDictHelper
    {
        /// <summary>
        /// A name may be at most 30 characters long.
        /// </summary>
        public override int MaxLength
        {
            get
            {
                return 30;
            }
        }

        /// <summary>
        /// Reports success unless AddRecord returns SqlStmt.NullInt.
        /// </summary>
        public override bool SaveValue(string value)
        {
            return new BaseVehicleEquipmentWriter
            {
                Name = value
            }.AddRecord() != SqlStmt.NullInt;
        }

        public override bool ModValue(int id, string value)
        {
            return new BaseVehicleEquipmentWriter
            {
                IdEquipment = id,
                Name = value
            }.ModRecord();
        }

        public override bool DelValue(int id)
        {
            return new BaseVehicleEquipmentWriter
            {
                IdEquipment = id
            }.DelRecord();
        }

        /// <summary>
        /// Does nothing when the cache is missing or is not a VehicleEquipmentCache. The list is
        /// not cleared, so rows are appended to any already present.
        /// </summary>
        public override void FillList(ListView list)
        {
            VehicleEquipmentCache vehicleEquipmentCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.VEHICLE_EQUIPMENT) as VehicleEquipmentCache;
            if (vehicleEquipmentCache == null)
            {
                return;
            }
            // The first column is a running number starting at 1. The record's Index goes in Tag,
            // which is the id ModValue and DelValue need.
            int num = 1;
            foreach (VehicleEquipmentObj item in vehicleEquipmentCache.Items)
            {
                ListViewItem listViewItem = list.Items.Add(new ListViewItem(num.ToString()));
                listViewItem.SubItems.Add(item.Name);
                listViewItem.Tag = item.Index;
                num++;
            }
        }
    }
}
