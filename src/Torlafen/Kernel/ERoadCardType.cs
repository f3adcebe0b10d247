namespace Torlafen.Kernel
{
    /// <summary>
    /// Road card kinds; a null id is -1 (CRoadCardType).
    /// </summary>
    public enum ERoadCardType
    {
        Null = -1,
        Monthly = 0,
        NotApplicable = 1,
        OneDay = 2,
        Other = 3,
        SevenDay = 4,
    }
}
