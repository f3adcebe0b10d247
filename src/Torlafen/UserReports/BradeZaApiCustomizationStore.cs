namespace Torlafen.UserReports
{
    /// <summary>
    /// Values of the BradeZa API customization properties the dedicated reports ask about
    /// (BradeZaApi.IsPropertyValueSet): a property set to a platform turns its feature on there.
    /// </summary>
    public static class BradeZaApiCustomizationStore
    {
        public static class TargetPlatform
        {
            public const int Desktop = 1;
        }
    }
}
