using System.Collections.Generic;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Window of the RDSLPM_PO report (registered by ModuleInfo; the status table opens it with
    /// RdslpmPoParamsObj): the one-vehicle period panel. The report's data and views are not in the
    /// source.
    /// </summary>
    public class RdslpmPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        private static FormInfo mFormInfo;

        public RdslpmPoForm()
            : base("RDSLPM_PO")
        {
            Localize();
        }

        public override bool InitContent()
        {
            ParamPanel = new RdslpmPoParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["UserReports.RDSLPM_PO_Title"];
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        #endregion
    }
}
