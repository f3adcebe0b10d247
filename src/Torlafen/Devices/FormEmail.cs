using System.Collections.Generic;
using System.Drawing;
using Torlafen.BaseForms;
using Torlafen.Plugins;

namespace Torlafen.Devices
{
    /// <summary>
    /// The e-mail form MInf.FormFactory builds for the name "FormEmail" (web permission
    /// Devices_FormEmail). The module does not register it in its form list, and nothing of its
    /// content stands in the code: it holds only what the factory uses.
    /// </summary>
    public class FormEmail : CFBaseForm, IFormPlugin
    {
        public FormInfo Info { get; set; }

        public Icon FormIcon
        {
            get { return null; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }
    }
}
