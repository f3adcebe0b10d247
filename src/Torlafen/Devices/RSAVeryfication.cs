using System.Security.Cryptography;
using System.Text;

namespace Torlafen.Devices
{
    /// <summary>
    /// Signs and verifies the text of a configuration template (XmlCfgTemplate) with the RSA keys
    /// of XmlRsaKey: an RSA signature of the SHA-1 hash of the text's UTF-8 bytes.
    /// </summary>
    public static class RSAVeryfication
    {
        public static byte[] Sign(RSAParameters key, string text)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.ImportParameters(key);
                return rsa.SignData(Encoding.UTF8.GetBytes(text), new SHA1CryptoServiceProvider());
            }
        }

        public static bool Verify(RSAParameters publicKey, string text, byte[] sign)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.ImportParameters(publicKey);
                return rsa.VerifyData(Encoding.UTF8.GetBytes(text), new SHA1CryptoServiceProvider(), sign);
            }
        }
    }
}
