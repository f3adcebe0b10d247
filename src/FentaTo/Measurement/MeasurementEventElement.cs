using System;

namespace FentaTo.Measurement
{
    /// <summary>
    /// Who -> Where -> What
    /// </summary>
    public class MeasurementEventElement: MeasurementElement
    {
        /// <summary>
        /// Event hit: category and action are required, the rest optional.
        /// </summary>
        string Category{ get; set; }
        string Action{ get; set; }
        string Label{ get; set; }
        string Page{ get; set; }
        string SessionControl{ get; set; }
        int? Value{ get; set; }
        bool? NonInteractionHit{ get; set; }

        /// <summary>
        /// Who -> Where -> What
        /// "Wykonano operację płatności" - action name, 
        /// Category - BradeZa_desktop, 
        /// Action - "Operacje > płatności > rozliczenie"
        /// Label - dokument płatności
        /// </summary>
        /// <param name="category"> Category (array data structure (page1, page2, page3…)), including user data). Required.</param>
        /// <param name="action">Action. Required.</param>
        /// <param name="label">Causes/results. Optional.</param>
        /// <param name="value">Numeric value associated with event. No negative numbers. Optional.</param>
        /// <param name="nonInteractionHit">Specifies that a hit be considered non-interactive. Optional.</param>
        public MeasurementEventElement(string version, string tid, string cid, string uid, 
                                        string appName, string appVersion, string userAgent, string lang, 
                                        string category, string action, string label, string page, 
                                        int? value = null, string sessionControl = "", bool? nonInteractionHit = null)
            :base(version, tid, cid, uid, appName, appVersion, userAgent, lang)
        {
            //Required.
            this.Type = "event";
            // Category and Action are checked only when payload() runs, not here.
            this.Category = category;
            this.Action = action;
            this.Label = label;
            this.Value = value;
            this.Page=page;
            this.NonInteractionHit = nonInteractionHit;
            this.SessionControl = sessionControl;
        }

        /// <summary>
        /// Shortcut filling the common fields from a shared config; the config values are read once
        /// at construction, so later config changes do not affect this element.
        /// </summary>
        public MeasurementEventElement(MeasureTrackConfig mtc, string category, string action, string label, string page,
                                        int? value = null, string sessionControl = "", bool? nonInteractionHit = null) 
            : this(mtc.Version, mtc.Tid, mtc.Cid, mtc.Uid, mtc.AppName, mtc.AppVersion, mtc.UserAgent, mtc.Language, category, action, label, page, value, sessionControl, nonInteractionHit)
        {
        }

        public override string payload()
        {
            String payload= payloadRequiredMeasureElement();
            //Event-specific fields
            payload+=payloadRequiredParameter("ec", Category);
            payload+=payloadRequiredParameter("ea", Action);
            payload+=payloadParameter("el", Label);   //Optional.
            payload += payloadParameter("dp", Page);
            //(Optional)
            if (Value != null) payload += payloadParameter("ev", ((int)Value).ToString());
            // The flag is sent as "1" or "0".
            if (NonInteractionHit != null) payload += payloadParameter("ni", (bool)NonInteractionHit ? "1" : "0");
            // A non-empty SessionControl is appended under its own key "sc".
            if (!String.IsNullOrEmpty(SessionControl)) {
                payload += payloadParameter("sc", SessionControl);
            }

            return payload;
        }
    }
}
