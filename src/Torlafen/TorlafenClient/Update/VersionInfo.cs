/*
 * Holds one version number and its release notes, parsing a string such as "1.2-3.4" into the four
 * integer fields Major 1, Minor 2, Release 3 and Build 4. Ordering and equality use only these
 * four fields, while the hash code uses the raw Number string. CompareTo is inverted, so sorting a
 * list puts the highest version first.
 */
using System;
using System.Collections.Generic;
using FentaTo.Log;

namespace Torlafen.TorlafenClient.Update
{
    internal class VersionInfo : IComparable<VersionInfo>, IEquatable<VersionInfo>
    {
        private List<string> NewsListValue = new List<string>();

        public VersionInfo(string number)
        {
            Number = number;
            ParseVersion(number);
        }

        public int Major { get; private set; }
        public int Minor { get; private set; }
        public int Release { get; private set; }
        public int Build { get; private set; }
        public string Number { get; }
        public string CreationDate { get; set; }
        public List<string> NewsList { get { return NewsListValue; } }

        /// <summary>
        /// An empty string leaves all four fields at 0 with nothing logged, and a null string
        /// throws on the Length call. Fields after the fourth are ignored.
        /// </summary>
        private void ParseVersion(string version)
        {
            if (version.Length == 0)
                return;
            string[] fields = version.Split(new char[] { '.', '-' });
            // With fewer than four parts, the error is logged and all four fields stay 0.
            if (fields.Length < 4)
            {
                Logs.Log(Logs.LogLevel.Error, string.Format("W pliku historia wersji (verhist\u000Bh.xml) jest błąd. Niepoprawna wersja: {0} ", version));
                return;
            }
            Major = ParseInt(fields[0]);
            Minor = ParseInt(fields[1]);
            Release = ParseInt(fields[2]);
            Build = ParseInt(fields[3]);
        }

        private int ParseInt(string valStr)
        {
            int val;
            // A failed parse leaves val at 0, so "1.2.x.4" gives Release 0 and parsing still goes
            // on.
            Int32.TryParse(valStr, out val);
            return val;
        }

        #region IComparable<VersionInfo> Members
        public int CompareTo(VersionInfo other)
        {
            int res = Major.CompareTo(other.Major);
            if (res != 0)
                return -res;
            res = Minor.CompareTo(other.Minor);
            if (res != 0)
                return -res;
            res = Release.CompareTo(other.Release);
            if (res != 0)
                return -res;
            res = Build.CompareTo(other.Build);
            return -res;
        }
        #endregion

        #region IEquatable<VersionInfo> Members
        public override bool Equals(object obj)
        {
            return Equals(obj as VersionInfo);
        }

        public override int GetHashCode()
        {
            return Number.GetHashCode();
        }

        public bool Equals(VersionInfo other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Two instances count as equal when all four parsed fields match, even when their
            // Number strings differ.
            return CompareTo(other) == 0;
        }

        public static bool operator ==(VersionInfo obj1, VersionInfo obj2)
        {
            if (ReferenceEquals(obj1, null))
                return false;
            return obj1.Equals(obj2);
        }

        public static bool operator !=(VersionInfo obj1, VersionInfo obj2)
        {
            return !(obj1 == obj2);
        }

        public static bool operator <=(VersionInfo obj1, VersionInfo obj2)
        {
            if (ReferenceEquals(obj1, obj2))
                return false;
            if (ReferenceEquals(obj1, null))
                return true;
            if (ReferenceEquals(obj2, null))
                return false;
            // Because CompareTo is inverted, a result of 0 or more means obj1 is not higher than
            // obj2 in any field that decides the order.
            return obj1.CompareTo(obj2) >= 0;
        }

        public static bool operator >=(VersionInfo obj1, VersionInfo obj2)
        {
            if (ReferenceEquals(obj1, obj2))
                return false;
            if (ReferenceEquals(obj1, null))
                return false;
            if (ReferenceEquals(obj2, null))
                return true;
            return obj1.CompareTo(obj2) <= 0;
        }
        #endregion
    }
}
