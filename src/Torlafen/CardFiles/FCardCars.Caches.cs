/*
 * Gives the vehicle card typed access to shared dictionary caches and defines a grid row type that
 * records three visibility flags. Most cache properties ask Torlafen.Kernel.AGS.CacheMgr for the
 * cache of a table enum on every read and cast it with as, so they return null when the manager
 * has no cache of that type. The area and worker caches are instead fetched once and kept in
 * fields, and RefreshAreaCache re-fetches only the area one. DataGridViewRowCar folds its flags
 * into ViewAllRow, which is true only when all three are true.
 */
using System;
using System.Windows.Forms;
using Torlafen.Devices;
using Torlafen.Kernel;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using static Torlafen.Kernel.AGS;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.BaseForms;
using Torlafen.DataTypes;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Карточка транспортного средства
    /// </summary>
    public partial class FCardCars : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        public partial class FCardCaches
        {
            /// <summary>
            /// Holds the area cache after the first AreaCache read. It stays null until then, and
            /// also when the fetched cache is not an AreaCache, in which case the next read fetches
            /// again.
            /// </summary>
            private AreaCache AreaCacheValue;
            /// <summary>
            /// Filled by the first WorkersCache read. No member here resets it, so once fetched the
            /// same worker cache is returned for the life of this object.
            /// </summary>
            private WorkersCache WorkersCacheValue;

            /// <summary>
            /// Not kept in a field, so each read returns whatever cache the manager holds for the
            /// models table at that moment.
            /// </summary>
            public VehicleModelsCache VehicleModelsCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.Models.Enum) as VehicleModelsCache;
                }
            }
            public DictEuroNormCache DictEuroNormCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.NormaEuro.Enum) as DictEuroNormCache;
                }
            }
            public DictDriveTypeCache DictDriveTypeCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.Privod.Enum) as DictDriveTypeCache;
                }
            }
            public DictEnvironmentalProtectionCache DictEnvironmentalProtectionCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictEcologyClass.Enum) as DictEnvironmentalProtectionCache;
                }
            }
            public DictCarBodyCache DictCarBodyCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictBodyType.Enum) as DictCarBodyCache;
                }
            }
            public VehicleTypeCache VehicleTypeCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.VehicleType.Enum) as VehicleTypeCache;
                }
            }
            public DictVehicleGroupCache DictVehicleGroupCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictVehicleGroup.Enum) as DictVehicleGroupCache;
                }
            }
            public TradeMarksCache TradeMarksCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.Marks.Enum) as TradeMarksCache;
                }
            }
            public DictVehicleSubTypeCache DictVehicleSubTypeCache
            {
                get
                {
                    // Reads the DictPrizVedaGroup table, and the nested level below reads
                    // DictPrizVedaPodGroup, so the property names and the table names differ.
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictPrizVedaGroup.Enum) as DictVehicleSubTypeCache;
                }
            }
            public DictVehicleSubSubTypeCache DictVehicleSubSubTypeCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictPrizVedaPodGroup.Enum) as DictVehicleSubSubTypeCache;
                }
            }
            public DictRentFromCache DictRentFromCache
            {
                get
                {
                    // The rent source and target caches come from the DictCurrencyFrom and
                    // DictCurrencyTo tables.
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictCurrencyFrom.Enum) as DictRentFromCache;
                }
            }
            public DictRentToCache DictRentToCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictCurrencyTo.Enum) as DictRentToCache;
                }
            }
            public DictMPKCache DictMPKCache
            {
                get
                {
                    // The MPK cache comes from the DictTripCategory table, and the owner cache
                    // below comes from DictTTKind.
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictTripCategory.Enum) as DictMPKCache;
                }
            }
            public DictVehicleOwnerCache DictVehicleOwnerCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictTTKind.Enum) as DictVehicleOwnerCache;
                }
            }
            public DictFKAccountCache DictFKAccountCache
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictFKAccount.Enum) as DictFKAccountCache;
                }
            }
            public VehicleEquipmentCache VehicleEquipment
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictEquipment.Enum) as VehicleEquipmentCache;
                }
            }
            public DictAditionalDevicesCache AdditionalDevices
            {
                get
                {
                    return Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.DictAdditionalDevice.Enum) as DictAditionalDevicesCache;
                }
            }
            public AreaCache AreaCache
            {
                get
                {
                    // The ?? assignment calls the manager only while the field is null. Later
                    // reads return the stored cache, so a newer cache in the manager is not seen
                    // until RefreshAreaCache runs.
                    return AreaCacheValue ?? (AreaCacheValue = Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.Area.Enum) as AreaCache);
                }
            }
            public WorkersCache WorkersCache
            {
                get
                {
                    // Follows the same fetch-once pattern as AreaCache, but it has no refresh
                    // method.
                    return WorkersCacheValue ?? (WorkersCacheValue = Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.Worker.Enum) as WorkersCache);
                }
            }

            public void RefreshAreaCache()
            {
                // Overwrites the stored area cache without checking it, so the next AreaCache read
                // returns the manager's current cache. If the cast yields null, AreaCache fetches
                // again on its next read.
                AreaCacheValue = Torlafen.Kernel.AGS.CacheMgr.GetCache(AllTables.Area.Enum) as AreaCache;
            }
        }
    }

    internal class DataGridViewRowCar : DataGridViewRow
    {
        /// <summary>
        /// Every flag starts true, so a new row counts as visible until some filter step sets a
        /// flag to false.
        /// </summary>
        private bool mViewFromFiltr = true;
        private bool mViewFromEmpty = true;
        private bool mViewFromMainFiltr = true;

        public DataGridViewRowCar()
        {
        }
        /// <summary>
        /// True если текущая строка есть в Филтре
        /// </summary>
        public bool ViewFromFiltr
        {
            get { return mViewFromFiltr; }
            set { mViewFromFiltr = value; }
        }

        /// <summary>
        /// True если строка содержит пустые поля
        /// </summary>
        public bool ViewFromEmpty
        {
            get { return mViewFromEmpty; }
            set { mViewFromEmpty = value; }
        }

        /// <summary>
        /// True если строку фильтруем основным фильтром
        /// </summary>
        public bool ViewFromMainFiltr
        {
            get { return mViewFromMainFiltr; }
            set { mViewFromMainFiltr = value; }
        }


        /// <summary>
        /// True - если все ТРУ
        /// </summary>
        public bool ViewAllRow
        {
            // Combines the three flags with AND. For example, a row that passes the main and extra
            // filters but has ViewFromEmpty false stops at the second check and returns false. The
            // order of the checks does not change the result.
            get
            {
                if (!mViewFromFiltr) return false;
                if (!mViewFromEmpty) return false;
                if (!mViewFromMainFiltr) return false;

                return true;
            }
        }
    }
}
