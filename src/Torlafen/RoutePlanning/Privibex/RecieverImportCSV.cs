/*
 * Defines the data shapes for imported order records. ImportFilter holds one integer per source
 * field, each initialised to -1. BaseImportRecord holds one record: its address, dates, order
 * items and a bit-flag status. OrderIngredient is a single order item with a type and a count.
 * Dates use a zero-tick DateTime as the "no date" marker, which the string properties turn into an
 * empty string.
 */
using System;
using System.Collections.Generic;
using Torlafen.LangTools;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.ConfigTools;

namespace Torlafen.RoutePlanning.Privibex
{
    internal class ImportFilter
    {
        public int NumberZIO = -1;
        public int PlaceZSEE = -1;
        public int Phone = -1;
        public int PostCode = -1;
        public int City = -1;
        public int Street = -1;
        public int BuildingNumber = -1;
        public int FlatNumber = -1;
        /// <summary>
        /// TypeNameZIO has no storage of its own; it returns the same value as AddrAnnotation.
        /// </summary>
        public int TypeNameZIO { get { return AddrAnnotation; } }
        public int AddrAnnotation = -1;
        public int CreatDate = -1;
        /// <summary>
        /// Count has no storage of its own; it returns the same value as CreatDate.
        /// </summary>
        public int Count { get { return CreatDate; } }
        public int ReceiptDate = -1;
        public int OperatorRole = -1;
        public int OrderAnnotation = -1;
        public ImportFilter() { }
        /// <summary>
        /// Copies every field. TypeNameZIO and Count follow automatically because they read
        /// AddrAnnotation and CreatDate.
        /// </summary>
        internal void Copy(ImportFilter src)
        {
            this.NumberZIO = src.NumberZIO;
            this.PlaceZSEE = src.PlaceZSEE;
            this.Phone = src.Phone;
            this.BuildingNumber = src.BuildingNumber;
            this.FlatNumber = src.FlatNumber;
            this.PostCode = src.PostCode;
            this.City = src.City;
            this.Street = src.Street;
            this.AddrAnnotation = src.AddrAnnotation;
            this.CreatDate = src.CreatDate;
            this.ReceiptDate = src.ReceiptDate;
            this.OperatorRole = src.OperatorRole;
            this.OrderAnnotation = src.OrderAnnotation;
        }
    }//class ImportFilter

    public class BaseImportRecord
    {
        public string NumberZIO;
        public string PlaceZSEE;
        public string Phone;
        public BaseAddress Address;
        public string AddrAnnotation;
        /// <summary>
        /// A record starts with the "no date" marker until a date is assigned.
        /// </summary>
        public DateTime CreatDate = DateFailValue;
        /// <summary>
        /// Sums the Count of every ingredient, so items with counts 2 and 3 give 5. The result is 0
        /// when Ingredients is null or empty.
        /// </summary>
        public int Count { get { int i = 0; if (Ingredients != null) { foreach (OrderIngredient oi in Ingredients) i += oi.Count; } return i; } }
        public string ReceiptDateStr { get { if (ReceiptDate != DateFailValue) return ReceiptDate.ToString("yyyy-MM-dd"); else return string.Empty; } }
        public string CreatDateStr { get { if (CreatDate != DateFailValue) return CreatDate.ToString("yyyy-MM-dd"); else return string.Empty; } }

        public DateTime ReceiptDate = DateFailValue;
        /// <summary>
        /// Builds a new DateTime with zero ticks, equal to DateTime.MinValue. DateTime compares by
        /// value, so a fresh instance on each call still matches the stored field.
        /// </summary>
        public static DateTime DateFailValue 
        { 
            get { return new DateTime(0); }
        }
        public string ReceiptDateInfo;
        public string OperatorRole;
        public string OrderAnnotation;
        public List<OrderIngredient> Ingredients;
        public ImportRecordStatus State;
        /// <summary>
        /// StateSet ORs bits in, so several statuses can be held at once. StateClear removes only
        /// the given bits.
        /// </summary>
        public void StateSet(ImportRecordStatus s) { this.State |= s; }
        public void StateClear(ImportRecordStatus s) { this.State &= ~s; }
        public bool StateCheckSet(ImportRecordStatus s)
        {
            // A zero mask needs its own case: (State & 0) == 0 is true for every state. Here, zero
            // matches only when no flag is set at all.
            if (s == 0) //ImportRecordStatus.Ok
                return this.State == ImportRecordStatus.Ok;
            // True only when all bits of s are set. With State = A|B, s = A gives true, but s =
            // A|C gives false.
            return (this.State & s) == s;
        }
    }

    /// <summary>
    /// Pozycja zamówienia
    /// Jeden wgryś zamówienia moze zawierać kilka pozycji
    /// </summary>
    public class OrderIngredient
    {
        /// <summary>
        /// Typ wyrobu medycznego zgodnego z konwencją symbolami TESLI
        /// </summary>
        public EPrivibexCategory TypeNameZIO;
        /// <summary>
        /// Ilość
        /// </summary>
        public int Count;
        /// <summary>
        /// Nie rozpoznany typ wyrobu medycznego poprzez symbole TESLI
        /// </summary>
        public string UnknowTypeNameZIO;
    }
}
