using Torlafen.Kernel;

namespace Torlafen.ConfigTools
{
    /// <summary>
    /// Application objects owned by this module (AppObjects.idObject).
    /// </summary>
    public enum EAppObject : ushort
    {
        ModuleConfigTools = ERegisteredModules.modConfigTool
    }
}
