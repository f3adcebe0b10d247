/*
 * Declares paired encrypt and decrypt operations for strings and byte arrays.
 */
namespace FentaTo.Encryption
{
  public interface IEncryption
  {
    string Encrypt(string decrypted);
    string Decrypt(string encrypted);
    byte[] Encrypt(byte[] buffer);
    byte[] Decrypt(byte[] buffer);
  }
}
