/*
 * Holds small types for calibration data: CalibTypeVal pairs a ParamTypes with a list of
 * calibration types, and CalibKey combines device type, sensor type and kind as a value-compared
 * key for hashed collections.
 */
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
    public class CalibTypeVal
    {
        public ParamTypes ParamType;
        public List<CalibrationType> Lst = new List<CalibrationType>();
    }

    public class CalibKey
    {
        private DeviceType mDevType;
        private SensorTypes mSenType;
        private Kinds mSenKind;

        public CalibKey(DeviceType dt, SensorTypes st, Kinds k)
        {
            mDevType = dt;
            mSenType = st;
            mSenKind = k;
        }

        public CalibKey() { }

        public DeviceType DevType
        {
            get { return mDevType; }
            set { mDevType = value; }
        }

        public SensorTypes SenType
        {
            get { return mSenType; }
            set { mSenType = value; }
        }

        public Kinds SenKind
        {
            get { return mSenKind; }
            set { mSenKind = value; }
        }

        /// <summary>
        /// Two keys are equal only when all three fields match, and a null argument returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            CalibKey k2 = (CalibKey)obj;
            if (k2 == null) return false;

            if (this.DevType != k2.DevType) return false;
            if (this.SenType != k2.SenType) return false;
            if (this.SenKind != k2.SenKind) return false;
            return true;
        }

        /// <summary>
        /// XORs the three field hashes, so equal keys hash alike. Because the setters are public, a
        /// key must not be changed while it sits in a dictionary, or it can no longer be found
        /// there.
        /// </summary>
        public override int GetHashCode()
        {
            return this.DevType.GetHashCode() ^
                this.SenType.GetHashCode() ^
                this.SenKind.GetHashCode();
        }
    }
}
