using System;

using FentaTo;
using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.Tacho
{
    using CardFiles = Torlafen.DataTypes.CardFiles;

    /// <summary>
    /// One vehicle registered for remote download (a TachoVehicleStatus row); vehicles sort by name.
    /// </summary>
    class TachoVehicleItemRow : IComparable
    {
        public int? IdMo;
        public string MoName;
        public int Count;
        public DateTime? LastLoad;
        public DateTime? NextLoad;
        public TachoStatus Status;
        public int DownloadedBytes;
        public bool AutoDownload;
        public int? IdCompanyCard;

        /// <summary>
        /// The name of the company card chosen for the vehicle, from the company-card cache; empty
        /// when none is chosen or the card is not in the cache.
        /// </summary>
        public string CompanyCardName
        {
            get
            {
                if (!IdCompanyCard.HasValue)
                    return "";
                DictTachoCompanyCardsCache dict = AGS.CacheMgr.GetCache(CardFiles.DictTachoCompanyCards, CacheRefreshType.None) as DictTachoCompanyCardsCache;
                if (dict == null)
                    return "";
                foreach (DictTachoCompanyCardsObj card in dict.Items)
                    if (card.Index == IdCompanyCard.Value)
                        return card.Name;
                return "";
            }
        }

        public int CompareTo(object obj)
        {
            TachoVehicleItemRow r2 = (TachoVehicleItemRow)obj;
            return string.Compare(MoName, r2.MoName);
        }
    }
}
