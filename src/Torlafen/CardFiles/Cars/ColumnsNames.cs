namespace Torlafen.CardFiles.Cars
{
    /// <summary>
    /// Column keys shared by grid code.
    /// </summary>
    internal static class ColumnsNames
    {
        public static string UniqueName = "UniqueName";
    }
}
