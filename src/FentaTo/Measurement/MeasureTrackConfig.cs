/*
 * Holds the hit fields shared by every measurement element: protocol version, tid, cid, uid,
 * application name and version, user agent and language. Element constructors that take a
 * MeasureTrackConfig read these properties once, so changing Uid later affects only elements built
 * afterwards.
 */
namespace FentaTo.Measurement
{
    /// <summary>
    /// Common hit fields shared by all elements created through BradeZaMeasurement; Uid may change
    /// after creation.
    /// </summary>
    public class MeasureTrackConfig
    {
        public string Version { get; set; }
        public string Tid { get; set; }
        public string Cid { get; set; }
        public string Uid { get; set; }
        public string AppName { get; set; }
        public string AppVersion { get; set; }
        public string UserAgent { get; set; }
        public string Language { get; set; }

        public MeasureTrackConfig(string version, string tid, string cid, string uid, string appName, string appVersion, string userAgent, string lang)
        {
            Version = version;
            Tid = tid;
            Cid = cid;
            Uid = uid;
            AppName = appName;
            AppVersion = appVersion;
            UserAgent = userAgent;
            Language = lang;
        }
    }
}
