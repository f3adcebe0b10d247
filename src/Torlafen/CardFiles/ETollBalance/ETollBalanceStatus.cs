namespace Torlafen.CardFiles.ETollBalance
{
    // enumeration with statuses for E-Toll balance data

    public enum ETollBalanceStatus
    {
        /// <summary>
        /// Distinguishes a failed API call from a disabled service and from an enabled one with no
        /// data.
        /// </summary>
        APIError,
        Disabled,
        Enabled,
        EnabledButNoData        
    }
}
