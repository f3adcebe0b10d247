namespace Torlafen.Kernel
{
    /// <summary>
    /// A user's rights to one form (RelUserForm.rights, TINYINT; UserInfo.HasAccessToEditForm).
    /// Bit 0x2 grants viewing (UserInfo.HasAccessToForm); only 255 counts as edit rights
    /// (FPersonals). Each level is greater than the one before it (FEditUser ticks "view" for
    /// OnlyView and above). The second names are other parts' spellings of the same levels.
    /// </summary>
    public enum EObjectRights : byte
    {
        /// <summary>No rights stored (a NULL rights value).</summary>
        None = 0,
        NoAccess = 1,
        Deny = NoAccess,
        OnlyView = 2,
        OnlyEdit = 255,
        Access = OnlyEdit,
        Full = OnlyEdit,
    }
}
