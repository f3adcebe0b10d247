/*
 * Keeps one map data source for the lifetime of the manager, creating and reconnecting it lazily
 * when callers ask for a connection. The constructor fixes the endpoint and licence, while the
 * proxy properties are plain fields that GetConnection reads on every connect attempt.
 * GetConnection creates and initialises the source on first use and hands it back at once while it
 * reports Connected. Otherwise it picks one of three Connect overloads from the proxy settings.
 * Close, or Dispose which forwards to it, disconnects and releases the source, so the next
 * GetConnection builds a new one.
 */
using System;

namespace Torlafen.ASAgregation
{
    public class MapConnectionMngr
    {
        public MapConnectionMngr(Torlafen.Log.ILogBase log, 
            string license, string host, short port)
        {
            mLog     = log;
            mLicense = license;
            mHost    = host;
            mPort    = port;
        }

        /// <summary>
        /// Reuses one data source and reconnects it on demand. Returns null when Connect reports
        /// failure.
        /// </summary>
        public Torlafen.MapInterface.IMapDataSource GetConnection()
        {
            // соединение есть?
            if (mConnection == null)
            {
                // A new source is built only when the field is null: on first use, after Close, or
                // after a connect attempt threw.
                mConnection = new Torlafen.MapCenter.MapCenterDataSource();
                mConnection.SetLogingObject(mLog);
                mConnection.Init();
            }

            // A live connection is returned without touching the proxy settings, so they matter
            // only once it has dropped.
            if (mConnection.Connected)
                return mConnection;


            try
            {
                // Proxy mode is chosen from the current property values on each call. Changing
                // them affects only the next connect attempt.
                if (mUseProxy == false)
                {
                    mLog.Log(Torlafen.Log.LogLevel.Debug, 
                        "Begin connect to MapTranslator without proxy");
                    if (mConnection.Connect(mHost, mPort, mLicense) == true)
                        return mConnection;

                    // A false result keeps the same instance undisposed, so the next call retries
                    // Connect on it without running Init again.
                    return null;
                }
                else
                {
                    // DefaultProxy takes precedence. Proxy, ByPassLocal and DefCredentials are
                    // used only when it is false.
                    if (mDefault == true)
                    {
                        mLog.Log(Torlafen.Log.LogLevel.Debug, 
                            "Begin connect to MapTranslator with default proxy");
                        if (mConnection.Connect(
                            mHost, mPort, mLicense, true) == true)
                        {
                            mLog.Log(Torlafen.Log.LogLevel.Debug, 
                                "Connected to MapTranslator with default proxy");
                            return mConnection;
                        }

                        return null;
                    }
                    else
                    {
                        mLog.Log(Torlafen.Log.LogLevel.Debug, 
                                        "Begin connect to MapTranslator"+
                                        " with proxy {0}", mProxy);
                        // This path is reached only when UseProxy is true and DefaultProxy is
                        // false, and it passes the three proxy values to Connect as they are.
                        if (mConnection.Connect(mHost, mPort, mLicense, 
                            mProxy, mByPassLoc, mDefCred) == true)
                        {
                            mLog.Log(Torlafen.Log.LogLevel.Debug, 
                                            "Connected to MapTranslator"+
                                            " with proxy {0}", mProxy);
                            return mConnection;
                        }

                        return null;
                    }
                }
         
            }
            catch (Exception ex)
            {
                // A connect exception drops the data source. The next call then creates and
                // initialises a fresh one, and this call returns null.
                mLog.Log(Torlafen.Log.LogLevel.Error, ex);

                mConnection.Dispose();
                mConnection = null;
            }

            // Control reaches here only through the catch block, which has just cleared the field,
            // so this returns null.
            return mConnection;
        }

        /// <summary>
        /// Disconnects before disposing. Calling it again is harmless because the field is nulled.
        /// </summary>
        public void Close()
        {
            if (mConnection != null)
            {
                // Disconnect is called whether or not the source still reports Connected.
                mConnection.Disconnect();
                mConnection.Dispose();
                mConnection = null;
            }
        }

        /// <summary>
        /// Dispose only forwards to Close, so callers can use either one to release the source.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        public bool UseProxy
        {
            get
            {
                return mUseProxy;
            }
            set
            {
                mUseProxy = value;
            }
        }

        public bool DefaultProxy
        {
            get
            {
                return mDefault;
            }
            set
            {
                mDefault = value;
            }
        }

        public string Proxy
        {
            get
            {
                return mProxy;
            }
            set
            {
                mProxy = value;
            }
        }

        public bool ByPassLocal
        {
            get
            {
                return mByPassLoc;
            }
            set
            {
                mByPassLoc = value;
            }
        }

        public bool DefCredentials
        {
            get
            {
                return mDefCred;
            }
            set
            {
                mDefCred = value;
            }
        }

        /// <summary>
        /// These three values are set once in the constructor and have no setters, so a different
        /// endpoint or licence needs a new manager.
        /// </summary>
        string mLicense;
        string mHost;
        short  mPort;

        Torlafen.Log.ILogBase mLog;

        Torlafen.MapCenter.MapCenterDataSource mConnection = null;

        /// <summary>
        /// With these defaults no proxy is used. Turning UseProxy on selects default-proxy mode
        /// until DefaultProxy is cleared.
        /// </summary>
        bool mUseProxy      = false;
        bool mDefault       = true;
        string mProxy       = "";
        bool mByPassLoc     = true;
        bool mDefCred       = true;
    }
}
