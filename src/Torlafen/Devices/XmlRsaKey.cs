/*
 * Loads RSA key material from an XML document held in the assembly's embedded resources.
 * LoadActiveKey reloads the resource into Doc on each call and decodes the eight base64 fields
 * under PrivateKey/Key into RSAParameters. GetPublicKey imports those into an
 * RSACryptoServiceProvider and exports only the public part, so the returned value carries Modulus
 * and Exponent without the private fields.
 */
using System;
using System.Security.Cryptography;
using System.Xml;
using System.IO;

namespace Torlafen.Devices
{
    class XmlRsaKey : Xml
    {
        public XmlRsaKey()
            : base("PrivateKey")
        { }

        public RSAParameters LoadActiveKey()
        {
            MemoryStream stream = new MemoryStream(Torlafen.Devices.Properties.Resources.dct);
            Doc.Load(stream);

            RSAParameters Key = new RSAParameters();
            string KeyValue = GetValue("PrivateKey/Key/D");            
            // Convert.FromBase64String throws FormatException on text that is not valid base64, so
            // one bad field stops the whole load.
            Key.D = Convert.FromBase64String(KeyValue);
            KeyValue = GetValue("PrivateKey/Key/DP");
            Key.DP = Convert.FromBase64String(KeyValue);
            KeyValue = GetValue("PrivateKey/Key/DQ");
            Key.DQ = Convert.FromBase64String(KeyValue);
            KeyValue = GetValue("PrivateKey/Key/Exponent");
            Key.Exponent = Convert.FromBase64String(KeyValue);
            KeyValue = GetValue("PrivateKey/Key/InverseQ");
            Key.InverseQ = Convert.FromBase64String(KeyValue);
            KeyValue = GetValue("PrivateKey/Key/Modulus");
            Key.Modulus = Convert.FromBase64String(KeyValue);
            KeyValue = GetValue("PrivateKey/Key/P");
            Key.P = Convert.FromBase64String(KeyValue);
            KeyValue = GetValue("PrivateKey/Key/Q");
            Key.Q = Convert.FromBase64String(KeyValue);

            return Key;
        }

        public RSAParameters GetPublicKey()
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(LoadActiveKey());
            return rsa.ExportParameters(false);
        }

    }//XmlRsaKey
}//namespace Devices
