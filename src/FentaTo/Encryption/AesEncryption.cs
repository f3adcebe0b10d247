/*
 * Wraps AES encryption and decryption behind string and byte-array methods. Both constructors
 * check their arguments and then call Initialize, which builds one encryptor and one decryptor
 * from the same key and IV. Every later call reuses those two transforms. Plain text is encoded as
 * UTF-8 and then Base64 on the way out, and decoded in the reverse order on the way in. Both paths
 * end in Transform.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace FentaTo.Encryption
{
	/// <summary>
	/// AES Encryption
	/// </summary>
	public class AesEncryption : IEncryption
	{
		/// <summary>
		/// Encoder contains a string encoding method and a byte to string method
		/// </summary>
		private UTF8Encoding Encoder;

		/// <summary>
		/// Encryptor is the AES encrypting object
		/// </summary>
		private ICryptoTransform Encryptor;

		/// <summary>
		/// Decryptor is the AES decrypting object
		/// </summary>
		private ICryptoTransform Decryptor;

		/// <summary>
		/// AesEncryption constructor receives a key and an initialization vector
		/// </summary>
		/// <param name="key">The encryption key</param>
		/// <param name="iv">The encryption iv</param>
		public AesEncryption(byte[] key, byte[] iv)
		{
			// Empty arrays are rejected with ArgumentNullException, the same as null.
			if (key == null || key.Length == 0)
				throw new ArgumentNullException("key");

			if (iv == null || iv.Length == 0)
				throw new ArgumentNullException("iv");

			Initialize(key, iv);
		}

		/// <summary>
		/// AesEncryption constructor receives a key and an initialization vector in the form of base64
		/// </summary>
		/// <param name="key">The key converted with Convert.ToBase64String</param>
		/// <param name="iv">The iv converted with Convert.ToBase64String</param>
		public AesEncryption(string key, string iv)
		{
			if (string.IsNullOrEmpty(key))
				throw new ArgumentNullException("key");

			if (string.IsNullOrEmpty(iv))
				throw new ArgumentNullException("iv");

			// Malformed Base64 throws FormatException here, before any AES object exists.
			Initialize(Convert.FromBase64String(key), Convert.FromBase64String(iv));
		}

		private void Initialize(byte[] key, byte[] iv)
		{
			// Only this one Aes instance is used, so both transforms share its mode and padding,
			// and the same key and IV.
			var aes = System.Security.Cryptography.Aes.Create();

			Decryptor = aes.CreateDecryptor(key, iv);
			Encryptor = aes.CreateEncryptor(key, iv);

			Encoder = new UTF8Encoding();
		}

		public string Encrypt(string decrypted)
		{
			if (decrypted == null || decrypted.Length <= 0)
				throw new ArgumentNullException("decrypted");

			// An empty string never gets this far because of the check above, so the output is
			// never empty.
			return Convert.ToBase64String(Encrypt(Encoder.GetBytes(decrypted)));
		}

		public string Decrypt(string encrypted)
		{
			if (encrypted == null || encrypted.Length <= 0)
				throw new ArgumentNullException("encrypted");

			// Decrypting must reverse the Encrypt order exactly: Base64 first, then the cipher,
			// then UTF-8.
			return Encoder.GetString(Decrypt(Convert.FromBase64String(encrypted)));
		}

		public byte[] Encrypt(byte[] buffer)
		{
			if (buffer == null || buffer.Length == 0)
				throw new ArgumentNullException("buffer");

			return Transform(buffer, Encryptor);
		}

		public byte[] Decrypt(byte[] buffer)
		{
			if (buffer == null || buffer.Length == 0)
				throw new ArgumentNullException("buffer");

			return Transform(buffer, Decryptor);
		}

		/// <summary>
		/// The inner using must close before ToArray is called. Disposing the CryptoStream flushes
		/// the final padded block; without that, the last block of output would be lost. With the
		/// default PKCS7 padding, a 20-byte input produces 32 bytes of ciphertext.
		/// </summary>
		protected byte[] Transform(byte[] buffer, ICryptoTransform transform)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
				{
					cs.Write(buffer, 0, buffer.Length);
				}
				return ms.ToArray();
			}
		}
	}
}
