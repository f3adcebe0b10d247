using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards.Controls
{
    /// <summary>
    /// The search field above the cost list: a single-line text box whose text filters the list.
    /// </summary>
    public class SearchBox : TextBox
    {
    }
}
