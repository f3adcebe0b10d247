using System;

namespace Torlafen.Service.Devices
{
	/// <summary>
	/// Klucz parametru w ramce: identyfikator parametru (Key) i maska bitowa jego części
	/// (Bitmask, 0 = cały parametr). Dwa klucze są równe, gdy równe są obie części.
	/// </summary>
	public struct ParameterFullKey : IEquatable<ParameterFullKey>
	{
		public int Key { get; }
		public ulong Bitmask { get; }

		public ParameterFullKey(int key, ulong bitmask = 0UL)
		{
			Key = key;
			Bitmask = bitmask;
		}

		public bool Equals(ParameterFullKey other)
		{
			return Key == other.Key && Bitmask == other.Bitmask;
		}

		public override bool Equals(object obj)
		{
			return obj is ParameterFullKey && Equals((ParameterFullKey)obj);
		}

		public override int GetHashCode()
		{
			return Key.GetHashCode() ^ Bitmask.GetHashCode();
		}

		public override string ToString()
		{
			return Bitmask == 0UL ? Key.ToString() : Key + ":" + Bitmask.ToString("X");
		}
	}
}
