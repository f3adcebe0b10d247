/*
 * Maps fuel type enum values to display text and back. Dict holds localized names and DictShort
 * holds fixed abbreviations. Each is built on the first read of its property and the same cached
 * instance is returned after that. StringToFuelType turns a member name into a value, and
 * FuelTypeItem pairs a value with its label for list controls.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;
using Torlafen.LangTools;


namespace Torlafen.CommonComp
{
    public class FuelTypesDict
    {
        private static Dictionary<FuelTypes, string> mDict = null;
        public static Dictionary<FuelTypes, string> Dict
        {
            get
            {
                // Later reads return the cached instance, so names are fetched from LC.Localizer
                // only once and text resolved at first access stays in place afterwards.
                if (mDict != null) return mDict;

                mDict = new Dictionary<FuelTypes, string>();

                mDict.Add(FuelTypes.LPG, LC.Localizer["Common.LPG"]);
                mDict.Add(FuelTypes.NPb95, LC.Localizer["Common.NPb95"]);
                mDict.Add(FuelTypes.NPb98, LC.Localizer["Common.NPb98"]);
                mDict.Add(FuelTypes.ON, LC.Localizer["Common.ON"]);
                mDict.Add(FuelTypes.ONG, LC.Localizer["Common.ONG"]);
                mDict.Add(FuelTypes.ONGIZ40, LC.Localizer["Common.ONGIZ40"]);
                mDict.Add(FuelTypes.OE, LC.Localizer["Common.OE"]);
                mDict.Add(FuelTypes.OEL, LC.Localizer["Common.OEL"]);

                mDict.Add(FuelTypes.AdBlue, LC.Localizer["Common.AdBlue"]);

                // Brak maps to an empty label so a missing fuel type shows as blank text.
                mDict.Add(FuelTypes.Brak, "");

                return mDict;
            }
        }

        private static Dictionary<FuelTypes, string> mDictShort = null;
        public static Dictionary<FuelTypes, string> DictShort
        {
            get
            {
                // Unlike Dict, no Brak entry is added here, so reading Brak through the indexer
                // throws KeyNotFoundException; TryGetValue avoids that when the value may be Brak.
                if (mDictShort != null) return mDictShort;

                mDictShort = new Dictionary<FuelTypes, string>();

                mDictShort.Add(FuelTypes.LPG, "LPG");
                mDictShort.Add(FuelTypes.NPb95, "Pb95");
                mDictShort.Add(FuelTypes.NPb98, "Pb98");
                mDictShort.Add(FuelTypes.ON, "ON");
                mDictShort.Add(FuelTypes.ONG, "ON G");
                mDictShort.Add(FuelTypes.ONGIZ40, "IZ 40");
                mDictShort.Add(FuelTypes.OE, "OE");
                mDictShort.Add(FuelTypes.OEL, "OE L");

                mDictShort.Add(FuelTypes.AdBlue, "AdBlue");

                return mDictShort;
            }
        }

        /// <summary>
        /// Case-insensitive match on enum member names. Null, empty or unmatched input gives Brak.
        /// Every name of the enum, its aliases too, is tried.
        /// </summary>
        public static FuelTypes StringToFuelType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) return FuelTypes.Brak;

            foreach (string name in Enum.GetNames(typeof(FuelTypes)))
            {
                // Both sides are lowered, so "lpg" and "LPG" both give LPG; only enum names are
                // compared, so a short label such as "Pb95" falls through to Brak.
                if (name.ToLower().Equals(typeName.ToLower()))
                {
                    return (FuelTypes)Enum.Parse(typeof(FuelTypes), name);
                }
            }
            return FuelTypes.Brak;
        }
    }

    public class FuelTypeItem
    {
        private string mName = "";
        private FuelTypes mType;
        public FuelTypeItem(FuelTypes type, string name)
        {
            mType = type;
            mName = name;
        }
        /// <summary>
        /// Returning the label lets a list or combo box show the name while the item keeps its enum
        /// value.
        /// </summary>
        public override string ToString()
        {
            return mName;
        }
        public FuelTypes Type
        {
            get { return mType; }
        }
        public string Name
        {
            get { return mName; }
        }
    }
}
