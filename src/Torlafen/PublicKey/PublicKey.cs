/*
 * Supplies a fixed RSA public key, built on first read and cached in a static nullable field.
 */
using System.Security.Cryptography;

namespace Torlafen.PublicKey
{
    public static class PublicKey
    {
        public static RSAParameters PubKey
        {
            get
            {
                // After the first read, the cached parameters are returned without being rebuilt.
                if (mPubKey.HasValue) return mPubKey.Value;

                RSAParameters p;
                p = new RSAParameters();
                // Big-endian bytes of the public exponent 65537.
                p.Exponent = new byte[] { 1, 0, 1 };
                // Placeholder: set the 128-byte RSA public key modulus here.
                p.Modulus = new byte[128];
                mPubKey = p;
                return p;
            }
        }

        static RSAParameters? mPubKey = null;
    }
}
