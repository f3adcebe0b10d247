namespace Torlafen.DataTypes
{
    /// <summary>
    /// Archive state of an alarm definition.
    /// </summary>
    public enum EArchived : byte
    {
        Fresh = 0,
        Archived = 1
    }
}
