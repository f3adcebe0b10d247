using System;

namespace FentaTo.Measurement
{
    /// <summary>
    /// Uwaga! wszelkie za≥πczone definicje celÛw/zdarzeÒ/etc. s≥uø¹ wy≥πcznie zobrazowaniu przyk≥adÛw Implementacja kontroli odpowiednich parametrÛw definicji celÛw/zdarzeÒ i/lub ich nazwy pozostaje po stronie wywo≥ania API u øÛd≥a.
    /// </summary>
    public abstract class MeasurementElement
    {
        /// <summary>
        /// Fields common to every analytics hit; each subclass sets Type and appends its own fields
        /// in payload().
        /// </summary>
        public string Version { get; set; }
        public string Tid { get; set; }
        public string Cid { get; set; }
        public string Uid { get; set; }
        public string Type { get; set; }
        public string AppVersion { get; set; }
        public string AppName { get; set; }
        public string UserAgent { get; set; }
        public string Language { get; set; }

        private MeasurementElement()
        {

        }

        /// <summary>
        /// "v is hit protocol VERSION.
        /// "tid" is ID of hosted application.
        /// "cid" unique user id in BradeZa. Optional.
        /// "uid" user id. Required.
        /// "t" type of page scan. "pageview" - standard page scan. "appview" - standard application Scan. "event" - event. "social" - social. "transaction" - transaction.
        /// "an" application name.
        /// "av" application version.
        /// "ua" browser user agent.
        /// "ul" is context language (browser context).
        /// </summary>
        public MeasurementElement(string version, string tid, string cid, string uid, string appName, string appVersion, string userAgent, string lang)
        {
            this.Version = version;
            this.Tid = tid;
            this.Cid = cid;
            this.Uid = uid;
            this.AppName = appName;
            this.AppVersion = appVersion;
            this.UserAgent = userAgent;
            this.Language = lang;
        }

        /// <summary>
        /// Empty value throws naming the parameter and concrete class. A null value throws
        /// NullReferenceException from Equals instead.
        /// </summary>
        protected string payloadRequiredParameter(string name, string value)
        {
            if (value.Equals(""))
            {
                throw new Exception("Absent " + name + " in " + this.GetType().FullName);
            }

            return payloadParameter(name, value);
        }

        /// <summary>
        /// Optional parameter: null or empty values are left out entirely. Values are appended
        /// as-is, without URL encoding.
        /// </summary>
        protected string payloadParameter(string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return "&" + name + "=" + value;
            }

            return "";
        }

        /// <summary>
        /// Common prefix shared by all hits, in a fixed order: v, t, tid, an, av, uid are required,
        /// cid, ua, ul optional. Substring(1) strips the leading "&amp;" of the first pair, e.g.
        /// "v=1&amp;t=event&amp;tid=...".
        /// </summary>
        protected string payloadRequiredMeasureElement()
        {           
            //Nadanie wartoúci parametrom aplikacji stron pomiaru
            return payloadRequiredParameter("v", Version).Substring(1) + payloadRequiredParameter("t", Type) +
                    payloadRequiredParameter("tid", Tid) + payloadRequiredParameter("an", AppName) + payloadRequiredParameter("av", AppVersion) +
                    payloadRequiredParameter("uid", Uid) + payloadParameter("cid", Cid) + 
                    payloadParameter("ua", UserAgent) + payloadParameter("ul", Language);
        }

        /// <summary>
        /// Each hit type returns the full query-style payload string for one request.
        /// </summary>
        public abstract String payload();
    }
}
