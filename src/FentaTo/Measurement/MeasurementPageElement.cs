/*
 * Builds a "pageview" hit from a page path, a title and an optional load time in milliseconds.
 * BradeZaMeasurement.Page.PickPage creates it and then stores the path as CurrentPage, which later
 * event, screen and exception hits send as dp.
 */
using System;

namespace FentaTo.Measurement
{
    public class MeasurementPageElement: MeasurementElement
    {
        string Page { get; set; }
        string Title { get; set; }
        int? PageLoadTime { get; set; }

        /// <summary>
        /// Described page.
        /// </summary>
        /// <param name="page">Page path, including the string "/" (eg. home ". Optional.(All Hits.dp).</param>
        /// <param name="title">Page title. Optional.(All Hits.dt).</param>
        /// <param name="pageLoadTime">Page load time MS. Optional.</param>
        public MeasurementPageElement(string version, string tid, string cid, string uid, 
                    string appName, string appVersion, string userAgent, string lang,
                    string page, string title, int? pageLoadTime = null)
            :base(version, tid, cid, uid, appName, appVersion, userAgent, lang)
        {
            //Required.
            this.Type = "pageview";
            this.Page = page;
            this.Title = title;
            this.PageLoadTime = pageLoadTime;
        }

        public MeasurementPageElement(MeasureTrackConfig mtc, string page, string title, int? pageLoadTime = null):
            this(mtc.Version, mtc.Tid, mtc.Cid, mtc.Uid, mtc.AppName, mtc.AppVersion, mtc.UserAgent, mtc.Language, page, title, pageLoadTime)
        {
        }

        public override string payload()
        {
            // Starts with the common fields; an empty version, type, tid, app name, app version or
            // uid makes this throw before any page field is added.
            String payload = payloadRequiredMeasureElement();
            //Pageview-specific fields
            payload += payloadParameter("dp", Page);   //Optional.
            payload += payloadParameter("dt", Title);   //Optional.
            // plt is added only when a load time was given, e.g. 250 gives &plt=250.
            if (PageLoadTime != null) payload += payloadParameter("plt", ((int)PageLoadTime).ToString());

            return payload;
        }
    }
}
