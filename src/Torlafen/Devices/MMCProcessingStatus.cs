namespace Torlafen.Devices
{
    /// <summary>
    /// Processing state of an uploaded memory-card file (MMCProcessInfo.status); FMMCStatus shows
    /// the number as the image index, in the order waiting, processing, OK, error.
    /// </summary>
    public enum MMCProcessingStatus : short
    {
        WaitingProcessing = 0,
        Processing = 1,
        EndOK = 2,
        EndFail = 3,
    }
}
