using System;

namespace Torlafen.SharedObj.Inventia
{
    /// <summary>
    /// One record of the Inventia recorder. Only its time is written here (what the archive
    /// reads); the rest of the record is not.
    /// </summary>
    public class InventiaRecord
    {
        public DateTime? RTCDate;
    }
}
