/*
 * Event data carrying a single LonLat, passed in at construction and exposed read-only through LL.
 */
using System;

namespace Torlafen.MapControl
{
    public class LonLatEventArgs : EventArgs
    {
        // Fields
        private LonLat mLonLat;

        // Methods
        public LonLatEventArgs(LonLat ll)
        {
            this.mLonLat = ll;
        }

        // Properties
        public LonLat LL
        {
            get
            {
                return this.mLonLat;
            }
        }
    }
}
