using System.Drawing;
using Torlafen.DataTypes;
using Torlafen.ResData.Properties;
using XPTable.Models;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// The table of form rights in the user edit window: one row a form (the access icon, view,
    /// edit and block boxes, the form id, its grant and its menu name), the rows as FEditUser
    /// fills them; EditedUserRightLevel is the level chosen for the edited user.
    /// </summary>
    public class FormRightsList : Table
    {
        public FormRightsList()
        {
            ColumnModel = new ColumnModel(new Column[]
            {
                new ImageColumn("", 24),
                new CheckBoxColumn("Podgląd", 60),
                new CheckBoxColumn("Edycja", 60),
                new CheckBoxColumn("Blokada", 60),
                new TextColumn("Id", 50),
                new TextColumn("Uprawnienie", 120),
                new TextColumn("Okno", 200)
            });
            TableModel = new TableModel();
        }

        public EUserRightLevel EditedUserRightLevel { get; set; }

        /// <summary>The icon of an allowed or a denied form.</summary>
        public static Image GetImg(bool allowed)
        {
            return allowed ? Resources.Allowed : Resources.Denided;
        }
    }
}
