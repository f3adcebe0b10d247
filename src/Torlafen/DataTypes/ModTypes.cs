/*
 * Numbers record-change kinds. Many spellings alias Add (1), Mod (2) and Delete (3), which are the
 * values shared with FentaTo.ModTypes.
 */
namespace Torlafen.DataTypes
{
    /// <summary>
    /// Kinds of record change sent with card file messages; numbered as FentaTo.ModTypes (InsRecord 1, ModRecord 2, DelRecord 3).
    /// </summary>
    public enum ModTypes
    {
        MT_None = 0,
        unknown = MT_None,
        Add = 1,
        New = Add,
        mtInsert = Add,
        MOD_Add = Add,
        Append = Add,
        Insert = Add,
        modAdd = Add,
        ModAdd = Add,
        Ins = Add,
        Mod = 2,
        MT_Update = Mod,
        Modify = Mod,
        Update = Mod,
        PostEdit = Mod,
        Edit = Mod,
        EUserModify = Mod,
        ModElement = Mod,
        Modified = Mod,
        KChange = Mod,
        modEdit = Mod,
        Change = Mod,
        UPDATE = Mod,
        mtEdit = Mod,
        Delete = 3,
        Del = Delete,
        MT_Delete = Delete,
        mtDel = Delete,
        modDelete = Delete,
        DELETE = Delete,
        /// <summary>
        /// The values 4 to 9 name further single operations without aliases. The shared numbering
        /// covers only 1 to 3, so only those keep their meaning when a value is cast between the
        /// two enums.
        /// </summary>
        Archive = 4,
        Replace16 = 5,
        RestoreArchived = 6,
        Seldom1 = 7,
        Unarchive = 8,
        removepermit = 9,
    }
}
