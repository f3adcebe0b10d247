namespace Torlafen.GpsReports
{
    /// <summary>
    /// delegata do przekazywania informacji o zmianie filtrow w raportach
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="txt"></param>
    public delegate void FilterChangedDelegate(object sender, string txt);
}
