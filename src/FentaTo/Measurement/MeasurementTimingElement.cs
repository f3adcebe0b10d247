using System;

namespace FentaTo.Measurement
{
    /// <summary>
    /// Timing hit: category, variable and time in milliseconds, with optional label and server
    /// response time.
    /// </summary>
    public class MeasurementTimingElement : MeasurementElement
    {
        string Category { get; set; }
        string Variable { get; set; }
        int Time { get; set; }
        string Label { get; set; }
        int? ServerResponseTime { get; set; }

        /// <summary>
        /// Timing hit.
        /// </summary>
        /// <param name="category">Timing category. Required (Site Speed> User Timings - utc.).</param>
        /// <param name="variable">Timing variable, user (Site Speed> User Timings - utv.).</param>
        /// <param name="time">Response load or action response time in (Site Speed> User Timings - utt.).</param>
        /// <param name="label">Time tag. Optional (Site Speed> User Timings - utl.).</param>
        /// <param name="serverResponseTime">Server response time. Optional (Site Speed> User Timings - srt.).</param>
        public MeasurementTimingElement(string version, string tid, string cid, string uid,
                string appName, string appVersion, string userAgent, string lang,
                string category, string variable, int time, string label = "", int? serverResponseTime = null)
            : base(version, tid, cid, uid, appName, appVersion, userAgent, lang)
        {
            //Required.
            this.Type = "timing";
            this.Category = category;
            this.Variable = variable;
            this.Time = time;
            this.Label = label;   //Optional.
            this.ServerResponseTime = serverResponseTime;
        }

        public MeasurementTimingElement(MeasureTrackConfig mtc, string category, string variable, int time, string label = "", int? serverResponseTime = null):
            this(mtc.Version, mtc.Tid, mtc.Cid, mtc.Uid, mtc.AppName, mtc.AppVersion, mtc.UserAgent, mtc.Language, category, variable, time, label, serverResponseTime)
        {
        }

        public override string payload()
        {
            string payload = payloadRequiredMeasureElement();
            //Timing-specific fields
            payload += payloadParameter("utc", Category);
            payload += payloadParameter("utv", Variable);
            // Time is always sent because int.ToString is never empty; zero goes out as "utt=0".
            payload += payloadParameter("utt", Time.ToString());
            payload += payloadParameter("utl", Label);   //Optional.
            if (ServerResponseTime != null) payload += payloadParameter("srt", ((int)ServerResponseTime).ToString());

            return payload;
        }
    }
}
