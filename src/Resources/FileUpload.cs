/*
 * Describes one upload exchange built from a local folder and a file name. The first constructor
 * joins them into a path and reads the file's length and last-write time (UTC) right away. If the
 * file does not exist, FileInfo.Length throws, so construction fails. The second constructor
 * chains to the first and, when resume is true, replaces Identifier with a value read through
 * ResourceDataReader.
 */
namespace Resources
{
    using System;
    using System.IO;

    internal class FileUpload : WebExchange
    {
        internal string LocalFolder;
        internal string FileName;
        internal string FilePath;
        internal long Length;
        internal DateTime LastWriteUtc;
        internal bool Resume;
        internal string Note;
        internal string Tag;
        internal string Description;
        internal VelriVia.UploadStatusDelegate StatusCallback;
        internal object UserState;

        internal FileUpload(FileTransfer owner, string localFolder, string fileName, VelriVia.UploadStatusDelegate statusCallback, object userState, object connection) : base(owner, null, connection)
        {
            this.LocalFolder = localFolder;
            this.FileName = fileName;
            this.StatusCallback = statusCallback;
            this.UserState = userState;
            // For example, "C:\data" and "a.txt" give "C:\data\a.txt". If fileName is itself
            // rooted, Path.Combine drops the folder part.
            string path = Path.Combine(localFolder, fileName);
            FileInfo info = new FileInfo(path);
            this.Length = info.Length;
            // Size and timestamp are taken once at construction, so later changes to the file are
            // not reflected in these fields.
            this.LastWriteUtc = info.LastWriteTimeUtc;
        }

        internal FileUpload(FileTransfer owner, bool resume, string localFolder, string fileName, VelriVia.UploadStatusDelegate statusCallback, object userState, object connection) : this(owner, localFolder, fileName, statusCallback, userState, connection)
        {
            this.Resume = resume;
            // When resume is false, Identifier is left as it was after the chained constructor.
            if (resume)
            {
                // The int result is cast to uint, so a negative value wraps around; for example,
                // -1 becomes 4294967295.
                this.Identifier = (uint) ResourceDataReader.ReadInt(0x11a6);
            }
        }
    }
}
