using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using FentaTo.Log;

namespace Torlafen.Utils
{
    /// <summary>
    /// The licence file (*.alk): &lt;License&gt;&lt;Data&gt;...&lt;/Data&gt;&lt;Sign&gt;...&lt;/Sign&gt;&lt;/License&gt;.
    /// Sign holds, in Base64, the RSA (PKCS#1 v1.5, SHA-512) signature of the UTF-8 text of the
    /// Data element. A licence is taken only when that signature verifies against the public key
    /// given; nothing in the licence is read as valid before that.
    /// </summary>
    public class LicenseKey : XMLDocSupport, IDisposable
    {
        private const string RootName = "License";
        private const string DataPath = "/Data";
        private const string SignPath = "/Sign";

        private readonly object mLogObject;
        private string mFileName = "";

        public LicenseKey() : base(RootName)
        {
        }

        /// <summary>The server passes its log object; messages still go to the common log.</summary>
        public LicenseKey(object logObject) : base(RootName)
        {
            mLogObject = logObject;
        }

        #region Licence values

        /// <summary>File the licence was loaded from.</summary>
        public string FileName { get { return mFileName; } }

        public string ClientID { get { return ReadData("/ClientID"); } }

        public string LicenseID { get { return ReadData("/LicenceID"); } }

        /// <summary>Database of the client, e.g. "Torlafen_Client".</summary>
        public string BaseName { get { return ReadData("/BaseName"); } }

        /// <summary>Prefix put before user logins of this client; empty when none.</summary>
        public string UserPrefix { get { return ReadData("/UserPrefix"); } }

        public string Login { get { return ReadData("/Login"); } }

        /// <summary>As stored in the licence (PsswdSupport form).</summary>
        public string Password { get { return ReadData("/Password"); } }

        public DateTime ExpirationTime { get { return GetDateTime(DataPath + "/ExpirationTime"); } }

        /// <summary>
        /// A diagnostic licence lists the Diagnostic module group among its modules.
        /// </summary>
        public bool IsDiagnosticLic()
        {
            string modules = ReadData("/Modules").ToLower();
            foreach (string module in modules.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (module.Trim() == "diagnostic")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reads without creating the node: the signed Data element must stay as it was.
        /// </summary>
        private string ReadData(string path)
        {
            XmlNode node = SelectSingleNode(DataPath + path);
            return node == null ? "" : node.InnerText;
        }

        #endregion

        #region Loading and verification

        /// <summary>
        /// Loads the licence file and verifies its signature. False when the file is missing, is
        /// not a licence or its signature does not verify against pubKey.
        /// </summary>
        public bool LoadAndVeryfi(string fileName, RSAParameters pubKey)
        {
            try
            {
                if (!LoadFromFile(fileName))
                {
                    Logs.Log(Logs.LogLevel.Error, "License file not found: {0}", fileName);
                    return false;
                }
                mFileName = fileName;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                InitDocument();
                return false;
            }
            return Veryfi(pubKey);
        }

        /// <summary>
        /// As LoadAndVeryfi, from the licence text (as the client sends it).
        /// </summary>
        public bool LoadXMLAndVeryfi(string xml, RSAParameters pubKey)
        {
            try
            {
                LoadXML(xml);
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                InitDocument();
                return false;
            }
            return Veryfi(pubKey);
        }

        private bool Veryfi(RSAParameters pubKey)
        {
            bool verified = false;
            try
            {
                XmlNode data = mXmlDoc.SelectSingleNode(FullPath(DataPath));
                XmlNode sign = mXmlDoc.SelectSingleNode(FullPath(SignPath));
                if (mRootName == "/" + RootName && data != null && sign != null)
                {
                    byte[] signedBytes = new UTF8Encoding().GetBytes(data.OuterXml);
                    byte[] signature = Convert.FromBase64String(sign.InnerText.Trim());
                    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                    {
                        rsa.ImportParameters(pubKey);
                        verified = rsa.VerifyData(signedBytes, CryptoConfig.MapNameToOID("SHA512"), signature);
                    }
                }
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                verified = false;
            }

            if (!verified)
            {
                Logs.Log(Logs.LogLevel.Error, "License signature verification failed");
                // Nothing of a refused licence stays readable.
                InitDocument();
                mFileName = "";
            }
            return verified;
        }

        #endregion

        public void Dispose()
        {
        }
    }
}
