/*
 * Turns numeric record ids into display names by looking each id up in a typed cache fetched from
 * AGS.CacheMgr. Get picks the lookup method from the element type, and each lookup method follows
 * the same steps: an absent id, a cache that is missing or of another type, or an id not in the
 * cache gives an empty string, and otherwise the cached item's name comes back. Some lookups also
 * reject negative ids. CarAdmin joins a first and last name, and User returns UserName.
 * GetMainOrgUnit walks the org unit parent chain and falls back to text supplied by the caller.
 */
using System;
using System.Data.SqlTypes;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using FentaTo;

namespace Torlafen.Devices
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public static class CacheNameTool
    {
        /// <summary>
        /// Turns an SqlInt32 into an int?, with IsNull becoming null, so both overloads share one
        /// dispatch table.
        /// </summary>
        public static string Get(SqlInt32 id, Type t)
        {
            int? idL = null;
            if (!id.IsNull) idL = id.Value;
            return Get(idL, t);
        }
        /// <summary>
        /// Matches by exact Type equality, so a subclass of a listed type is not matched. A null or
        /// unlisted type returns null rather than "", so a caller can tell "no lookup for this
        /// type" apart from "id not found". MoName and AggregationValues cannot be reached from
        /// here.
        /// </summary>
        public static string Get(int? id, Type t)
        {
            if (t == null) return null;

            // Mark, Model and CarAdmin take SqlInt32, so a null int? becomes SqlInt32.Null. The
            // int branch converts implicitly to SqlInt32, which makes SqlInt32 the type of the
            // whole conditional.
            if (t == typeof(TradeMarkObj)) return Devices.CacheNameTool.Mark(id.HasValue ? id.Value : SqlInt32.Null);
            if (t == typeof(VehicleModelObj)) return Devices.CacheNameTool.Model(id.HasValue ? id.Value : SqlInt32.Null);
            if (t == typeof(DictDriveTypeObj)) return Devices.CacheNameTool.DriveType(id);
            if (t == typeof(DictCarBodyObj)) return Devices.CacheNameTool.CarBody(id);
            if (t == typeof(VehicleTypeObj)) return Devices.CacheNameTool.VehicleType(id);
            if (t == typeof(DictVehicleSubTypeObj)) return Devices.CacheNameTool.VehicleSubType(id);
            if (t == typeof(DictVehicleSubSubTypeObj)) return Devices.CacheNameTool.VehicleSubSubType(id);
            if (t == typeof(DictVehicleGroupObj)) return Devices.CacheNameTool.VehicleGroup(id);
            if (t == typeof(DictVehicleOwnerObj)) return Devices.CacheNameTool.CarOwner(id);
            // OrgUnitObj is resolved through Owner, which reads the CardFiles.Owner cache and
            // rejects negative ids.
            if (t == typeof(OrgUnitObj)) return Devices.CacheNameTool.Owner(id);
            // WorkerCacheObj is resolved through CarAdmin, so the result is "first last" rather
            // than a single Name, and ids of zero or below give "".
            if (t == typeof(WorkerCacheObj)) return Devices.CacheNameTool.CarAdmin(id.HasValue ? id.Value : SqlInt32.Null);
            if (t == typeof(DictEuroNormObj)) return Devices.CacheNameTool.EuroNorm(id);
            if (t == typeof(DictRentFromObj)) return Devices.CacheNameTool.RentFrom(id);
            if (t == typeof(DictRentToObj)) return Devices.CacheNameTool.RentTo(id);
            if (t == typeof(DictMPKObj)) return Devices.CacheNameTool.MPK(id);
            if (t == typeof(VehicleEquipmentObj)) return Devices.CacheNameTool.VehicleEquipment(id);
            if (t == typeof(DictEnvironmentalProtectionObj)) return Devices.CacheNameTool.EnvironmentalProtection(id);
            if (t == typeof(UserCacheObj)) return Devices.CacheNameTool.User(id);
            if (t == typeof(DictAditionalDevicesObj)) return Devices.CacheNameTool.AditionalDevices(id);
            if (t == typeof(DictFKAccountObj)) return Devices.CacheNameTool.FKAccount(id);
            if (t == typeof(AreaObj)) return Devices.CacheNameTool.Area(id);

            return null;
        }

        /// <summary>
        /// Asks for the cache with CacheRefreshType.All, while most lookups here pass no refresh
        /// type.
        /// </summary>
        public static string MoName(int? idMo)
        {
            if (!idMo.HasValue) return "";

            // The "as" cast yields null both when no cache comes back and when it has another
            // type, and either case gives "" instead of an exception.
            MeasureObjectsCache mc = AGS.CacheMgr.GetCache(CardFiles.MeasureObject, CacheRefreshType.All) as MeasureObjectsCache;
            if (mc == null) return "";

            MeasureObjectObj o = mc.TryGetItem(idMo.Value);
            if (o != null) return o.Name;

            return "";
        }

        public static string Mark(SqlInt32 idMark)
        {
            if (idMark.IsNull) return "";

            // The trade-mark cache is requested under CardFiles.WzorcowaArmatura, not under a card
            // file named after trade marks.
            TradeMarksCache c = AGS.CacheMgr.GetCache(CardFiles.WzorcowaArmatura) as TradeMarksCache;
            if (c == null) return "";

            TradeMarkObj o = c.TryGetItem(idMark.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        public static string Model(SqlInt32 idModel)
        {
            if (idModel.IsNull) return "";

            VehicleModelsCache c = AGS.CacheMgr.GetCache(CardFiles.VehicleModels) as VehicleModelsCache;
            if (c == null) return "";

            VehicleModelObj o = c.TryGetItem(idModel.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        public static string DriveType(int? idDriveType)
        {
            if (!idDriveType.HasValue) return "";

            DictDriveTypeCache c = AGS.CacheMgr.GetCache(CardFiles.DictDriveType) as DictDriveTypeCache;
            if (c == null) return "";

            DictDriveTypeObj o = c.TryGetItem(idDriveType.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        public static string CarBody(int? idCarBody)
        {
            if (!idCarBody.HasValue) return "";

            DictCarBodyCache c = AGS.CacheMgr.GetCache(CardFiles.DictCarBody) as DictCarBodyCache;
            if (c == null) return "";

            DictCarBodyObj o = c.TryGetItem(idCarBody.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        public static string VehicleType(int? idVehicleType)
        {
            if (!idVehicleType.HasValue) return "";

            VehicleTypeCache c = AGS.CacheMgr.GetCache(CardFiles.VehicleType) as VehicleTypeCache;
            if (c == null) return "";

            VehicleTypeObj o = c.TryGetItem(idVehicleType.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        public static string VehicleSubType(int? idVehicleSubType)
        {
            if (!idVehicleSubType.HasValue) return "";

            DictVehicleSubTypeCache c = AGS.CacheMgr.GetCache(CardFiles.DictCarSubTypes) as DictVehicleSubTypeCache;
            if (c == null) return "";

            DictVehicleSubTypeObj o = c.TryGetItem(idVehicleSubType.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        public static string VehicleSubSubType(int? idVehicleSubSubType)
        {
            if (!idVehicleSubSubType.HasValue) return "";

            DictVehicleSubSubTypeCache c = AGS.CacheMgr.GetCache(CardFiles.DictCarSubSubTypes) as DictVehicleSubSubTypeCache;
            if (c == null) return "";

            DictVehicleSubSubTypeObj o = c.TryGetItem(idVehicleSubSubType.Value);
            if (o != null) return o.Name;

            return "";
        }

        
        public static string VehicleGroup(int? idVehicleGroup)
        {
            if (!idVehicleGroup.HasValue) return "";

            DictVehicleGroupCache c = AGS.CacheMgr.GetCache(CardFiles.DictCarGroup) as DictVehicleGroupCache;
            if (c == null) return "";

            DictVehicleGroupObj o = c.TryGetItem(idVehicleGroup.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        /// <summary>
        /// Negative ids return "" without touching the cache, while zero is still looked up.
        /// </summary>
        public static string Owner(int? idOwner)
        {
            if (!idOwner.HasValue || idOwner.Value < 0) return "";

            OrgUnitCache c = AGS.CacheMgr.GetCache(CardFiles.Owner) as OrgUnitCache;
            if (c == null) return "";

            OrgUnitObj o = c.TryGetItem(idOwner.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        /// <summary>
        /// Both zero and negative ids are rejected here, and the cache is requested with
        /// CacheRefreshType.Changed.
        /// </summary>
        public static string CarAdmin(SqlInt32 idUser)
        {
            if (idUser.IsNull || idUser.Value <= 0) return "";

            WorkersCache c = AGS.CacheMgr.GetCache(CardFiles.Worker, CacheRefreshType.Changed) as WorkersCache;
            if (c == null) return "";

            WorkerCacheObj o = c.TryGetItem(idUser.Value);
            if (o == null) return "";
            
            // With Name "A" and LastName "B" the result is "A B". String.Format renders a null
            // argument as empty, so a missing last name gives "A ".
            return String.Format("{0} {1}", o.Name, o.LastName);
        }
        
        public static string VehicleEquipment(int? idCarEquipment)
        {
            // Same negative-id guard as Owner: -1 gives "", 0 is looked up.
            if (!idCarEquipment.HasValue || idCarEquipment.Value < 0) return "";

            VehicleEquipmentCache c = AGS.CacheMgr.GetCache(CardFiles.Equipment) as VehicleEquipmentCache;
            if (c == null) return "";

            VehicleEquipmentObj o = c.TryGetItem(idCarEquipment.Value);
            if (o != null) return o.Name;

            return "";
        }

        public static string EuroNorm(int? idEuroNorm)
        {
            if (!idEuroNorm.HasValue) return "";

            DictEuroNormCache c = AGS.CacheMgr.GetCache(CardFiles.EuroNorm) as DictEuroNormCache;
            if (c == null) return "";

            DictEuroNormObj o = c.TryGetItem(idEuroNorm.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        public static string RentFrom(int? idRentFrom)
        {
            if (!idRentFrom.HasValue) return "";

            DictRentFromCache c = AGS.CacheMgr.GetCache(CardFiles.RentFrom) as DictRentFromCache;
            if (c == null) return "";

            DictRentFromObj o = c.TryGetItem(idRentFrom.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        public static string RentTo(int? idRentTo)
        {
            if (!idRentTo.HasValue) return "";

            DictRentToCache c = AGS.CacheMgr.GetCache(CardFiles.RentTo) as DictRentToCache;
            if (c == null) return "";

            DictRentToObj o = c.TryGetItem(idRentTo.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        public static string MPK(int? idMPK)
        {
            if (!idMPK.HasValue) return "";

            DictMPKCache c = AGS.CacheMgr.GetCache(CardFiles.MPK) as DictMPKCache;
            if (c == null) return "";

            DictMPKObj o = c.TryGetItem(idMPK.Value);
            if (o != null) return o.Name;

            return "";
        }

        public static string CarOwner(int? idCarOwner)
        {
            if (!idCarOwner.HasValue) return "";

            DictVehicleOwnerCache c = AGS.CacheMgr.GetCache(CardFiles.DictCarOwner) as DictVehicleOwnerCache;
            if (c == null) return "";

            DictVehicleOwnerObj o = c.TryGetItem(idCarOwner.Value);
            if (o != null) return o.Name;

            return "";
        }

        public static string AditionalDevices(int? idAditionalDevices)
        {
            if (!idAditionalDevices.HasValue) return "";

            DictAditionalDevicesCache c = AGS.CacheMgr.GetCache(CardFiles.DictAdditionalDevices) as DictAditionalDevicesCache;
            if (c == null) return "";

            DictAditionalDevicesObj o = c.TryGetItem(idAditionalDevices.Value);
            if (o != null) return o.Name;

            return "";
        }

        public static string FKAccount(int? idFKAccount)
        {
            if (!idFKAccount.HasValue) return "";

            DictFKAccountCache c = AGS.CacheMgr.GetCache(CardFiles.DictFKAccount) as DictFKAccountCache;
            if (c == null) return "";

            DictFKAccountObj o = c.TryGetItem(idFKAccount.Value);
            if (o != null) return o.Name;

            return "";
        }

        public static string EnvironmentalProtection(int? idEnvironmentalProtection)
        {
            if (!idEnvironmentalProtection.HasValue) return "";

            DictEnvironmentalProtectionCache c = AGS.CacheMgr.GetCache(CardFiles.DictEnvironmentalProtection) as DictEnvironmentalProtectionCache;
            if (c == null) return "";

            DictEnvironmentalProtectionObj o = c.TryGetItem(idEnvironmentalProtection.Value);
            if (o != null) return o.Name;

            return "";
        }
        
        public static string User(int? idUser)
        {
            if (!idUser.HasValue) return "";

            UserCache c = AGS.CacheMgr.GetCache(CardFiles.User) as UserCache;
            if (c == null) return "";

            UserCacheObj o = c.TryGetItem(idUser.Value);
            // Returns the user's UserName field instead of Name.
            if (o != null) return o.UserName;

            return "";
        }
        
        public static string Area(int? idArea)
        {
            if (!idArea.HasValue) return "";

            AreaCache c = AGS.CacheMgr.GetCache(CardFiles.Area) as AreaCache;
            if (c == null) return "";

            AreaObj o = c.TryGetItem(idArea.Value);
            if (o != null) return o.Name;

            return "";
        }


        /// <summary>
        /// Name lookup for aggregation values. Get does not dispatch to it, so callers must invoke
        /// it directly.
        /// </summary>
        public static string AggregationValues(int? idAgg)
        {
            if (!idAgg.HasValue) return "";

            AggregationValuesCache c = AGS.CacheMgr.GetCache(CardFiles.AggregationValues) as AggregationValuesCache;
            if (c == null) return "";

            AggregateValueObj o = c.TryGetItem(idAgg.Value);
            if (o != null) return o.Name;

            return "";
        }

        /// <summary>
        /// Returns the caller's orgUnit text when the id is null or negative, when the Owner cache
        /// is unavailable, or when the chain walk yields an empty string. For example, with root R,
        /// child B and grandchild A, passing A's id returns B's name, while passing R's id returns
        /// orgUnit.
        /// </summary>
        public static string GetMainOrgUnit(int? idOrgUnit, string orgUnit)
        {
            if (!idOrgUnit.HasValue || idOrgUnit.Value < 0) return orgUnit;

            // Requested with CacheRefreshType.All, unlike Owner, which passes no refresh type for
            // the same card file.
            OrgUnitCache c = AGS.CacheMgr.GetCache(CardFiles.Owner, CacheRefreshType.All) as OrgUnitCache;
            if (c == null) return orgUnit;

            string str = GetMainOrgUnit(c, idOrgUnit.Value);
            if (!string.IsNullOrEmpty(str)) return str;
            
            return orgUnit;
        }

        /// <summary>
        /// Climbs the parent chain recursively. For A→B→C, where C has no parent, asking for A
        /// returns B's name. A root unit itself returns an empty string. A unit or parent missing
        /// from the cache also returns an empty string.
        /// </summary>
        private static string GetMainOrgUnit(OrgUnitCache ouc, int id)
        {
            if (ouc == null) return "";

            OrgUnitObj o = ouc.TryGetItem(id);
            if (o == null) return "";
            // A unit without a parent is a root and falls through to "". That empty result is what
            // makes the public overload fall back to the caller's text.
            if (o.Parent.HasValue)
            {
                OrgUnitObj parentO = ouc.TryGetItem(o.Parent.Value);
                if (parentO == null) return "";
                // The loop stops one level below the root: it returns the current unit's name, not
                // the parent's, and otherwise recurses with the parent id.
                if (!parentO.Parent.HasValue) return o.Name;
                else return GetMainOrgUnit(ouc, o.Parent.Value);
            }
            
            return "";
        }
    }
}
