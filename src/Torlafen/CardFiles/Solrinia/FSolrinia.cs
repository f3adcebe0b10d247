/*
 * Hosts the fleet canvas in a plugin window. The constructor docks the canvas to fill the form and
 * sets a localised title. InitContent prepares the canvas and then loads it. RefreshContent reads
 * the whole Solrinia store and hands it to the canvas.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.CardFiles.Solrinia
{
    /// <summary>
    /// The Solrinia fleet window: the fuel-card transactions matched to each vehicle
    /// (SolriniaFleetCanv) under the Solrinia account they are fetched with.
    /// </summary>
    public class FSolrinia : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of the window shares one FormInfo; setting Info on one window
        /// changes it for all of them.
        /// </summary>
        private static FormInfo mFormInfo;
        private readonly SolriniaFleetCanv FleetCanv = new SolriniaFleetCanv();

        public FSolrinia()
        {
            // The class name stays as the title when no localiser is loaded; otherwise Localize
            // replaces it.
            Text = "FSolrinia";
            FleetCanv.Dock = DockStyle.Fill;
            Controls.Add(FleetCanv);
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer != null)
                Text = LC.Localizer["CardFiles.SolriniaTitle"];
        }

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return this.Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        public bool InitContent()
        {
            FleetCanv.InitContent();
            // Loads data only after the canvas has been initialised; the result is always true,
            // because RefreshContent reports no failure.
            return RefreshContent();
        }

        public bool RefreshContent()
        {
            FleetCanv.SetContent(BaseSolriniaDB.Read());
            return true;
        }

        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
        }
    }
}
