/*
 * Describes one RFID assignment of a worker: type, numeric value and text form, start date,
 * optional expiry and optional country. NormalizeToNumber turns any text form into a numeric
 * value.
 */
using System;
using Torlafen.DataTypes;

namespace Torlafen.Kernel
{
    public class WorkerRfid
    {
        public int IdWorker { get; set; }

        public RfidType RfidType { get; set; }

        public long Rfid { get; set; }

        public string RfidText { get; set; }

        public DateTime ApplyDate { get; set; }

        public DateTime? ExpireDate { get; set; }

        public int? IdCountry { get; set; }

        public string CountryCode { get; set; }

        public WorkerRfid() { }
        /// <summary>
        /// Joins the text form with the type's name from the cache, for example "123 (name)".
        /// </summary>
        public virtual string GetValueAndTypeString(RfidTypesCache typesCache)
        {
            return string.Format("{0} ({1})", RfidText, typesCache.GetName(this.RfidType));
        }

        /// <summary>
        /// Decimal text is parsed directly, so "00123" becomes 123. Text that does not parse is
        /// mapped to a number through AGS.GetHashCodeEU.
        /// </summary>
        public static long NormalizeToNumber(string numberString)
        {
            long number;
            if (long.TryParse(numberString, out number))
            {
                return number;
            }
            else
            {
                return AGS.GetHashCodeEU(numberString);
            }
        }
    }
}
