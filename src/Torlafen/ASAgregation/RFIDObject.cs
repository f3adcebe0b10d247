/*
 * Plain data pairing an object id with a 64-bit RFID number.
 */
using System;

namespace Torlafen.ASAgregation
{
    class RFIDObject
    {
        public int ObjectID;
        public Int64 RFID;

        public RFIDObject()
        {
        }
    }
}
