using System;

namespace FentaTo.Measurement
{
    /// <summary>
    /// Screenview hit carrying a screen name, resolution, viewport size and page.
    /// </summary>
    public class MeasurementScreenElement : MeasurementElement
    {
        string ScreenName { get; set; }
        string ScreenResolution { get; set; }
        string ViewportSize { get; set; }
        string Page { get; set; }

        /// <summary>
        /// Screen view.
        /// </summary>
        /// <param name="screenName">Screen name/content grouping. Optional (Screens> Screensview - cd.).</param>
        /// <param name="screenResolution">Screen resolution. Optional (User> System - sr.).</param>
        /// <param name="viewportSize">Viewport size. Optional (User> Viewport - vp.).</param>
        /// <param name="page">Page. Optional (Site Content> All Pages - dp.)</param>
        public MeasurementScreenElement(string version, string tid, string cid, string uid,
                string appName, string appVersion, string userAgent, string lang,
                string screenName, string screenResolution, string viewportSize, string page)
                : base(version, tid, cid, uid, appName, appVersion, userAgent, lang)
        {
            //Required.
            this.Type = "screenview";
            this.ScreenName = screenName;
            this.ScreenResolution = screenResolution;
            this.ViewportSize = viewportSize;
            this.Page = page;
        }

        public MeasurementScreenElement(MeasureTrackConfig mtc, string screenName, string screenResolution, string viewportSize, string page):
            this(mtc.Version, mtc.Tid, mtc.Cid, mtc.Uid, mtc.AppName, mtc.AppVersion, mtc.UserAgent, mtc.Language, screenName, screenResolution, viewportSize, page)
        {
        }


        /// <summary>
        /// All four screen fields are optional; empty ones drop out of the payload.
        /// </summary>
        public override string payload()
        {
            string payload=payloadRequiredMeasureElement();
            //Screenview-specific fields
            payload += payloadParameter("cd", ScreenName);   //Optional.
            payload += payloadParameter("sr", ScreenResolution);   //Optional.
            payload += payloadParameter("vp", ViewportSize);   //Optional.
            payload += payloadParameter("dp", Page);

            return payload;
        }
    }
}
