namespace BradeZaUpdateSvc
{
    #region PublicKeyStore
    /// <summary>
    /// Public key that the update lists (security.xml) are signed with. The vendor's key can't be had:
    /// the modulus is a placeholder of zero bytes, as in PublicKey.cs, so no list verifies.
    /// </summary>
    public static class PublicKeyStore
    {
        private const string KeyXml =
            "<RSAKeyValue><Modulus>AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        public static string GetXML()
        {
            return KeyXml;
        }
    }
    #endregion
}
