/*
 * Builds the download process for a client update, picking the transfer kind from the protocol
 * fixed at construction. Ftp gets the startup path, a configured server and an MD5 hasher; every
 * other protocol gets an HTTP process with a SHA-512 hasher, an RSA signature checker and the
 * client id.
 */
namespace Torlafen.TorlafenClient.Update
{
	internal class DownloadProcessFactory : IDownloadProcessFactory
	{
		private readonly Torlafen.Utils.GlobalConfiguration.Connections.UpdateProtocol Protocol;

		public DownloadProcessFactory(Torlafen.Utils.GlobalConfiguration.Connections.UpdateProtocol protocol)
		{
			Protocol = protocol;
		}

		public IDownloadProcess CreateProcess(UpdateInformation updateInfo, VersionInfoList changeLog, System.Drawing.Image updateImage, string updateDir, string clientId)
		{
			// Only Ftp is matched by name, so any other enum value, including ones added later,
			// takes the HTTP branch.
			switch (Protocol)
			{
				case Utils.GlobalConfiguration.Connections.UpdateProtocol.Ftp:
					return new FtpUpdate.DownloadProcess(updateInfo, updateDir, System.Windows.Forms.Application.StartupPath, changeLog, updateImage, Kernel.AGS.Config.UpdateFtpServer, System.Security.Cryptography.MD5.Create());
				default:
					// A new checker is made on each call, built from the embedded public key.
					var passwordChecker = new FentaTo.Signature.RSASignature(Torlafen.PublicKey.PublicKey.PubKey);
					return new Update.HttpUpdate.DownloadProcess(updateInfo, updateDir, changeLog, updateImage, System.Security.Cryptography.SHA512.Create(), passwordChecker, clientId);
			}
		}
	}
}
