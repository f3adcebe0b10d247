/*
 * Signs and verifies UTF-8 text with RSA over SHA-512, using one key set fixed at construction and
 * passing signatures as Base64 strings. Each call builds and disposes its own provider.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace FentaTo.Signature
{
	public class RSASignature : ISignatureProvider
	{
		private readonly RSAParameters Parameters;

		public RSASignature(RSAParameters rsaParams)
		{
			Parameters = rsaParams;
		}

		public string Sign(string datatoSign)
		{
			using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
			{
				RSA.ImportParameters(Parameters);
				byte[] data = Encoding.UTF8.GetBytes(datatoSign);
				return Convert.ToBase64String(RSA.SignData(data, CryptoConfig.MapNameToOID("SHA512")));
			}
		}

		/// <summary>
		/// A sign that is not valid Base64 throws FormatException instead of returning false.
		/// </summary>
		public bool Verify(string signedData, string sign)
		{
			using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
			{
				RSA.ImportParameters(Parameters);
				byte[] signedDataBytes = Encoding.UTF8.GetBytes(signedData);
				byte[] signBtes = Convert.FromBase64String(sign);
				return RSA.VerifyData(signedDataBytes, CryptoConfig.MapNameToOID("SHA512"), signBtes);
			}
		}
	}
}
