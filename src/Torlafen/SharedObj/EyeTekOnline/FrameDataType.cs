namespace Torlafen.SharedObj.EyeTekOnline
{
    /// <summary>Kinds of EyeTek online frames (the viewers name them RtHeader and RtRecord).</summary>
    public enum FrameDataType : byte
    {
        Unknown = 0,
        Initialization = 1,
        RtHeader = Initialization,
        MeasureFrame = 2,
        RtRecord = MeasureFrame,
        ConfirmInit = 0x81,
        ConfirmMeas = 0x82,
    }
}
