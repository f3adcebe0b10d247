/*
 * Contract for an update download that runs, reports progress and ends by completing, cancelling
 * or failing through events. Holds the version info, image and change log it was created with,
 * plus the target directory, details file name and files to update. Disposable, so the owner must
 * release it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Torlafen.TorlafenClient.Update
{
    internal interface IDownloadProcess : IDisposable
    {
        event ProgressChangedEventHandler ProgressChanged;

        event EventHandler<EventArgs> DownloadCompleted;

        event EventHandler<EventArgs> DownloadCanceled;

        event EventHandler<EventArgs> DownloadError;

        bool Completed { get; }

        bool InProgress { get; }

        int Progress { get; }

        VersionInfoList ChangeLog { get; }

        Image UpdateImage { get; }

        UpdateInformation VersionAvailableInfo { get; }

        string UpdateDirectory { get; }

        string UpdateDetailsFileName { get; }

        IEnumerable<SecurityUpdateFileInfo> FilesToUpdate { get; }

        void DownloadUpdate();

        void CancelDownload();
    }
}
