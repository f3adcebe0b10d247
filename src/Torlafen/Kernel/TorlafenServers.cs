/*
 * Reports the server's clock in local time or UTC by reading AGS.CliConn.ServerTimeUtc on each
 * call. It also keeps a cheaper UTC value that is refreshed at most once a minute.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using static FentaTo.Log.Logs;

using Torlafen.DBTools;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.MapInterface;



namespace Torlafen.Kernel
{
    /// <summary>
    /// Udostepnia czas serwera (lokalny i UTC)
    /// </summary>
    public class TorlafenServers
    {
        DateTime mServerTimePrec1Min;


        #region public properties

        public DateTime Now { get { return GetTimeFromServer(false); } }

        public DateTime NowUTC { get { return GetTimeFromServer(true); } }

        public EServerType TimeServer
        {
            get { return mTimeServer; }
            set { mTimeServer = value; }
        }

        public DateTime NowUtcPrecision1Min
        {
            get
            {
                // mLocalTime starts at MinValue, so the first read fetches. After that the same
                // cached server time is returned, without advancing, until a local minute has
                // passed.
                if (DateTime.Now > this.mLocalTime.AddMinutes(1))
                {
                    mServerTimePrec1Min = AGS.CliConn.ServerTimeUtc;
                    this.mLocalTime = DateTime.Now;

                    return mServerTimePrec1Min;
                }
                else
                    return mServerTimePrec1Min;
            }
        }

        #endregion

        #region private members

        private EServerType mTimeServer = EServerType.TorlafenServer;
        private DateTime mLocalTime = DateTime.MinValue;

        #endregion

        #region private methods
        
        
        private DateTime GetTimeFromServer(bool utc)
        {
            // Local time is derived from the server's UTC value, not from the machine clock.
            DateTime time = AGS.CliConn.ServerTimeUtc;

            if (!utc)
                return time.ToLocalTime();

            return time;
        }
        #endregion
    }
}
