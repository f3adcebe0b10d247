namespace Torlafen.Devices
{
    /// <summary>
    /// Module (pt) and form (ft) ids of the Devices module, as MInf registers them, for
    /// FormMessageArgs.GetId targets.
    /// </summary>
    public static class FormMsgsTypes
    {
        public const ushort ptListDevice = 0xDAC;
        public const ushort ftMeasObjCard = 0xDB0;
    }
}
