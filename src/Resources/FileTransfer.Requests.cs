/*
 * Sends a file upload to an HTTP server through HttpWebRequest, with one synchronous caller thread
 * and asynchronous callbacks. EnsureRemoteDirectories first probes each folder of the server
 * address with GET requests. SendRequestAndWait wraps the file bytes in a header text and a
 * closing delimiter and hands off to OnRequestStreamReady. SendRangedRequest instead sends only
 * the remaining raw bytes, with a range header, through OnRangedStreamReady. Both paths end in
 * OnResponseReceived, and failures are stored in upload.Error rather than thrown. The caller
 * resets upload.finished and blocks on it until a callback sets it.
 */
using System;
using System.Net;
using VelriVia;
using System.IO;
using System.Text;

namespace Resources
{
    internal sealed partial class FileTransfer : IComm, IUploader, IDisposable
    {
        private void EnsureRemoteDirectories(FileUpload upload)
        {
            Uri uri = new Uri(serverAddress);
            string dir = Path.GetDirectoryName(uri.AbsolutePath); //We remove the file name
            if (!string.IsNullOrEmpty(dir))
            {
                dir = dir.Trim(new char[] { '/', '\\' }).Replace('\\', '/'); //All OSs accept '/', only windows accepts '\'
            }
            if (string.IsNullOrEmpty(dir)) return;
            // Checks the whole directory first with ret404IfNotFound false, so a 404 here returns
            // instead of throwing. Only an unsuccessful check falls through to the per-level walk.
            if (CheckResourceExists(upload, uri.GetLeftPart(UriPartial.Authority) + "/" + dir + "/", false)) return;

            string[] arrDir = dir.Split('/');
            string route = uri.GetLeftPart(UriPartial.Authority);
            foreach (string s in arrDir)
            {
                route += "/" + s;
                bool ret = CheckResourceExists(upload, route + "/");
            }
        }

        /// <summary>
        /// Returns true on a 200 answer. Because &amp;&amp; binds tighter than ||, the catch path
        /// returns early only for a 200, or for a 404 when ret404IfNotFound is false. Every other
        /// failure is rethrown with a numeric code.
        /// </summary>
        private bool CheckResourceExists(FileUpload upload, string route, bool ret404IfNotFound = true)
        {
            bool ret = false;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                request = CreateWebRequest(route) as HttpWebRequest;
                request.Method = "GET";
                request.KeepAlive = false;
                response = (HttpWebResponse)request.GetResponse();
                // GetResponse throws a WebException for error statuses, so this guard covers
                // success codes other than 200, such as 204.
                if (response.StatusCode != HttpStatusCode.OK)
                    throw SingletonHolder21.Create((int)response.StatusCode, string.Format(SR.ErrorConnectingToServer, response.StatusCode, response.StatusDescription));
                ret = true;
            }
            catch (WebException ex)
            {
                response = ex.Response as HttpWebResponse;
                if (response != null)
                {
                    if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NotFound && !ret404IfNotFound)
                        return (int)response.StatusCode == ResourceDataReader.ReadInt(2994);
                }

                // With no HTTP response, as on a DNS or connection failure, the WebExceptionStatus
                // value is used as the code.
                int code = response == null ? (int)ex.Status : (int)response.StatusCode;

