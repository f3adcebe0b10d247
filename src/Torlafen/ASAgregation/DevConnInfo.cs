/*
 * Holds a device connection's timestamps and reports a change while the last frame is newer than
 * the last recorded change.
 */
namespace Torlafen.ASAgregation
{
    using System;

    internal class DevConnInfo
    {
        public System.DateTime LastFrame;
        public int IdConnection = 0;
        public System.DateTime Connection = DateTime.MinValue;
        public System.DateTime LastChange = DateTime.MinValue;

        public DevConnInfo()
        {
        }

        /// <summary>
        /// While both times keep their MinValue defaults this is false.
        /// </summary>
        public bool Changed {
            get {
                return LastFrame > LastChange;
            }
        }
    }
}
