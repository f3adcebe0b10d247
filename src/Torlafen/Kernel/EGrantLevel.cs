namespace Torlafen.Kernel
{
    /// <summary>
    /// Level of an application object in the grant tree (AppObjects.grantLevel, stored as a byte).
    /// </summary>
    public enum EGrantLevel : byte
    {
        Group = 0,
        Module = 1,
        ModuleObject = 2
    }
}