                throw SingletonHolder21.Create(code, string.Format(SR.ErrorConnectingToServer, code, ex.Message));

            }
            finally
            {
                // Also closes the response taken from the WebException, including when the catch
                // block returns early.
                if (response != null) response.Close();
            }
            return ret;
        }

        /// <summary>
        /// Sends the file as a POST inside an envelope. ContentLength must equal exactly what
        /// OnRequestStreamReady writes.
        /// </summary>
        private void SendRequestAndWait(FileUpload upload)
        {
            try
            {
                WaitForListener(upload);
                upload.HttpRequest.Method = "POST";
                upload.HttpRequest.ProtocolVersion = (httpVersion == HttpVersion.Version10) ? httpVersion : HttpVersion.Version11;

                upload.HttpRequest.UserAgent = userAgent;
                if (!customHeaders.ContainsKey("Content-Type"))
                {
                    // The Description is appended to the content type and reused below in the
                    // closing --Description-- delimiter.
                    upload.HttpRequest.ContentType = SR.ContentType + upload.Description;
                }
                // Only the part the server does not yet have is counted. Example: with Length 1000
                // and RemoteLength 400, 600 file bytes are counted.
                long length = upload.Length;
                if (upload.RemoteLength.HasValue) length -= upload.RemoteLength.Value;
                {
                    StringBuilder sb = new StringBuilder();
                    AddHeaders(upload, sb);
                    // Built with the same AddHeaders call as OnRequestStreamReady, so the counted
                    // header bytes match the written ones.
                    length += Encoding.ASCII.GetBytes(sb.ToString()).Length;
                }
                {
                    long l = length;
                    Encoding encoding = Encoding.ASCII;
                    string str = String.Concat(
                        Environment.NewLine,
                        "--",
                        upload.Description,
                        "--",
                        Environment.NewLine);
                    // The string must stay the same as the trailer built in OnRequestStreamReady,
                    // or ContentLength will not match the body.
                    length = l + encoding.GetBytes(str).Length;
                }
                upload.HttpRequest.ContentLength = length;

                AppendHeaders(upload.HttpRequest, customHeaders);

                if (credentials == null) upload.HttpRequest.AllowWriteStreamBuffering = true;

                IAsyncResult IActionResult;

                // Resetting before BeginGetRequestStream means a Set from a fast callback is not
                // lost before WaitOne.
                upload.finished.Reset();
                IActionResult = upload.HttpRequest.BeginGetRequestStream(OnRequestStreamReady, upload);
                AddListener(upload, IActionResult);
                // Blocks until OnRequestStreamReady fails or OnResponseReceived finishes, since
                // both of them set finished.
                upload.finished.WaitOne();
            }
            catch (Exception ex)
            {
                // Errors are stored on the upload for the caller to inspect instead of being
                // propagated.
                upload.Error = ex;
            }
        }

        private void SendRangedRequest(FileUpload upload)
        {
            try
            {
                HttpWebRequest request = upload.HttpRequest;
                // Any configured method other than POST, compared without regard to case, is sent
                // as PATCH.
                request.Method = (method.Equals("POST", StringComparison.InvariantCultureIgnoreCase)) ? "POST" : "PATCH";
                request.ProtocolVersion = (httpVersion == HttpVersion.Version10) ? httpVersion : HttpVersion.Version11;
                long length = upload.Length;
                if (upload.RemoteLength.HasValue) length -= upload.RemoteLength.Value;
                // The body is raw file data with no envelope, so the length is just the remaining
                // bytes.
                request.ContentLength = length;

                request.UserAgent = userAgent;
                if (!customHeaders.ContainsKey("Content-Type"))
                    request.ContentType = SR.ContentType;
                AppendHeaders(request, customHeaders);
                if (upload.RemoteLength.HasValue && upload.RemoteLength.Value > 0)
                {
                    // Added only when part of the file is already on the server. Example: with
                    // Length 1000 and RemoteLength 400, the format arguments are 400, 999 and
                    // 1000.
                    request.Headers.Add("X-CalcEngine-Range", string.Format(SR.RangeHeaderFormatString, upload.RemoteLength.Value, upload.Length - 1, upload.Length));
                }

                if (credentials == null) request.AllowWriteStreamBuffering = true;
                upload.finished.Reset();

                IAsyncResult IActionResult = upload.HttpRequest.BeginGetRequestStream(OnRangedStreamReady, upload);
                AddListener(upload, IActionResult);
                upload.finished.WaitOne();
            }
            catch (Exception ex)
            {
                upload.Error = ex;
            }
        }

        /// <summary>
        /// Runs on a callback thread once the request stream is available. It writes the header
        /// text, then passes the closing delimiter to WriteToStream, then starts waiting for the
        /// response.
        /// </summary>
        private static void OnRequestStreamReady(IAsyncResult asynchronousResult)
        {
            FileUpload upload = null;
            Stream stream = null;
            try
            {
                upload = (FileUpload)asynchronousResult.AsyncState;
                HttpWebRequest request = upload.HttpRequest;
                stream = request.EndGetRequestStream(asynchronousResult);

                //Write envelope
                StringBuilder sb = new StringBuilder();
                AddHeaders(upload, sb);
                byte[] postData = Encoding.ASCII.GetBytes(sb.ToString());
                stream.Write(postData, 0, postData.Length);

                var enc = System.Text.Encoding.ASCII;
                postData = enc.GetBytes(
                    Environment.NewLine +
                    "--" +
                    upload.Description +
                    "--" +
                    Environment.NewLine);

                WriteToStream(upload, stream, postData);

                // From here on, OnResponseReceived is responsible for setting finished.
                IAsyncResult IActionResult = request.BeginGetResponse(OnResponseReceived, upload);
                StartListener(upload, IActionResult);
            }
            catch (Exception ex)
            {
                // Setting finished here releases the waiting sender when the response callback
                // will never run.
                if (upload != null)
                {
                    upload.Error = ex;
                    upload.finished.Set();
                }
            }
            finally
            {
                if (stream != null)
                {
                    // A failure while closing the stream is ignored so that it cannot replace the
                    // error already recorded.
                    try { stream.Close(); }
                    catch (Exception) { }
                }
            }
        }

        private static void OnRangedStreamReady(IAsyncResult asynchronousResult)
        {
            FileUpload upload = null;
            Stream stream = null;
            try
            {
                upload = (FileUpload)asynchronousResult.AsyncState;
                HttpWebRequest request = upload.HttpRequest;
                stream = request.EndGetRequestStream(asynchronousResult);
                // Passes null because a ranged body has no closing delimiter.
                WriteToStream(upload, stream, null);

                IAsyncResult IActionResult = request.BeginGetResponse(OnResponseReceived, upload);
                StartListener(upload, IActionResult);
            }
            catch (Exception ex)
            {
                if (upload != null)
                {
                    upload.Error = ex;
                    upload.finished.Set();
                }
            }
            finally
            {
                if (stream != null)
                {
                    try { stream.Close(); }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Callback procedure for an asynchronous call to the server.
        /// </summary>
        /// <param name="asynchronousResult">Async state created when the request stream was written.</param>
        private static void OnResponseReceived(IAsyncResult asynchronousResult)
        {
            FileUpload upload = null;
            try
            {
                // The cast relies on the FileUpload that both senders pass as the async state.
                upload = (FileUpload)asynchronousResult.AsyncState;
                HttpWebRequest request = upload.HttpRequest;
                WebResponse response = upload.HttpRequest.EndGetResponse(asynchronousResult);
                if ((response as HttpWebResponse) == null)
                {
                    throw SingletonHolder25.Create(SR.CouldNotPerformOperation);
                }

                upload.HttpResponse = (HttpWebResponse)response;
                HttpStatusCode status = upload.HttpResponse.StatusCode;

                if (upload.owner.method == "POST")
                {
                    // Called for POST uploads, with the status code and response, before the
                    // status is checked.
                    LoadPostPipeliningAtSite(upload.owner, (int)status, upload.HttpResponse);
                }

                // Statuses 202, 200 and 204 count as success. Any other status is thrown and then
                // recorded by the general catch.
                if (status != HttpStatusCode.Accepted && status != HttpStatusCode.OK && status != HttpStatusCode.NoContent)
                    throw SingletonHolder21.Create((int)status, string.Format(SR.ErrorConnectingToServer, upload.HttpResponse.StatusCode, upload.HttpResponse.StatusDescription));
            }
            catch (WebException webex)
            {
                if (upload != null)
                {
                    HttpWebResponse response = webex.Response as HttpWebResponse;
                    // With no HTTP response, the numeric value of WebExceptionStatus.UnknownError
                    // serves as the code.
                    int errorCode = response == null ? (int)WebExceptionStatus.UnknownError : (int)response.StatusCode;
                    if (response != null) response.Close();

                    if (upload.RemoteLength.HasValue)
                    {
                        if (upload.RemoteLength.Value > 0 && errorCode >= 500 && errorCode < 600) //This can be a timeout. Try again with a smaller message.
                        {
                            // A C0999Type is recorded in place of the WebException for a 5xx
                            // status on an upload that had already resumed.
                            upload.Error = new C0999Type();
                            return;
                        }
                    }

                    upload.Error = webex;
                }
            }
            catch (Exception ex)
            {
                if (upload != null) upload.Error = ex;
            }
            finally
            {
                // Runs on every path, including the early return, so the waiting sender always
                // wakes.
                if (upload.HttpResponse != null) upload.HttpResponse.Close();
                upload.finished.Set();
            }
        }
    }
}
