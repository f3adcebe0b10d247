using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Torlafen.Plugins
{
    /// <summary>
    /// Interface for form plugin
    /// </summary>
    public interface IFormPlugin
    {
        /// <summary>
        /// Informace o pluginu.
        /// </summary>
        FormInfo Info
        {
            // Info is settable so that the host can assign the description of the form after it
            // creates the plugin.
            get;
            set;
        }

        /// <summary>
        /// V pluginu definovana ikona pro vkladani.
        /// </summary>
        Icon FormIcon
        {
            get;
        }

        /// <summary>
        /// Slovnik obrazku zdefinovanych v pluginu, dostupnych dle Enumu
        /// </summary>
        Dictionary<EFormImage, Image> FormImages
        {
            // A lookup by EFormImage can be missing a key, so callers should use TryGetValue
            // rather than the indexer.
            get;
        }
    }
}
