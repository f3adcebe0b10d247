using System.Windows.Forms;

namespace Torlafen.Plugins
{
    /// <summary>
    /// Delegat pro obsluhu udalosti.
    /// </summary>
    public delegate void FormMessageHandler(Form sender, FormMessageArgs args);
}
