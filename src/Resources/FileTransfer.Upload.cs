/*
 * Writes an HTTP download response stream to a local file, uploads a local file over HTTP, FTP or
 * an external path, and probes a remote file with a retried GET. WriteStreamToFile writes
 * read-ahead bytes and then the stream. It feeds the MD5 and calls DownloadChunk for progress,
 * then checks the length and hash. UploadFileCore allows one upload at a time through syncLock and
 * picks the route from ShouldBypassProxy and the request type. ExecuteWithRetries fills
 * ExpectedLength and LastWriteTimeUtc on a FileUpload from a GET response.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Security;
using VelriVia;

using Shared = VelriVia.Shared;

namespace Resources
{
  internal sealed partial class FileTransfer : VelriVia.IComm, IUploader, IDisposable
  {
    /// <summary>
    /// The file ends with initialData followed by the stream bytes. download.Offset is set to the
    /// final file position before the length and hash checks, so it holds even when a check throws.
    /// buffer is also used as the zero-length input that finalizes the hash.
    /// </summary>
    private static void WriteStreamToFile(FileDownload download, Stream responseStream, string fileName, byte[] initialData, byte[] buffer)
    {
      try
      {
        int count;
        FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Write);
        try
        {
          // totalDataBytesForCurrentFileDone counts bytes since the last DownloadChunk call and is
          // reset after each one. bytesWritten keeps the running total used for the length checks.
          long totalDataBytesForCurrentFileDone = 0L;
          // lastReported starts at tick zero, so the first check compares against the earliest
          // possible time.
          DateTime lastReported = new DateTime(0L);
          uint bytesWritten = 0U;
          if (download.StatusCallback != null)
          {
            if (FileTransfer.ShouldRetryTransfer(lastReported, totalDataBytesForCurrentFileDone, fileStream.Position, download.Offset))
            {
              lastReported = DateTime.Now;
              FileTransfer.DownloadChunk(download, fileName, fileStream);
              totalDataBytesForCurrentFileDone = 0L;
            }
          }
          // Read-ahead bytes are written and hashed before any stream data, so both the file and
          // the hash follow the original byte order.
          if (initialData != null && initialData.Length > 0)
          {
            fileStream.Write(initialData, 0, initialData.Length);
            if (download.Md5 != null)
              download.Md5.TransformBlock(initialData, 0, initialData.Length, (byte[]) null, 0);
            totalDataBytesForCurrentFileDone += (long) initialData.Length;
            bytesWritten += (uint) initialData.Length;
          }
          // Reading is skipped when a positive ExpectedLength is already met by initialData. For
          // example, ExpectedLength 100 with 100 bytes of initialData reads nothing more.
          if (download.ExpectedLength <= 0L || (long) bytesWritten < download.ExpectedLength)
          {
            TimeoutStream timeoutStream = new TimeoutStream(responseStream);
            try
            {
              if (timeoutStream.CanTimeout)
              {
                // readTimeout is in seconds and 0 maps to -1, which means no timeout. For example,
                // 30 becomes 30000 ms.
                if (download.owner.readTimeout.HasValue)
                  timeoutStream.ReadTimeout = download.owner.readTimeout.Value == 0U ? -1 : (int) download.owner.readTimeout.Value * 1000;
              }
              if (download.owner.resumeOffset > 0L)
                timeoutStream.BandwidthLimitBytesPerSec = download.owner.resumeOffset;
              BinaryReader binaryReader = new BinaryReader((Stream) timeoutStream);
              try
              {
                // The loop ends when Read returns 0 at end of stream, or through the break below
                // once enough bytes are in.
                while ((count = binaryReader.Read(buffer, 0, buffer.Length)) > 0)
                {
                  fileStream.Write(buffer, 0, count);
                  totalDataBytesForCurrentFileDone += (long) count;
                  bytesWritten += (uint) count;
                  if (download.StatusCallback != null)
                  {
                    if (FileTransfer.ShouldRetryTransfer(lastReported, totalDataBytesForCurrentFileDone, fileStream.Position, download.Offset))
                    {
                      lastReported = DateTime.Now;
                      FileTransfer.DownloadChunk(download, fileName, fileStream);
                      totalDataBytesForCurrentFileDone = 0L;
                    }
                  }
                  // Each chunk is hashed in the same order it was written, after the progress
                  // check.
                  if (download.Md5 != null)
                    download.Md5.TransformBlock(buffer, 0, count, (byte[]) null, 0);
                  // The last chunk is written whole before this check, so an overshoot past
                  // ExpectedLength still reaches the size check after the loop.
                  if (download.ExpectedLength > 0L && (long) bytesWritten >= download.ExpectedLength)
                    break;
                }
              }
              finally
              {
                if (binaryReader != null)
                  ((IDisposable) binaryReader).Dispose();
              }
            }
            finally
            {
              if (timeoutStream != null)
                ((IDisposable) timeoutStream).Dispose();
            }
          }
          // Flushing first makes Position reflect bytes actually on disk before it is saved as the
          // resume offset.
          fileStream.Flush();
          download.Offset = fileStream.Position;
          fileStream.Close();
          if (download.ExpectedLength > 0L && download.ExpectedLength != (long) bytesWritten)
            throw ElvavelException.ToClientException(string.Format(Strings.client_file_size_downloaded, (object) bytesWritten, (object) download.ExpectedLength));
          if (download.Md5 != null)
          {
            // A zero-length final block completes the MD5. The result is compared byte by byte
            // with the expected download.Hash.
            download.Md5.TransformFinalBlock(buffer, 0, 0);
            if (!Shared.ArraysEqual(new ByteArrayComparer(), download.Md5.Hash, download.Hash))
              throw Error.ToException(string.Format(Strings.client_file_hash_incorrect, (object) download.Md5.Hash, (object) download.Hash));
          }
        }
        finally
        {
          if (fileStream != null)
            ((IDisposable) fileStream).Dispose();
        }
      }
      catch (IOException ex)
      {
        // An IOException becomes the file-in-use exception when CreateFileInUseException returns
        // one. Otherwise it is rethrown with its stack intact.
        VelriVia.DownloadFileInUseException fileInUseException = FileTransfer.CreateFileInUseException(ex, fileName);
        if (fileInUseException != null)
          throw fileInUseException;
        throw;
      }
      // One last progress call is made with a null stream after the file is closed, and only when
      // a callback is set.
      if (download.StatusCallback == null)
        return;
      FileTransfer.DownloadChunk(download, fileName, (FileStream) null);
    }

    /// <summary>
    /// Appends one line per entry, with a null value written as an empty string. A null or empty
    /// dictionary adds nothing.
    /// </summary>
    private static void AppendHeaders(StringBuilder stringBuilder, Dictionary<String, String> dict)
    {
      if (dict == null)
        return;
      if (dict.Count <= 0)
        return;
      using (Dictionary<string, string>.Enumerator enumerator = dict.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          KeyValuePair<string, string> current = enumerator.Current;
          stringBuilder.AppendLine(string.Format(Strings.common_public_kvp_output, (object) current.Key, (object) (current.Value ?? string.Empty)));
        }
      }
    }

    /// <summary>
    /// Takes the resume route with no remote file path.
    /// </summary>
    public void UploadFile(string filePath, string fileName, VelriVia.UploadOverwritePolicy policy, VelriVia.UploadStatusDelegate statusDelegate, object statusUserData, out string uploadLocation)
    {
      this.UploadFileCore(true, filePath, fileName, (string) null, policy, statusDelegate, statusUserData, out uploadLocation);
    }

    /// <summary>
    /// Takes the non-resume route and passes filePath through.
    /// </summary>
    public void Upload(string localFolder, string fileName, string filePath, VelriVia.UploadOverwritePolicy uploadPolicy, VelriVia.UploadStatusDelegate statusDelegate, object statusUserData, out string uploadLocation)
    {
      this.UploadFileCore(false, localFolder, fileName, filePath, uploadPolicy, statusDelegate, statusUserData, out uploadLocation);
    }

    internal void UploadFileCore(bool resume, string localFolder, string fileName, string filePath, VelriVia.UploadOverwritePolicy policy, VelriVia.UploadStatusDelegate statusDelegate, object statusUserData, out string uploadLocation)
    {
      uploadLocation = (string) null;
      string str = System.IO.Path.Combine(localFolder, fileName);
      // Security flag value 1 is always checked. Value 2 is checked as well when ShouldBypassProxy
      // is true.
      this.CheckSecurityFlags((SecurityFlags) 1);
      if (this.ShouldBypassProxy())
        this.CheckSecurityFlags((SecurityFlags) 2);
      // The file must exist before the lock is tried, so a missing file fails without touching
      // upload state.
      if (!File.Exists(str))
        throw new FileNotFoundException(Strings.client_file_not_found, str);
      new FileInfo(str);
      // TryEnter does not block. A second upload started while one runs fails at once with
      // upload_already_in_progress instead of waiting.
      if (Monitor.TryEnter(this.syncLock))
      {
        try
        {
          // isCancelled is cleared at start and again in finally, so a cancel from an earlier
          // upload cannot stop this one.
          this.isCancelled = false;
          if (this.ShouldBypassProxy())
          {
            this.UploadFileExternal(resume, localFolder, fileName, policy, statusDelegate, statusUserData);
          }
          else
          {
            // The concrete request type picks the protocol. The HTTP overload receives resume and
            // filePath; the FTP overload receives neither.
            WebRequest request = this.CreateElvaVelWebRequest();
            HttpWebRequest httpWebRequest = request as HttpWebRequest;
            FtpWebRequest ftpWebRequest = request as FtpWebRequest;
            if (httpWebRequest == null && ftpWebRequest == null)
              throw Error.ToException(string.Format(Strings.comm_send_http_request_failed, (object) this.serverAddress));
            if (httpWebRequest != null)
            {
              this.UploadFile(resume, localFolder, fileName, filePath, policy, statusDelegate, statusUserData, httpWebRequest);
            }
            else if (ftpWebRequest != null)
            {
              this.UploadFile(localFolder, fileName, policy, statusDelegate, statusUserData, ftpWebRequest);
            }
          }
          // uploadLocation is set only after the transfer returns, preferring endpointUri and
          // falling back to serverAddress.
          uploadLocation = this.endpointUri ?? this.serverAddress;
        }
        finally
        {
          this.isCancelled = false;
          Monitor.Exit(this.syncLock);
        }
      }
      else
        throw Error.ToException(Strings.upload_already_in_progress);
    }

    /// <summary>
    /// Clears any earlier error and response and creates a fresh request before sending. Resume
    /// uploads go through SendRequestAndWait, others through SendRangedRequest.
    /// </summary>
    private void InitializeRequest(FileUpload upload)
    {
      upload.Error = (Exception) null;
      upload.HttpRequest = this.CreateElvaVelWebRequest() as HttpWebRequest;
      FileTransfer.NormalizeRequestMethod(upload.HttpRequest);
      upload.HttpResponse = (HttpWebResponse) null;
      if (upload.Resume)
      {
        this.SendRequestAndWait(upload);
        return;
      }
      this.SendRangedRequest(upload);
    }

    /// <summary>
    /// Any method other than POST or PUT is forced to PUT; for example, GET becomes PUT.
    /// </summary>
    private static void NormalizeRequestMethod(HttpWebRequest httpWebRequest)
    {
      if (httpWebRequest.Method != "POST" && httpWebRequest.Method != "PUT")
        httpWebRequest.Method = "PUT";
    }

    /// <summary>
    /// Each TimeoutCommException adds one to attemptNumber, so up to maxRetries + 1 attempts are
    /// made. With maxRetries 3, a timeout on attempt 3 raises the count to 4 and throws
    /// comm_maximum_retries. Success or a 404 breaks the loop.
    /// </summary>
    private void ExecuteWithRetries(FileUpload upload, bool bJustCheckRemoteFileExists, out bool out_bFileNotFound, out uint attemptNumber)
    {
      attemptNumber = 0U;
      out_bFileNotFound = false;
      while (attemptNumber <= this.maxRetries)
      {
        HttpWebResponse httpWebResponse = (HttpWebResponse) null;
        try
        {
          try
          {
            HttpWebRequest httpWebRequest;
            // Resume uploads probe the URL resolved from serverAddress; other uploads use the
            // default request target.
            if (!upload.Resume)
              httpWebRequest = this.CreateElvaVelWebRequest() as HttpWebRequest;
            else
              httpWebRequest = this.CreateElvaVelWebRequest(this.ResolveUrl(this.serverAddress)) as HttpWebRequest;
            httpWebRequest.Method = "GET";
            httpWebRequest.KeepAlive = false;
            httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse();
            // The response callback fires only in check-only mode, before the status is tested.
            if (bJustCheckRemoteFileExists)
              FileTransfer.OnResponseReceived(this, (int) httpWebResponse.StatusCode, httpWebResponse);
            if ((int) httpWebResponse.StatusCode != 200)
              throw ElvavelException.ToClientException((int) httpWebResponse.StatusCode, string.Format(Strings.comm_http_request_response_failure, (object) httpWebResponse.StatusCode, (object) httpWebResponse.StatusDescription));
            // ContentLength can be -1 when the server sends no length, and that value is stored as
            // is.
            upload.ExpectedLength = httpWebResponse.ContentLength;
            upload.LastWriteTimeUtc = httpWebResponse.LastModified.ToUniversalTime();
            break;
          }
          catch (TimeoutCommException)
          {
            attemptNumber = attemptNumber + 1U;
            if (attemptNumber > this.maxRetries)
              throw StreamException.ToInvalidOperationException(Strings.comm_maximum_retries, (Exception) null);
          }
          catch (WebException ex)
          {
            // A 404 only sets out_bFileNotFound and leaves the loop. Any other failure throws with
            // the HTTP status, or with the WebExceptionStatus value as the code when there is no
            // response.
            httpWebResponse = ex.Response as HttpWebResponse;
            if (httpWebResponse != null)
              out_bFileNotFound = (int) httpWebResponse.StatusCode == 404;
            if (!out_bFileNotFound)
            {
              int code = (int) (httpWebResponse == null ? (HttpStatusCode) ex.Status : httpWebResponse.StatusCode);
              throw ElvavelException.ToClientException(code, string.Format(Strings.comm_http_request_response_failure, (object) code, (object) ex.Message));
            }
            break;
          }
        }
        finally
        {
          // Runs for every attempt, so error responses taken from a WebException are closed too.
          if (httpWebResponse != null)
            httpWebResponse.Close();
        }
      }
    }
  }
}
