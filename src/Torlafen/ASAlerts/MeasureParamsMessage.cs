using System;
using System.Collections.Generic;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    /// <summary>
    /// New parameter values of one device, measured at Time. Before a vehicle checks them, the
    /// alert object hands over that vehicle's parameter subtypes (Subtypes), which IdSubtype reads.
    /// </summary>
    class MeasureParamsMessage : AlertMessage
    {
        private DateTime mTime = DateTime.UtcNow;
        private List<ParamValueBase> mValues = new List<ParamValueBase>();
        private List<ParamSubtype> mSubtypes = null;

        public MeasureParamsMessage(string dbName)
            : base(dbName, AlertMessageTypes.MOParams)
        {
        }

        /// <summary>The subtype of a parameter of the checked vehicle, or 0 when none is known.</summary>
        public int IdSubtype(int idParameter)
        {
            if (mSubtypes == null)
                return 0;
            foreach (ParamSubtype st in mSubtypes)
            {
                if (st.IdParameter == idParameter)
                    return st.IdSubtype;
            }
            return 0;
        }

        public DateTime Time
        {
            get { return mTime; }
            set { mTime = value; }
        }

        public List<ParamValueBase> Values
        {
            get { return mValues; }
        }

        public List<ParamSubtype> Subtypes
        {
            get { return mSubtypes; }
            set { mSubtypes = value; }
        }
    }
}
