/*
 * Builds an "exception" hit for an application error, holding a description, the page where it
 * happened and a fatal flag. BradeZaMeasurement.Exception.PickException fills it from the shared
 * config and the current page, and payload appends exd, dp and exf after the common fields checked
 * by payloadRequiredMeasureElement.
 */
using System;

namespace FentaTo.Measurement
{
    /// <summary>
    /// Exception
    /// </summary>
    public class MeasurementExceptionElement : MeasurementElement
    {
        string Description { get; set; }
        bool Fatal { get; set; }
        string Page { get; set; }

        public MeasurementExceptionElement(string version, string tid, string cid, string uid,
                string appName, string appVersion, string userAgent, string lang,
                string description, string page, bool fatal = false)
                : base(version, tid, cid, uid, appName, appVersion, userAgent, lang)
        {
            //Required.
            this.Type = "exception";
            this.Description = description;
            this.Fatal = fatal;
            this.Page = page;
        }
        public MeasurementExceptionElement(MeasureTrackConfig mtc,
                string description, string page, bool fatal = false)
                : this(mtc.Version, mtc.Tid, mtc.Cid, mtc.Uid, mtc.AppName, mtc.AppVersion, mtc.UserAgent, mtc.Language, description, page, fatal)
        {
        }

        public override string payload()
        {
            String payload = payloadRequiredMeasureElement();
            //exception-specific fields
            payload += payloadParameter("exd", Description);
            payload += payloadParameter("dp", Page);
            // exf is always present, 1 for fatal and 0 otherwise, while exd and dp are left out
            // when null or empty.
            payload += payloadParameter("exf", Fatal ? "1" : "0");

            return payload;
        }
    }
}
