/*
 * Disposable uploader whose Upload applies an overwrite policy, calls a status callback, and
 * returns its result through out.
 */
namespace Resources {
    internal interface IUploader : System.IDisposable
{
    void Upload(string localFolder, string fileName, string filePath, VelriVia.UploadOverwritePolicy overwritePolicy, VelriVia.UploadStatusDelegate statusCallback, object userState, out string result);
}
}
