namespace Torlafen.Kernel
{
    /// <summary>
    /// How GTextRenderer lays a cell's text out: Wrap (the same as WordWrap, Word, SplitBySpace
    /// and Letter) wraps it in the cell with a margin; the rest keep it on the cell's bounds.
    /// </summary>
    public enum GTextWrapMode
    {
        None = 0,
        NoWrap = None,
        Normal = None,
        Default = None, TextWrapNormal = None, NoWrapTrim = None, FixedHeight = None, VertWrapByPix25 = None,
        WrapWithEllipsis = 1,
        TruncateWithEllipsis = WrapWithEllipsis, DotsAndInCell = WrapWithEllipsis,
        Wrap = 2,
        WordWrap = Wrap,
        Word = Wrap,
        SplitBySpace = Wrap,
        Letter = Wrap,
        AutoChange = Wrap, WrapToNextLine = Wrap, BreakByChar = Wrap, OnlyWord = Wrap, ByString = Wrap, HTMLFull = Wrap,
    }
}
