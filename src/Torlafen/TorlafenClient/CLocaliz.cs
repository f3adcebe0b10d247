using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.LangTools;

namespace Torlafen.TorlafenClient
{
    /// <summary>
    /// Localizes the controls of a window that its own Localize leaves as designed: a control
    /// named N takes the text "TorlafenClient.N" when the language holds that key.
    /// </summary>
    internal static class CLocaliz
    {
        private const string Module = "TorlafenClient";

        public static void TxT(Control parent)
        {
            if (LC.Localizer == null)
                return;
            foreach (Control c in parent.Controls)
            {
                if (!string.IsNullOrEmpty(c.Name) && !string.IsNullOrEmpty(c.Text))
                {
                    string key = Module + "." + c.Name;
                    string text;
                    try { text = LC.Localizer[key]; }
                    catch (KeyNotFoundException) { text = null; }
                    // A key the language does not hold comes back in brackets (or throws): the text stays.
                    if (text != null && text != "[" + key + "]")
                        c.Text = text;
                }
                TxT(c);
            }
        }
    }
}
