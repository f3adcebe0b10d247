namespace Torlafen.CommonComp
{
    /// <summary>Orientation of an exported or printed report page.</summary>
    public enum PageOrientation
    {
        Portrait,
        Landscape,
    }
}
