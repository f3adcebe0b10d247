using System.Windows.Forms;

namespace Torlafen.Plugins
{
    /// <summary>
    /// Rozhrani do prostredi EpomIII.
    /// Obsahuje metodu InitState gisledniho formulare. Otevira moznost nahrat kontroly, ktere byly 
    /// nacteny v prostredi jako jedna z aktualnich odeslanych kontrol.
    /// </summary>
    public interface IContentNotify
    {
        /// <summary>
        /// konkretni index v seznamu akt. stavu
        /// </summary>
        int ActIndex
        {
            // ActIndex is an index into the list of current states; it should stay within the
            // bounds of that list.
            get;
            set;
        }

        /// <summary>
        /// Nahraje aktualni stav v prostredi.
        /// </summary>
        ContentNotifyArgs ActState { get; }

        /// <summary>
        /// Udalost vyvolavana pri zmene stavu. 
        /// Jako sender se bude predavat vyvolavajici 
        /// instance, aby nedochazelo k zatazce.
        /// </summary>
        event ContentNotifyHandler OnContentNotify;
    }
}
