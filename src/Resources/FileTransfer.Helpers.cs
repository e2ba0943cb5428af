/*
 * Static helpers of FileTransfer map a download to its target file and to a partial file beside
 * it, and measure how much of that partial file exists. They decide whether an existing local copy
 * already matches the expected length and write time, and hash a finished file with MD5. The
 * progress helpers decide when to report, call the caller's status callback, and turn any answer
 * other than success into a typed exception, deleting the output file or aborting the request as
 * needed. A pair of flags read by CheckNotDisposed, one of them set by Dispose, makes any use
 * after disposal fail with ObjectDisposedException.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Net.Cache;
using System.Security.Cryptography;
using System.Security;
using VelriVia;
namespace Resources
{
    internal sealed partial class FileTransfer : IComm, IUploader, IDisposable
    {
        public void Dispose() { Dispose(true); }
        delegate void CompletionCallback(WebExchange reqresp, Stream tcpStream, byte[] requestData);
        /// <summary>
        /// Resets RemoteLength to 0 first, so a download with no LocalPath or no partial file on
        /// disk reports nothing fetched yet; otherwise the size of the partial file becomes the
        /// length, so a 4096-byte partial file gives 4096.
        /// </summary>
        private static void UpdatePartialLength(FileDownload download) 
        {
            // Get the offset
            download.RemoteLength = 0;
            string fileName = GetPartialFilePath(download);
            if (!String.IsNullOrEmpty(fileName))
            {
                if (File.Exists(fileName))
                {
                    FileInfo currentFileInfo = new FileInfo(fileName);
                    download.RemoteLength = currentFileInfo.Length;
                }
            }
        }
        /// <summary>
        /// Values are powers of two so they combine bitwise, for example Resume | Verify is 3.
        /// </summary>
        [Flags]
        private enum SecurityFlags : short
        {
            None = 0,
            Resume = 1,
            Verify = 2,
            Compress = 4,
        }
        private delegate void ExchangeAction(WebExchange reqresp, Stream tcpStream);
        /// <summary>
        /// File.Exists returns false for a null path, so a download without a LocalPath deletes
        /// nothing.
        /// </summary>
        private static void DeletePartialFile(FileDownload download)
        {
            string outputFileName = GetPartialFilePath(download);
            if (File.Exists(outputFileName))
            {
                File.Delete(outputFileName);
            }
        }
        /// <summary>
        /// Recognises a locked file only by the text "being used" in the exception message and
        /// returns null for any other IOException, so callers must check for null and rethrow the
        /// original.
        /// </summary>
        private static DownloadFileInUseException CreateFileInUseException(System.IO.IOException ex, string outputFileName)
        {
            if (ex == null || ex.Message == null || !ex.Message.Contains("being used"))
            {
                return null;
            }
            return new DownloadFileInUseException(String.Format("File currently in use: {0}", outputFileName), ex);
        }
        /// <summary>
        /// Up to date only when all of these hold: the file exists, ExpectedLength is positive and
        /// equals the file size, and the UTC write time matches exactly. An ExpectedLength of 0
        /// therefore never counts as up to date.
        /// </summary>
        private static bool IsDownloadUpToDate(FileDownload download)
        {
            if (!String.IsNullOrEmpty(download.LocalPath))
            {
                string fileName = Path.Combine(download.RemotePath, download.LocalPath);
                if (File.Exists(fileName))
                {
                    FileInfo currentFileInfo = new FileInfo(fileName);
                    if (download.ExpectedLength > 0)
                    {
                        if (currentFileInfo.Length == download.ExpectedLength)
                        {
                            if (currentFileInfo.LastWriteTimeUtc == download.LastWriteTimeUtc)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        private static void CreateEmptyFile(string outputFileName)
        {
            // File.Create truncates an existing file to zero bytes, so this also empties a file
            // that is already there.
            using (FileStream fs = File.Create(outputFileName))
            { fs.Close(); }
            // Clears attributes such as read-only or hidden that may remain on a file of the same
            // name.
            File.SetAttributes(outputFileName, FileAttributes.Normal);
        }
        private static byte[] ComputeFileHash(string outputFileName)
        {
            using (MD5 md5 = MD5.Create())
            {
                try
                {
                    using (Stream inStream = System.IO.File.OpenRead(outputFileName))
                    {
                        // Reads the file as a stream rather than loading it whole, and returns the
                        // 16-byte MD5 digest.
                        return md5.ComputeHash(inStream);
                    }
                }
                catch (System.IO.IOException ex)
                {
                    // Only a locked file becomes DownloadFileInUseException; the bare throw below
                    // rethrows every other IOException with its stack trace kept.
                    DownloadFileInUseException cloned = CreateFileInUseException(ex, outputFileName);
                    if (cloned != null)
                    {
                        throw cloned;
                    }
                    throw;
                }
            }
        }
        private static string GetLocalFilePath(FileDownload download)
        {
            if (!String.IsNullOrEmpty(download.LocalPath))
            {
                // Path.Combine returns LocalPath alone when it is rooted, so an absolute LocalPath
                // ignores RemotePath.
                return Path.Combine(download.RemotePath, download.LocalPath);
            }
            return null;
        }
        private static string GetPartialFilePath(FileDownload download)
        {
            if (!String.IsNullOrEmpty(download.LocalPath))
            {
                // The extra .ftopdownload suffix keeps the partial file apart from the finished
                // file of the same name.
                return Path.Combine(download.RemotePath, download.LocalPath + ".ftopdownload");
            }
            return null;
        }
        private static bool ShouldReportProgress(DateTime lastReportTime, long previousOffset, long currentOffset, long offset)
        {
            bool result = false;
            // Only whole elapsed seconds are compared, because integer division truncates: 1.9
            // seconds counts as 1.
            if ((DateTime.Now - lastReportTime).Ticks / TimeSpan.TicksPerSecond >= c0b0b2eb0318bfc4bd1b8b05b354f25dd.c4129bd1e0d8c2d2412b8e24ca5142227)
            {
                result = true;
            }
            else if (offset > 0)
            {
                // Scales the bytes moved since the last report by offset into ticks; for example
                // 500 bytes with offset 1000 gives 500 * 10,000,000 / 1000 = 5,000,000 ticks, half
                // a second.
                int chunkTicks = (int)((currentOffset - previousOffset) * TimeSpan.TicksPerSecond / offset);
                int intervalTicks = (int)(c0b0b2eb0318bfc4bd1b8b05b354f25dd.c4129bd1e0d8c2d2412b8e24ca5142227 * TimeSpan.TicksPerSecond);
                // With an interval of 1 second (10,000,000 ticks), those 5,000,000 ticks are
                // smaller, so a report is due; a chunk that fills the interval or more waits for
                // the elapsed-time test.
                if (intervalTicks > chunkTicks)
                {
                    result = true;
                }
            }
            return result;
        }
        private static void ReportProgress(FileDownload download, string outputFileName, FileStream fileStream)
        {
            DownloadStatus status = DownloadStatus.Success;
            if (download != null)
            {
                if (fileStream != null)
                {
                    fileStream.Flush();  // flush any buffered bytes
                }
                try
                {
                    // Position is read after the flush, so the callback sees every byte already
                    // written; without a stream, the download's Offset is passed as both counts.
                    status = ProtectedHolder25.ce7e0d32ebab5059bd31daa93d502819e(download.StatusCallback, fileStream != null ? fileStream.Position : download.Offset, download.Offset, download.UserState, null);
                }
                catch (Exception ex)
                {
                    // Any exception from the callback is wrapped, so callers see a single
                    // CommunicationException type.
                    throw new CommunicationException("Failed to SendUpdateFileInfo.", ex);
                }
                if (status != DownloadStatus.Success)
                {
                    if (status == DownloadStatus.RemoteFileChangedError)
                    {
                        if (fileStream != null)
                        {
                            // The stream is closed before the delete, since Windows refuses to
                            // delete a file that is still open.
                            fileStream.Close();
                        }
                        File.Delete(outputFileName);
                    }
                    // Any status other than Success ends the download with an exception; only
                    // RemoteFileChangedError also removes the file.
                    throw new DownloadFailedException(status == DownloadStatus.RemoteFileChangedError ? "Remote file changed during download" : "File download failed");
                }
            }

        }
        private static void ReportProgress(FileUpload upload, string outputFileName, FileStream fileStream)
        {
            UploadStatus status = UploadStatus.Success;
            if (upload != null)
            {
                try
                {
                    // Without a stream, Length is passed as both the current and the total count.
                    status = ProtectedHolder23.ce7e0d32ebab5059bd31daa93d502819e(upload.StatusCallback, fileStream != null ? fileStream.Position : upload.Length, upload.Length, upload.UserState, null);
                }
                catch (Exception ex)
                {
                    if (upload.Request != null)
                    {
                        // The request is aborted before throwing so the pending upload stops; the
                        // same exception is both stored in upload.Error and thrown.
                        upload.Request.Abort();
                    }
                    throw upload.Error = new CommunicationException("Failed to SendUpdateFileInfo.", ex);
                }
                if (status != UploadStatus.Success)
                {
                    if (upload.Request != null)
                    {
                        upload.Request.Abort();
                    }
                    throw upload.Error = new UploadFailedException("File upload failed");
                }
            }
        }
        /// <summary>
        /// Any char at 0x80 or above lies outside 7-bit ASCII; an empty name returns false, and a
        /// null name throws NullReferenceException from ToCharArray.
        /// </summary>
        private static bool ContainsNonAsciiChars(string outputFileName)
        {
            char[] chars = outputFileName.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                char ch = chars[i];
                if (ch >= 0x80)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The first flag is the one Dispose sets; the second gives a separate message for a
        /// connection closed by the server.
        /// </summary>
        private void CheckNotDisposed()
        {
            if (c5b08a6d820359a156d61c35c42dcc404)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            if (cdd750217a057b18f3bdb75db5418aa79)
            {
                throw new ObjectDisposedException("CommunicationProvider", "Server closed the connection");
            }
        }
        /// <summary>
        /// Returns at once when already disposed, so repeated calls do nothing. Fields are released
        /// only when disposing is true, but the disposed flag is set in either case.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (c5b08a6d820359a156d61c35c42dcc404)
            {
                return;
            }
            if (disposing)
            {
                if (cab4ff43a0b6942d6aeb2aeb3761ce1fb != null) { cab4ff43a0b6942d6aeb2aeb3761ce1fb.Dispose(); cab4ff43a0b6942d6aeb2aeb3761ce1fb = null; }
                if (c9e39875b40a8a8eebcada7ebedc2d674 != null) { c9e39875b40a8a8eebcada7ebedc2d674 = null; }
            }
            c5b08a6d820359a156d61c35c42dcc404 = true;
            GC.SuppressFinalize(this);
        }
    }
}
