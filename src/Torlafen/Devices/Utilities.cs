/*
 * Builds audit rows by reflection. CompareFieldsTo walks the public fields of one object, reads
 * the field with the same name from a second object and, for each field marked with RefAttribute,
 * emits an AuditTrailParam when the two values differ. The test for a difference depends on the
 * type: int arrays and List<int> ignore order, List<AdDevices> matches entries, and every other
 * value is compared by trimmed ToString. Values that differ are turned into text by GetString, or
 * by CacheNameTool and EnumNames.ToLocalName when the attribute names a cache type or an enum
 * type.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Reflection;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Torlafen.Devices
{
    /// <summary>
    /// Marks a field for audit comparison. Name becomes the row description, TypeCache makes values
    /// resolve through CacheNameTool, and Type makes them resolve as an enum through GetEnum.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public class RefAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; }
        public Type TypeCache { get; set; }

        public RefAttribute(string name)
        {
            Name = name;
        }
        public RefAttribute(string name, Type t)
            : this(name)
        {
            Type = t;
        }
        public RefAttribute(string name, Type t, Type tcache)
            : this(name, t)
        {
            TypeCache = tcache;
        }

        public RefAttribute(string name, string desc)
            : this(name)
        {
            Description = desc;
        }
        public RefAttribute(string name, Type t, string desc)
            : this(name, t)
        {
            Description = desc;
        }
        public RefAttribute(string name, Type t, Type tcache, string desc)
            : this(name, t, tcache)
        {
            Description = desc;
        }
    }

    public static class Utilities
    {
        #region Compare
        /// <summary>
        /// Returns null when either object is null and otherwise a list, possibly empty. Only
        /// public fields of a's runtime type are visited, so properties and private fields never
        /// produce rows.
        /// </summary>
        public static List<Torlafen.Devices.AuditTrailParam> CompareFieldsTo(this object a, object b)
        {
            if (a == null || b == null)
                return null;
            FieldInfo[] afields = a.GetType().GetFields();
            if (afields == null)
                return null;
            List<Torlafen.Devices.AuditTrailParam> list = new List<Torlafen.Devices.AuditTrailParam>();
            foreach (FieldInfo fi in afields)
            {
                string fn = fi.Name;
                object ao = null, bo = null;
                // If b has no field of that name, GetField returns null and the resulting
                // exception is swallowed. The value that could not be read stays null and the
                // comparison still runs.
                try
                {
                    ao = a.GetType().GetField(fn).GetValue(a);
                    bo = b.GetType().GetField(fn).GetValue(b);
                }
                catch
                {
                }
                AuditTrailParam ptr = GetAuditTrailParam(ao, bo, GetAttrib(fi));
                if (ptr != null)
                    list.Add(ptr);
            }
            return list;
        }
        /// <summary>
        /// Returns null for a field without a RefAttribute and for values judged equal. The cases
        /// are tested in order: int arrays first, then List&lt;int&gt;, then List&lt;AdDevices&gt;,
        /// then the general path.
        /// </summary>
        private static AuditTrailParam GetAuditTrailParam(object aValue, object bValue, RefAttribute attr)
        {
            if (attr == null)
                return null;
            string av = "";
            string bv = "";
            if (aValue is int[] || bValue is int[])
            {
                int[] ai = (int[])aValue;
                int[] bi = (int[])bValue;
                if (IsEquals(ai, bi))
                    return null;
                return new AuditTrailParam(attr.Name, GetStringFromCache(ai, attr.TypeCache), GetStringFromCache(bi, attr.TypeCache));
            }
            // Only aValue is type-tested here; the other value is cast to the same list type and
            // compared as an array.
            if (aValue is System.Collections.Generic.List<int>)
            {
                int[] ai = ((System.Collections.Generic.List<int>)aValue).ToArray();
                int[] bi = ((System.Collections.Generic.List<int>)bValue).ToArray();
                if (IsEquals(ai, bi))
                    return null;
                return new AuditTrailParam(attr.Name, GetStringFromCache(ai, attr.TypeCache), GetStringFromCache(bi, attr.TypeCache));
            }
            if (aValue is System.Collections.Generic.List<AdDevices>)
            {
                System.Collections.Generic.List<AdDevices> ai = (System.Collections.Generic.List<AdDevices>)aValue;
                System.Collections.Generic.List<AdDevices> bi = (System.Collections.Generic.List<AdDevices>)bValue;
                if (IsEquals(ai, bi))
                    return null;
                return new AuditTrailParam(attr.Name, GetString(ai), GetString(bi));
            }
            if (IsEquals(aValue, bValue))
                return null;
            av = GetString(aValue);
            bv = GetString(bValue);
            // TypeCache wins over Type. With TypeCache set, the values 3 and 5 become
            // CacheNameTool.Get(3, TypeCache) and CacheNameTool.Get(5, TypeCache) instead of "3"
            // and "5".
            if (attr.TypeCache != null)
            {
                av = CacheNameTool.Get(GetInt(aValue), attr.TypeCache);
                bv = CacheNameTool.Get(GetInt(bValue), attr.TypeCache);
            }
            else if (attr.Type != null)
            {
                av = GetEnum(GetInt(aValue), attr.Type);
                bv = GetEnum(GetInt(bValue), attr.Type);
            }
            return new AuditTrailParam(attr.Name, av, bv);
        }
        /// <summary>
        /// Compares text, not type or identity, so the int 5 equals the string "5" and " abc "
        /// equals "abc". Exactly one null counts as different.
        /// </summary>
        public static bool IsEquals(object a, object b)
        {
            return ((a == null && b == null) ||
                (a != null && b != null && a.ToString().Trim() == b.ToString().Trim()));
        }
        /// <summary>
        /// Null is treated as an empty array unless both are null. The arrays must have equal
        /// length and each element of aTab must appear somewhere in bTab, so {1,2} equals {2,1}.
        /// </summary>
        public static bool IsEquals(int[] aTab, int[] bTab)
        {
            if (aTab == null && bTab == null)
                return true;

            if (aTab == null)
                aTab = new int[0];
            if (bTab == null)
                bTab = new int[0];

            if (aTab.Length != bTab.Length)
                return false;

            foreach (int av in aTab)
            {
                bool exist = false;
                foreach (int bv in bTab)
                {
                    if (av == bv)
                        exist = true;
                }
                if (!exist)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Requires equal counts and, for every entry of aList, some entry in bList with the same
        /// device id, value and aggregate id; order does not matter.
        /// </summary>
        public static bool IsEquals(System.Collections.Generic.List<AdDevices> aList, System.Collections.Generic.List<AdDevices> bList)
        {
            if (aList == null && bList == null)
                return true;
            if (aList == null || bList == null)
                return false;
            if (aList.Count != bList.Count)
                return false;
            foreach (AdDevices av in aList)
            {
                AdDevices not_null = bList.Find(x => x.IdAditionalDevices == av.IdAditionalDevices && x.Value == av.Value && x.IdAggregateValue == av.IdAggregateValue);
                if (not_null == null)
                    return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Looks only at the first custom attribute on the field; when that one is not a
        /// RefAttribute, the field is treated as unmarked.
        /// </summary>
        public static RefAttribute GetAttrib(FieldInfo field)
        {
            object[] attributes = field.GetCustomAttributes(false);
            if (attributes == null || attributes.Length == 0)
                return null;
            return (attributes[0] as RefAttribute);
        }

        /// <summary>
        /// Unwraps SqlInt32, SqlInt16 and SqlByte, turning their SQL null into null. Any other
        /// object only yields a value if it is a boxed int, so a boxed short or long returns null.
        /// </summary>
        public static int? GetInt(object obj)
        {
            if (obj == null)
                return null;
            Type t = obj.GetType();
            if (t == null)
                return null;
            if (t == typeof(SqlInt32))
            {
                SqlInt32 val = (SqlInt32)obj;
                if (!val.IsNull) return val.Value;
                else return null;
            }
            if (t == typeof(SqlInt16))
            {
                SqlInt16 val = (SqlInt16)obj;
                if (!val.IsNull) return (int)val.Value;
                else return null;
            }
            if (t == typeof(SqlByte))
            {
                SqlByte val = (SqlByte)obj;
                if (!val.IsNull) return (int)val.Value;
                else return null;
            }
            return (obj as int?);
        }
        /// <summary>
        /// Type checks run before the int fallback. A Boolean gives "tak" or "nie", SQL null
        /// wrappers give "". The last step tries GetInt and then a plain string; anything else,
        /// such as a boxed long, ends as "".
        /// </summary>
        public static string GetString(object obj)
        {
            if (obj == null)
                return "";
            Type t = obj.GetType();
            if (t == null)
                return "";
            if (t == typeof(SqlString))
            {
                SqlString val = (SqlString)obj;
                if (!val.IsNull) return val.Value;
                else return "";
            }
            if (t == typeof(SqlDateTime))
            {
                SqlDateTime val = (SqlDateTime)obj;
                if (!val.IsNull) return val.Value.ToString();
                else return "";
            }
            if (t == typeof(SqlDouble))
            {
                SqlDouble val = (SqlDouble)obj;
                if (!val.IsNull) return val.Value.ToString();
                else return "";
            }
            if (t == typeof(Boolean))
            {
                Boolean? val = (obj as Boolean?);
                if (!val.HasValue) return "nie";

                if (!val.Value)
                    return "nie";
                else
                    return "tak";
            }
            if (t == typeof(DateTime))
            {
                return ((DateTime)obj).ToString();
            }
            if (t == typeof(double))
            {
                double? val = obj as double?;
                if (!val.HasValue) return "";
                return val.Value.ToString();
            }

            int? pi = GetInt(obj);
            string ps = pi.HasValue ? pi.Value.ToString() : obj as string;
            if (ps != null)
                return ps;

            return "";
        }
        /// <summary>
        /// Skips zero and negative ids and leaves a trailing comma, so {3,0,7} gives "3,7,".
        /// </summary>
        public static string GetString(int[] obj)
        {
            if (obj == null || obj.Length == 0)
                return "";
            string val = "";
            foreach (int i in obj)
            {
                if (i > 0)
                    val += i.ToString() + ",";
            }
            return val;
        }
        /// <summary>
        /// A null list returns null rather than "". Each entry is written as the device name from
        /// CacheNameTool, then the value in parentheses with the aggregate name appended after a
        /// comma when one exists, e.g. "Name(2.5,Agg),".
        /// </summary>
        public static string GetString(List<AdDevices> list)
        {
            string val = "";
            if (list == null)
                return null;
            foreach (AdDevices ad in list)
            {
                string av = CacheNameTool.AggregationValues(ad.IdAggregateValue);
                if (!String.IsNullOrEmpty(av))
                    av = "," + av;

                val += CacheNameTool.AditionalDevices(ad.IdAditionalDevices) + "(" + ad.Value.ToString() + av + "),";
            }
            return val;
        }
        /// <summary>
        /// Works like the int-array GetString, but each positive id is replaced by its
        /// CacheNameTool.Get name. A null cache type gives "".
        /// </summary>
        public static string GetStringFromCache(int[] obj, Type t)
        {
            if (obj == null || obj.Length == 0 || t == null)
                return "";
            string val = "";
            foreach (int i in obj)
            {
                if (i > 0)
                    val += CacheNameTool.Get((int?)i, t) + ",";
            }
            return val;
        }
        /// <summary>
        /// Resolves only the listed enum types and returns "" for any other type or for a missing
        /// id. For some enums the int is narrowed to short or byte before the cast, so that it
        /// matches the enum being converted.
        /// </summary>
        public static string GetEnum(int? id, Type t)
        {
            if (!id.HasValue || id.HasValue == false || t == null)
                return "";
            if (t == typeof(EFuelType))
                return EnumNames.ToLocalName((EFuelType)((short)id.Value));
            else if (t == typeof(EFuelCalc))
                return EnumNames.ToLocalName((EFuelCalc)((byte)id.Value));
            else if (t == typeof(EFuelLevelMeasureType))
                return EnumNames.ToLocalName((EFuelLevelMeasureType)id.Value);
            else if (t == typeof(EFuelUsageMeasureType))
                return EnumNames.ToLocalName((EFuelUsageMeasureType)id.Value);
            else if (t == typeof(EDistanceMeasureType))
                return EnumNames.ToLocalName((EDistanceMeasureType)((short)id.Value));
            else if (t == typeof(ERoadCardType))
                return EnumNames.ToLocalName((ERoadCardType)((short)id.Value));
            else if (t == typeof(EVATType))
                return EnumNames.ToLocalName((EVATType)((short)id.Value));

            return "";
        }
    }
}
