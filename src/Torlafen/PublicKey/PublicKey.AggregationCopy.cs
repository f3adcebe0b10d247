using System.Security.Cryptography;

namespace Torlafen.PublicKey
{
    static class PublicKey
    {
        static RSAParameters? mPubKey = null;
        /// <summary>
        /// Built once on first read and cached; later reads return the same parameters.
        /// </summary>
        public static RSAParameters PubKey
        {
            get
            {
				// check if the key is already initialized...
				if (mPubKey != null)
					return mPubKey.Value;
				else{
					RSAParameters key = new RSAParameters();

					// Exponent bytes are big-endian, as RSAParameters expects.
					key.Exponent = new byte[3] { 0x01, 0x00, 0x01 };
					// Public key modulus placeholder
					key.Modulus = new byte[128];
					mPubKey = key;
					return key;
				}
            }
        }
    }
}
