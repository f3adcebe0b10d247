/*
 * Contract for a search form: its title, three parameter labels and an image list, plus filling an
 * XPTable Table from two strings and an index.
 */
using System.Windows.Forms;
using XPTable.Models;

namespace Torlafen.CardFiles {
    public interface ISearchFormHelper {
        string SearchFormTitle { get; set; }
        string Param1Label { get; set; }
        string Param2Label { get; set; }
        string Param3Label { get; set; }
        ImageList ImageList { get; }
        void FillList(Table list, string param1, string param2, int index);
    }
}
