namespace Torlafen.Kernel
{
    /// <summary>
    /// SQL error codes which we can catch during executing SQL scripts.
    /// </summary>
    public enum SqlErrorCodes
    {
        #region Informational / Success / ...
        /// <summary>
        /// 2601: Cannot insert duplicate key
        /// </summary>
        CanotInsertDuplicateKey = 2601,


        #endregion 
    }
}
