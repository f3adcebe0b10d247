using System;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// A row of the eco-driving report of vehicles (ECO_PO): the route sums and ratings of
    /// ECO_WO's rows (EcoWoItemRow), for a vehicle (Car and summary Data rows) or one of its days
    /// (Data rows with Day set). The speed excess is the length driven over the chosen limit per
    /// 100 km.
    /// </summary>
    public class EcoPoItemRow : EcoWoItemRow
    {
        public int IdMo;

        public EcoPoItemRow()
        {
            RowType = ERowType.Data;
        }

        public string MoName
        {
            get
            {
                MeasureObjectsCache moc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
                MeasureObjectObj mo = moc == null ? null : moc.TryGetItem(IdMo);
                return mo == null ? "" : mo.Name.Trim();
            }
        }

        public new string RowName
        {
            get
            {
                if (RowType == ERowType.Car)
                    return MoName;
                if (RowType == ERowType.Data)
                    return Day == default(DateTime) ? MoName : Day.ToString("yyyy-MM-dd");
                if (RowType == ERowType.Summary)
                    return "Razem";
                return "";
            }
        }

        // The vehicle rows sort and show these as plain numbers (EcoPoItemRowComparer, EcoPoTable);
        // they read and write the sums of EcoWoItemRow, 0 while no route was added.
        public new double RoutesLen
        {
            get { return base.RoutesLen.GetValueOrDefault(); }
            set { base.RoutesLen = value; }
        }

        public new int RoutesCount
        {
            get { return base.RoutesCount.GetValueOrDefault(); }
            set { base.RoutesCount = value; }
        }

        public new double AvgRouteLen
        {
            get { return base.AvgRouteLen.GetValueOrDefault(); }
            set { base.AvgRouteLen = value; }
        }

        public new double MaxSpeed
        {
            get { return base.MaxSpeed.GetValueOrDefault(); }
            set { base.MaxSpeed = value; }
        }

        public double? SpeedExceedingLen100
        {
            get { return Speed120Len100; }
        }

        public double? SpeedExceedingRating
        {
            get { return Speed120Rating; }
        }

        public new EcoPoItemRow Copy()
        {
            EcoPoItemRow row = new EcoPoItemRow { IdMo = IdMo, Day = Day };
            row.AddOneToSum(this);
            row.MinRating = MinRating;
            row.RowType = RowType;
            return row;
        }
    }
}
