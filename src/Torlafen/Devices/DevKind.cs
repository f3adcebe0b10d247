/*
 * Pairs a device type with a version string so the two can act as one key: Equals matches on both,
 * and GetHashCode combines them so that equal kinds hash alike.
 */
using Torlafen.DataTypes;


namespace Torlafen.Devices {
  public class DevKind {
    DeviceType mDevType;
    string mDevVersion;

    public DevKind(DeviceType type, string ver) {
      mDevType = type;
      mDevVersion = ver;
    }

    /// <summary>
    /// A device type with one sensor set for every version; FAddDevice looks it up with version "".
    /// </summary>
    public DevKind(DeviceType type) : this(type, "") {
    }

    /// <summary>
    /// Leaves the type at its default value and the version null until the properties are set.
    /// </summary>
    public DevKind() {
      
    }

    public string DevVersion {
      get {
        return mDevVersion;
      }
      set {
        mDevVersion = value;
      }
    }
    public DeviceType DevType {
      get {
        return mDevType;
      }
      set {
        mDevType = value;
      }
  
    }

    public override bool Equals(object obj) {
      DevKind dk = obj as DevKind;
      // A null argument or one that is not a DevKind compares unequal.
      if (dk == null) {
        return false;
      }
      if (this.DevType != dk.DevType) {
        return false;
      }
      // Versions are compared as string values, not as references.
      if (this.DevVersion != dk.DevVersion) {
        return false;
      }
      return true;
    }

    public override int GetHashCode() {
      return (int)DevType * (DevVersion == null ? 0 : DevVersion.GetHashCode());
    }
  }
}
