/*
 * Gives each cache the vehicle card reads its own nested class, whose constant Enum names the card
 * file to request from AGS.CacheMgr. Callers therefore write AllTables.X.Enum instead of the card
 * file value itself. The classes hold nothing else, and a cache is found only by passing its Enum
 * to the cache manager.
 */
using CardFilesE = Torlafen.DataTypes.CardFiles;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// The tables whose caches the vehicle card reads (FCardCaches), each naming in Enum the card
    /// file its cache is registered under in AGS.CacheMgr.
    /// </summary>
    public static class AllTables
    {
        /// <summary>
        /// Each Enum is a compile-time constant, so it is copied into the code that uses it;
        /// changing one means rebuilding those callers too.
        /// </summary>
        public static class Models { public const CardFilesE Enum = CardFilesE.VehicleModels; }
        public static class NormaEuro { public const CardFilesE Enum = CardFilesE.DictEuroNorm; }
        public static class Privod { public const CardFilesE Enum = CardFilesE.DictDriveType; }
        public static class DictEcologyClass { public const CardFilesE Enum = CardFilesE.DictEnvironmentalProtections; }
        public static class DictBodyType { public const CardFilesE Enum = CardFilesE.DictCarBody; }
        public static class VehicleType { public const CardFilesE Enum = CardFilesE.VehicleTypes; }
        public static class DictVehicleGroup { public const CardFilesE Enum = CardFilesE.DictVehicleGroup; }
        public static class Marks { public const CardFilesE Enum = CardFilesE.TradeMarks; }
        public static class DictPrizVedaGroup { public const CardFilesE Enum = CardFilesE.DictVehicleSubType; }
        public static class DictPrizVedaPodGroup { public const CardFilesE Enum = CardFilesE.DictVehicleSubSubType; }
        /// <summary>
        /// Here and in several classes below, the class name and the card file differ, as
        /// DictCurrencyFrom names DictRentFrom; lookups use only Enum, so renaming a class does not
        /// change which cache is read.
        /// </summary>
        public static class DictCurrencyFrom { public const CardFilesE Enum = CardFilesE.DictRentFrom; }
        public static class DictCurrencyTo { public const CardFilesE Enum = CardFilesE.DictRentTo; }
        public static class DictTripCategory { public const CardFilesE Enum = CardFilesE.DictMPK; }
        public static class DictTTKind { public const CardFilesE Enum = CardFilesE.DictVehicleOwner; }
        public static class DictFKAccount { public const CardFilesE Enum = CardFilesE.DictFKAccount; }
        public static class DictEquipment { public const CardFilesE Enum = CardFilesE.VehicleEquipment; }
        public static class DictAdditionalDevice { public const CardFilesE Enum = CardFilesE.DictAditionalDevices; }
        public static class Area { public const CardFilesE Enum = CardFilesE.Areas; }
        public static class Worker { public const CardFilesE Enum = CardFilesE.Workers; }
    }
}
