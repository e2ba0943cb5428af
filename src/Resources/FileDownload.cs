/*
 * Holds the state of one download exchange: remote and local paths, expected checksum and size, a
 * hash buffer, an MD5 instance, a progress callback with its user state, and a cancel flag. The
 * constructor passes null as the base class's second argument and sets only the paths, callback
 * and user state, so the other fields start at their defaults. Dispose swaps the MD5 field back to
 * the shared Md5Holder.Value before running the base disposal.
 */
namespace Resources
{
    using System.Security.Cryptography;

    internal class FileDownload : WebExchange
    {
        internal string RemotePath;
        internal string LocalPath;
        internal string Checksum;
        internal long Size;
        internal byte[] Hash;
        internal MD5 Md5;
        internal VelriVia.DownloadStatusDelegate StatusCallback;
        internal object UserState;
        internal bool Cancelled;

        internal FileDownload(FileTransfer owner, string remotePath, string localPath, VelriVia.DownloadStatusDelegate statusCallback, object userState, object connection) : base(owner, null, connection)
        {
            this.RemotePath = remotePath;
            this.LocalPath = localPath;
            this.StatusCallback = statusCallback;
            this.UserState = userState;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.isDisposed)
            {
            }
            else
            {
                if (disposing)
                {
                    // Only an MD5 object other than the shared Md5Holder.Value is disposed, so the
                    // shared instance is never disposed here.
                    if (this.Md5 != null && this.Md5 != Md5Holder.Value)
                    {
                        this.Md5.Dispose();
                    }
                    // Pointing the field back at the shared instance means this object no longer
                    // refers to the hasher that was just disposed.
                    this.Md5 = Md5Holder.Value;
                }
                base.Dispose(disposing);
            }
        }
    }
}
