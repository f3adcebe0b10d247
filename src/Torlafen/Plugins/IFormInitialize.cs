using System.Windows.Forms;

namespace Torlafen.Plugins
{
    /// <summary>
    /// Rozhrani do prostredi EpomIII.
    /// Obsahuje metodu InitContent plugne, ktera je ovolana z hostitelskeho prostredi a
    /// Slouzi pri inicializaci zavislosti na hostitelskem prostredi.
    /// </summary>
    public interface IFormInitialize
    {

        /// <summary>
        /// Metoda ke volani v hostitelske aplikaci, pri nacitani.
        /// </summary>
        /// <returns>
        /// na zaklade specifikace kodu je implementovana.
        /// </returns>
        bool InitContent();
    }
}
