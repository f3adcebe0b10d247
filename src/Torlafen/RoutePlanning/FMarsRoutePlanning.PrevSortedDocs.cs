/*
 * Declares a mutable data holder, nested in the route planning form, that groups one document's
 * type, number, name, parties, annotation and opening time as public fields.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.BaseForms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using FentaTo;


namespace Torlafen.RoutePlanning
{
    public partial class FMarsRoutePlanning : CFBaseForm, ILocalizable, Torlafen.Plugins.IFormPlugin, Torlafen.Plugins.IFormInitialize
    {
        public class PrevSortedDocs
        {
            /// <summary>
            /// A new instance starts with zeroes and empty strings rather than nulls.
            /// </summary>
            public int DocType = 0;
            public int DocNumber = 0;
            public string DocName = "";
            public string Contractor = "";
            public string Patron = "";
            public string Annotation = "";
            /// <summary>
            /// Stored as plain text; this class neither parses nor checks its format.
            /// </summary>
            public string OpenTime = "";
        }
    }
}
