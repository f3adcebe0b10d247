namespace Torlafen.Kernel
{
    /// <summary>
    /// VAT deduction kinds.
    /// </summary>
    public enum EVATType
    {
        Full = 0,
        Half = 1,
        NotApplicable = 2,
    }
}
