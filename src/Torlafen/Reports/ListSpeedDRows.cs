using System.Collections.Generic;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// Rows of the SPEED_D report: one row a subject (FindMO/FindWO with one id) or a vehicle and
    /// driver pairing (with two ids), each summing the routes added to it.
    /// </summary>
    internal class ListSpeedDRows : List<SpeedDItemRow>
    {
        public SpeedDItemRow FindMO(int idMo)
        {
            return Find(r => r.IdMo == idMo);
        }

        public SpeedDItemRow FindMO(int idMo, int idWo)
        {
            return Find(r => r.IdMo == idMo && r.IdWo == idWo);
        }

        public SpeedDItemRow FindWO(int idWo)
        {
            return Find(r => r.IdWo == idWo);
        }

        public SpeedDItemRow FindWO(int idWo, int idMo)
        {
            return Find(r => r.IdWo == idWo && r.IdMo == idMo);
        }

        /// <summary>A new row of the route; a speed limit of zero or below is unknown and stays null.</summary>
        public void Add(SpeedTmp tmp, ERowType rowType, SpeedPPRepType repType)
        {
            SpeedDItemRow row = new SpeedDItemRow();
            row.IdMo = tmp.IdMo;
            row.IdWo = tmp.IdWo;
            row.WorkTime = tmp.RouteTime;
            row.RoutesLen = tmp.RoutesLen;
            row.OSLimitCnt = tmp.OSLimitCnt;
            row.OSLTime = tmp.OSLTime;
            row.OSLLen = tmp.OSLLen;
            row.MaxSpeed = tmp.MaxSpeed;
            row.NoBulidAreaCnt = tmp.NoBulidAreaCnt;
            row.BulidAreaCnt = tmp.BulidAreaCnt;
            row.NoBulidAreaLen = tmp.NoBulidAreaLen;
            row.BulidAreaLen = tmp.BulidAreaLen;
            if (tmp.CarSpeedLimit != null && tmp.CarSpeedLimit.Value > 0)
                row.SpeedLimit = tmp.CarSpeedLimit.Value;
            row.RowType = rowType;
            row.RepType = repType;
            Add(row);
        }
    }
}
