/*
 * Carries one FMPropertyDoc row as a cache entry and exposes it to tag lists, where the tag text
 * is ToString() and the tag value is the cache Index.
 */
using System;

namespace Torlafen.Kernel
{
    public class FMPropertyDocObj : FentaTo.BaseCacheObj, ITagListItem
    {
        public DateTime DateCreate;
        public int? DocNr;
        public string DocNrTxt;
        public string Place;
        public DateTime Date;
        public short DocType;
        public int IdSupervisor;
        public int IdWorker;
        public int idMeasureObject;
        public int? PrevPropertyDoc;
        public string Info;
        public float? Meter;
        public DateTime? DateModif;
        #region ITagListItem Members

        /// <summary>
        /// No ToString override is declared in this class, so the tag text is whatever the base
        /// class returns.
        /// </summary>
        public string TagName
        {
            get { return ToString(); }
        }

        public int TagValue
        {
            get { return Index; }
        }

        #endregion
    }
}
