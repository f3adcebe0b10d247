using System.Windows.Forms;

namespace Torlafen.Plugins
{
    /// <summary>
    /// Interface naaktivace/deaktivace formulare
    /// </summary>
    public interface IActivatePanel
    {
        /// <summary>
        /// Naaktivace panelu
        /// </summary>
        void ActivatePanel();

        /// <summary>
        /// Naaktivace panelu
        /// </summary>
        void DeactivatePanel();
    }
}
