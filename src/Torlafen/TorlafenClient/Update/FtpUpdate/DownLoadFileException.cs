/*
 * Exception carrying a message that names the file that could not be downloaded.
 */
using System;

namespace Torlafen.TorlafenClient.Update.FtpUpdate
{
    public class DownLoadFileException : Exception
    {
        public DownLoadFileException(string fileName)
            : base("Fail to download file " + fileName)
        {
        }
    }
}
