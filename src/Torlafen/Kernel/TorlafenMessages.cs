/*
 * Defines small message types that carry selection indices, plus `EnumNames`, which turns enum
 * values into display text. Each `EnumNames` method switches on one enum and looks up a fixed key
 * in `LC.Localizer`. Most of them return an empty string for values they do not map. The two
 * driver-source methods throw instead. Several overloads lack `this`, so they cannot be called as
 * extension methods and must be called as `EnumNames.ToLocalName(value)`.
 */
using System;
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.Kernel
{
    /// <summary>
    /// MsgRefreshDevs
    /// </summary>
    public class MsgRefreshDevs
    {
        /// <summary>
        /// MsgRefreshDevs
        /// </summary>
        public MsgRefreshDevs()
        {
        }
    }
    /// <summary>
    /// MsgSelectDev
    /// </summary>
    public class MsgSelectDev
    {
        /// <summary>
        /// `SensorID` has no initializer, so it starts at 0, while `Idx` starts at -1; a freshly
        /// created message therefore carries -1 as its index until a caller assigns one.
        /// </summary>
        public int SensorID;
        public int Idx = -1;
    }

    /// <summary>
    /// Unlike `MsgSelectDev`, all three fields here, including `SensorID`, start at -1, so a caller
    /// that leaves a field unset gets -1 rather than 0.
    /// </summary>
    public class MsgSelectMO
    {
        public int Idx = -1;
        public int Owner = -1;
        public int SensorID = -1;
    }

    /// <summary>
    /// `Owner` starts at 0 and `Idx` at -1, so an unset owner cannot be told apart from an owner
    /// whose value is 0.
    /// </summary>
    public class MsgSelectCar
    {
        public int Owner;
        public int Idx = -1;
    }

    /// <summary>
    /// Each key is built from the prefix "TorlafenClient." plus a name; renaming a key in the
    /// localization resources requires changing the matching string here.
    /// </summary>
    public static class EnumNames
    {
        /// <summary>
        /// `EFuelType.Null` and any value not listed both yield an empty string. Every other named
        /// member has its own key; for example, `EFuelType.ON` looks up
        /// "TorlafenClient.FuelTypeON".
        /// </summary>
        public static string ToLocalName(this EFuelType type)
        {
            switch (type)
            {
                case EFuelType.PB:
                    return LC.Localizer["TorlafenClient.FuelTypePB"];
                case EFuelType.ON:
                    return LC.Localizer["TorlafenClient.FuelTypeON"];
                case EFuelType.PB_LPG:
                    return LC.Localizer["TorlafenClient.FuelTypePB_LPG"];
                case EFuelType.LPG:
                    return LC.Localizer["TorlafenClient.FuelTypeLPG"];
                case EFuelType.CNG:
                    return LC.Localizer["TorlafenClient.FuelTypeCNG"];
                case EFuelType.ON_CNG:
                    return LC.Localizer["TorlafenClient.FuelTypeON_CNG"];
                case EFuelType.Electric:
                    return LC.Localizer["TorlafenClient.FuelTypeElectric"];
                case EFuelType.Hydrogen:
                    return LC.Localizer["TorlafenClient.FuelTypeHydrogen"];
                case EFuelType.HybridDiesel:
                    return LC.Localizer["TorlafenClient.FuelTypeHybridDiesel"];
                case EFuelType.HybridPetrol:
                    return LC.Localizer["TorlafenClient.FuelTypeHybridPetrol"];
                case EFuelType.Lng:
                    return LC.Localizer["TorlafenClient.FuelTypeLng"];
                case EFuelType.BioFuel:
                    return LC.Localizer["TorlafenClient.FuelTypeBioFuel"];
                case EFuelType.Unknown:
                    return LC.Localizer["TorlafenClient.FuelTypeUnknown"];
                case EFuelType.Null:
                    return string.Empty;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only `CAN` and `GPS` produce localized text; `Null` and any other value return "".
        /// </summary>
        public static string ToLocalName(this EDistanceMeasureType type)
        {
            switch (type)
            {
                case EDistanceMeasureType.Null:
                    return "";
                case EDistanceMeasureType.CAN:
                    return LC.Localizer["TorlafenClient.DistanceMeasureTypeCAN"];
                case EDistanceMeasureType.GPS:
                    return LC.Localizer["TorlafenClient.DistanceMeasureTypeGPS"];
                default:
                    return "";
            }
        }

        /// <summary>
        /// Declared without `this`, so callers write `EnumNames.ToLocalName(x)`. Here `None` has
        /// its own localized key instead of mapping to an empty string.
        /// </summary>
        public static string ToLocalName(EFuelLevelMeasureType type)
        {
            switch (type)
            {
                case EFuelLevelMeasureType.None:
                    return LC.Localizer["TorlafenClient.FuelMeasureTypeNone"];
                case EFuelLevelMeasureType.CAN:
                    return LC.Localizer["TorlafenClient.FuelMeasureTypeCAN"];
                case EFuelLevelMeasureType.Swimmer:
                    return LC.Localizer["TorlafenClient.FuelMeasureTypeSwimmer"];
                case EFuelLevelMeasureType.Probe:
                    return LC.Localizer["TorlafenClient.FuelMeasureTypeProbe"];
                default:
                    return "";
            }
        }

        /// <summary>
        /// Keys use an underscore before the suffix, and the names differ from the enum members.
        /// For example, `FuelLevelCAN` looks up "TorlafenClient.FuelUsageMeasureType_CAN", while
        /// `FuelUsageCAN` looks up "..._FuelUsageCAN".
        /// </summary>
        public static string ToLocalName(this EFuelUsageMeasureType type)
        {
            switch (type)
            {
                case EFuelUsageMeasureType.None:
                    return LC.Localizer["TorlafenClient.FuelUsageMeasureType_None"];
                case EFuelUsageMeasureType.FuelLevelCAN:
                    return LC.Localizer["TorlafenClient.FuelUsageMeasureType_CAN"];
                case EFuelUsageMeasureType.FuelLevelProbe:
                    return LC.Localizer["TorlafenClient.FuelUsageMeasureType_Probe"];
                case EFuelUsageMeasureType.FuelUsageCAN:
                    return LC.Localizer["TorlafenClient.FuelUsageMeasureType_FuelUsageCAN"];
                default:
                    return "";
            }
        }

        /// <summary>
        /// Not an extension method; only the two per-kilometre and per-hour values map to keys, and
        /// anything else returns "".
        /// </summary>
        public static string ToLocalName(EFuelCalc type)
        {
            switch (type)
            {
                case EFuelCalc.LitrPerKm:
                    return LC.Localizer["TorlafenClient.LitrPerKm"];
                case EFuelCalc.LitrPerMh:
                    return LC.Localizer["TorlafenClient.LitrPerMh"];
                default:
                    return "";
            }
        }

        /// <summary>
        /// `Null` and unlisted values both yield ""; `NotApplicable` and `Other` are real entries
        /// with localized text.
        /// </summary>
        public static string ToLocalName(this ERoadCardType type)
        {
            switch (type)
            {
                case ERoadCardType.Null:
                    return "";
                case ERoadCardType.OneDay:
                    return LC.Localizer["TorlafenClient.RoadCardTypeOneDay"];
                case ERoadCardType.SevenDay:
                    return LC.Localizer["TorlafenClient.RoadCardTypeSevenDay"];
                case ERoadCardType.Monthly:
                    return LC.Localizer["TorlafenClient.RoadCardTypeMonthly"];
                case ERoadCardType.Other:
                    return LC.Localizer["TorlafenClient.RoadCardTypeOther"];
                case ERoadCardType.NotApplicable:
                    return LC.Localizer["TorlafenClient.RoadCardTypeNotApplicable"];
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps three VAT values to keys; any other value, including one cast from an unlisted
        /// integer, returns "".
        /// </summary>
        public static string ToLocalName(this EVATType type)
        {
            switch (type)
            {
                case EVATType.NotApplicable:
                    return LC.Localizer["TorlafenClient.VATTypeNotApplicable"];
                case EVATType.Half:
                    return LC.Localizer["TorlafenClient.VATTypeHalf"];
                case EVATType.Full:
                    return LC.Localizer["TorlafenClient.VATTypeFull"];
                default:
                    return "";
            }
        }

        /// <summary>
        /// Not an extension method; the keys are the bare names "TorlafenClient.Curves",
        /// "TorlafenClient.Braking" and "TorlafenClient.Speed", with no type prefix.
        /// </summary>
        public static string ToLocalName(EcoCupCommentsType type)
        {
            switch (type)
            {
                case EcoCupCommentsType.Curves:
                    return LC.Localizer["TorlafenClient.Curves"];
                case EcoCupCommentsType.Braking:
                    return LC.Localizer["TorlafenClient.Braking"];
                case EcoCupCommentsType.Speed:
                    return LC.Localizer["TorlafenClient.Speed"];
                default:
                    return "";
            }
        }

        /// <summary>
        /// Named `LocalName` rather than `ToLocalName`. It throws `System.Exception` for any value
        /// other than the three listed, so callers must pass only those or catch the exception.
        /// </summary>
        public static string LocalName(this EDriverSourceType type)
        {
            switch (type)
            {
                case EDriverSourceType.VehicleAdmin:
                    return LC.Localizer["TorlafenClient.VehicleAdmin"];
                case EDriverSourceType.Protocol:
                    return LC.Localizer["TorlafenClient.Protocol"];
                case EDriverSourceType.Identifier:
                    return LC.Localizer["TorlafenClient.Identifier"];
                default:
                    throw new Exception("Unknon driver source type");
            }
        }

        /// <summary>
        /// Uses the same three cases as `LocalName`, but the keys end in "DriverDesc", and it
        /// throws the same exception for unlisted values.
        /// </summary>
        public static string LocalDescription(this EDriverSourceType type)
        {
            switch (type)
            {
                case EDriverSourceType.VehicleAdmin:
                    return LC.Localizer["TorlafenClient.VehicleAdminDriverDesc"];
                case EDriverSourceType.Protocol:
                    return LC.Localizer["TorlafenClient.ProtocolDriverDesc"];
                case EDriverSourceType.Identifier:
                    return LC.Localizer["TorlafenClient.IdentifierDriverDesc"];
                default:
                    throw new Exception("Unknon driver source type");
            }
        }
    }
}
