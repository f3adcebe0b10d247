/*
 * Supplies the pieces used around serialized messages. EncoderDecoder exchanges a random symmetric
 * key under RSA and then XORs traffic with it. BitConverterEx writes primitive values into an
 * existing buffer at an offset and returns their size, and MsgList carries a count-prefixed run of
 * messages. RSA key pairs sit in a shared, locked pool that MakeRSAKeys fills ahead of time and
 * CreateRSAKeys drains, generating a fresh pair when the pool is empty.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace FentaTo.Communication
{
    /// <summary>
    /// Holds one side's key material. EncryptedKey wraps SimetricKey with the public key in
    /// RsaPublicKey, and DecryptKey unwraps it with the private half kept by CreateRSAKeys, so two
    /// instances sharing one key pair end up with the same SimetricKey. A key must be set before
    /// Enable or EnableOnDecode, since Encode and Decode read SimetricKey.Length.
    /// </summary>
    public class EncoderDecoder
    {
        RSAParameters RsaParamsWithPriv;
        string RsaParamsPublicOnly;

        byte[] SimetricKey;
        /// <summary>
        /// Encode and Decode keep separate positions in the key. Each direction stays in step with
        /// its counterpart as long as every byte passes through exactly once and in order, across
        /// any number of calls.
        /// </summary>
        int DecodeKeyIndex;
        int EncodeKeyIndex;

        bool IsActive;
        bool EnableOnDec;

        class CretedRSAKeys
        {
            public RSAParameters RsaParamsWithPriv;
            public string RsaParamsPublicOnly;
        }

        /// <summary>
        /// Process-wide pool of ready key pairs shared by all instances; every access is made under
        /// RSAKeysLocker.
        /// </summary>
        static Queue<CretedRSAKeys> RSAKeys = new Queue<CretedRSAKeys>();
        static object RSAKeysLocker = new object();

        public void Enable()
        {
            IsActive = true;
        }

        /// <summary>
        /// Arms activation for the next Decode call, which switches IsActive on before decoding its
        /// own bytes. From that buffer on, both directions are keyed.
        /// </summary>
        public void EnableOnDecode()
        {
            EnableOnDec = true;
        }

        /// <summary>
        /// XORs count bytes in place with the key repeated end to end. XOR is its own inverse, so
        /// Decode at the same key position restores the bytes. With a 32-byte key, stream byte
        /// index 39 uses key byte 7. Does nothing until activated.
        /// </summary>
        public void Encode(byte[] buff, int offset, int count)
        {
            if (IsActive == false)
            {
                return;
            }

            for (int i = 0; i < count; i++)
            {
                // Wrapping before use lets the index rest at the key length between calls and
                // still start the next call at 0.
                if (EncodeKeyIndex >= SimetricKey.Length)
                {
                    EncodeKeyIndex = 0;
                }

                buff[offset + i] ^= SimetricKey[EncodeKeyIndex];
                EncodeKeyIndex++;
            }
        }

        public void Decode(byte[] buff, int offset, int count)
        {
            if(EnableOnDec == true)
            {
                IsActive = true;
            }
            if (IsActive == false)
            {
                return;
            }

            for (int i = 0; i < count; i++)
            {
                if (DecodeKeyIndex >= SimetricKey.Length)
                {
                    DecodeKeyIndex = 0;
                }

                buff[offset + i] ^= SimetricKey[DecodeKeyIndex];
                DecodeKeyIndex++;
            }
        }

        public void CreateRSAKeys()
        {
            GetRSAKeys(out RsaParamsWithPriv, out RsaParamsPublicOnly);
        }

        /// <summary>
        /// A 256-bit Rijndael key is 32 random bytes; only the key is kept and the cipher object is
        /// not used further.
        /// </summary>
        public void CreateSimmetricKey()
        {
            var cspp = new RijndaelManaged();
            cspp.KeySize = 256;
            cspp.GenerateKey();
            SimetricKey = cspp.Key;
        }

        public byte[] EncryptedKey()
        {
            var cspp = new RSACryptoServiceProvider();
            cspp.FromXmlString(RsaParamsPublicOnly);
            // The false argument selects PKCS#1 v1.5 padding. DecryptKey uses the same setting, so
            // the two must change together.
            return cspp.Encrypt(SimetricKey, false);
        }

        public void DecryptKey(byte[] cryptedKey)
        {
            var cspp = new RSACryptoServiceProvider();
            cspp.ImportParameters(RsaParamsWithPriv);
            SimetricKey = cspp.Decrypt(cryptedKey, false);
        }

        public string RsaPublicKey
        {
            get
            {
                return RsaParamsPublicOnly;
            }
            set
            {
                RsaParamsPublicOnly = value;
            }
        }

        /// <summary>
        /// Adds one new key pair to the pool unless it already holds 10. Generation runs inside the
        /// lock, so GetRSAKeys callers wait until it finishes.
        /// </summary>
        public static void MakeRSAKeys()
        {
            lock (RSAKeysLocker)
            {
                if (RSAKeys.Count >= 10)
                {
                    return;
                }

                var newRsa = new CretedRSAKeys();

                var rsa = new RSACryptoServiceProvider();
                newRsa.RsaParamsWithPriv = rsa.ExportParameters(true);
                newRsa.RsaParamsPublicOnly = rsa.ToXmlString(false);

                RSAKeys.Enqueue(newRsa);
            }
        }

        /// <summary>
        /// Hands out a pooled pair, each one at most once. When the pool is empty it generates a
        /// pair outside the lock, so callers are not queued behind key generation.
        /// </summary>
        public static void GetRSAKeys(out RSAParameters rsaParamsWithPriv,out string rsaParamsPublicOnly)
        {
            lock (RSAKeysLocker)
            {
                if (RSAKeys.Count>0)
                {
                    var savedRsaKeys = RSAKeys.Dequeue();
                    rsaParamsWithPriv = savedRsaKeys.RsaParamsWithPriv;
                    rsaParamsPublicOnly = savedRsaKeys.RsaParamsPublicOnly;
                    return;
                }
            }

            var rsa = new RSACryptoServiceProvider();
            rsaParamsWithPriv = rsa.ExportParameters(true);
            rsaParamsPublicOnly = rsa.ToXmlString(false);
        }
    }

    /// <summary>
    /// Each method stores the value's bytes in the machine's native order, the same order
    /// BitConverter reads. It returns the number of bytes written so callers can add it to their
    /// running index.
    /// </summary>
    public static class BitConverterEx
    {
        public static int GetBytes(bool value, byte[] numArray, int offset)
        {
            numArray[offset] = (value ? (byte)1 : (byte)0);
            return 1;
        }

        [System.Security.SecuritySafeCritical]
        public static unsafe int GetBytes(char value, byte[] numArray, int offset)
        {
            fixed (byte* numPtr = &numArray[offset])
                *(char*)numPtr = value;
            return 2;
        }

        public static int GetBytes(byte value, byte[] numArray, int offset)
        {
            numArray[offset] = value;
            return 1;
        }

        [System.Security.SecuritySafeCritical]
        public static unsafe int GetBytes(short value, byte[] numArray, int offset)
        {
            fixed (byte* numPtr = &numArray[offset])
                *(short*)numPtr = value;
            return 2;
        }

        [System.Security.SecuritySafeCritical]
        public static unsafe int GetBytes(ushort value, byte[] numArray, int offset)
        {
            fixed (byte* numPtr = &numArray[offset])
                *(ushort*)numPtr = value;
            return 2;
        }

        [System.Security.SecuritySafeCritical]
        public static unsafe int GetBytes(int value, byte[] numArray, int offset)
        {
            fixed (byte* numPtr = &numArray[offset])
                *(int*)numPtr = value;
            return 4;
        }

        [System.Security.SecuritySafeCritical]
        public static unsafe int GetBytes(uint value, byte[] numArray, int offset)
        {
            // The cast keeps the bit pattern, so uint.MaxValue is stored as the int -1 and reads
            // back unchanged through BitConverter.ToUInt32.
            fixed (byte* numPtr = &numArray[offset])
                *(int*)numPtr = (int)value;
            return 4;
        }

        [System.Security.SecuritySafeCritical]
        public static unsafe int GetBytes(long value, byte[] numArray, int offset)
        {
            fixed (byte* numPtr = &numArray[offset])
                *(long*)numPtr = value;
            return 8;
        }

        [System.Security.SecuritySafeCritical]
        public static unsafe int GetBytes(ulong value, byte[] numArray, int offset)
        {
            fixed (byte* numPtr = &numArray[offset])
                *(long*)numPtr = (long)value;
            return 8;
        }

        [System.Security.SecuritySafeCritical]
        public static unsafe int GetBytes(float value, byte[] numArray, int offset)
        {
            fixed (byte* numPtr = &numArray[offset])
                *(float*)numPtr = value;
            return 4;
        }

        [System.Security.SecuritySafeCritical]
        public static unsafe int GetBytes(double value, byte[] numArray, int offset)
        {
            fixed (byte* numPtr = &numArray[offset])
                *(double*)numPtr = value;
            return 8;
        }
    }

    /// <summary>
    /// Serializes as a 4-byte element count followed by each element in full, with its own ClassID.
    /// MsgBase reaches these methods by reflection when a list is an S_ field. Two MSG_Time entries
    /// take 4 + 17 + 17 = 38 bytes.
    /// </summary>
    public class MsgList<T> : List<T> where T : MsgBase, new()
    {
        public MsgList() : base() { }
        public MsgList(int capacity):base(capacity) { }
        public MsgList(IEnumerable<T> collection) : base(collection) { }

        public int Serialize(ref byte[] buff, int offset)
        {
            int idx = 0;

            idx += BitConverterEx.GetBytes(this.Count, buff, offset + idx);
            foreach (var elem in this)
            {
                idx += elem.Serialize(ref buff, offset + idx);
            }
            return idx;
        }

        /// <summary>
        /// Adds the decoded elements after any already in the list and returns the bytes consumed.
        /// The cast to T throws if a ClassID in the buffer maps to an unrelated type.
        /// </summary>
        public int Deserialize(byte[] buff, int offset)
        {
            int idx = 0;

            int len = BitConverter.ToInt32(buff, offset + idx); 
            idx += 4;

            for (int i = 0; i < len; i++)
            {                
                int elSz;
                T el = (T)MsgBase.Deserialize(buff, offset + idx, out elSz);
                idx += elSz;
                base.Add(el);
            }
            
            return idx;
        }
    }
}
