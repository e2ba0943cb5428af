/*
 * Moves file data over HTTP. CopyResponseToFile streams a web response body into a local file
 * block by block. Along the way it can skip a resume offset, trim data beyond transferData.Offset,
 * report progress through DownloadChunk and check a digest before setting the finished event.
 * SetRangeHeader and SetRestrictedHeader put a header on an HttpWebRequest through a reflected
 * WebHeaderCollection method cached in the static headerSetterMethod. BuildRequestText writes a
 * raw request and records in IsDone which length branch it took. ReadResponseHeaders sends such a
 * request, parses the reply headers and checks the status against that IsDone value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.IO;
using System.Reflection;
using VelriVia;

namespace Resources
{
    internal sealed partial class FileTransfer : IComm, IUploader, IDisposable
    {
        /// <summary>
        /// The loop stops when a read returns a count at or below a resource threshold, or when
        /// trimming against Offset re-reads the completion flag. After the file is closed, Offset
        /// holds the final write position and the digest is checked. The finished event is set only
        /// when no exception leaves the method.
        /// </summary>
        private static void CopyResponseToFile(FileDownload transferData, string fileToSave, byte[] buf, bool discardUnwantedData)
        {
            // Флаг скачивания всего файла.
            bool downloadCompleted = ResourceDataReader.ReadInt(2566) != 0;
            try
            {
                // Mode, access and share flags all come from the resource table; an IOException
                // from opening or writing is handled by the catch below.
                using (FileStream fileToSaveStream = new FileStream(fileToSave, (FileMode)ResourceDataReader.ReadInt(2570), (FileAccess)ResourceDataReader.ReadInt(2574), (FileShare)ResourceDataReader.ReadInt(2578)))
                {
                    int bytesSize = 0;
                    using (TimeoutStream responseStream = new TimeoutStream(transferData.Response.GetResponseStream()))
                    {
                        // Установка таймаута.
                        if (responseStream.CanTimeout)
                        {
                            if (transferData.owner.readTimeout.HasValue)
                            {
                                // A non-zero readTimeout is scaled by a resource factor, so 30
                                // becomes 30 times that factor. A zero readTimeout selects a
                                // separate resource value rather than yielding a zero timeout.
                                responseStream.ReadTimeout = transferData.owner.readTimeout.Value != 0 ? (int)transferData.owner.readTimeout.Value * ResourceDataReader.ReadInt(2582) : ResourceDataReader.ReadInt(2586);
                            }
                        }

                        // Если скачиваются не все данные, то поток ответа пропускает первые resumeOffset байт.
                        if (transferData.owner.resumeOffset > ResourceDataReader.ReadInt(2590))
                            responseStream.InitialSkip = transferData.owner.resumeOffset;

                        // Пока не весь файл загружен считывание из потока ведётся блоком размером в buf.
                        // Из блока ведётся запись в файл.
                        using (BinaryReader binaryReaderStream = new BinaryReader(responseStream))
                        {
                            // bytesRead and dateTime start from resource values and describe the
                            // span since the last progress report; both restart after each report.
                            long bytesRead = ResourceDataReader.ReadInt(2594);
                            DateTime dateTime = new DateTime((long)ResourceDataReader.ReadInt(2598));
                            while (!downloadCompleted)
                            {
                                // Progress is reported only when a StatusCallback exists and
                                // ShouldRetryTransfer agrees, given the last report time, bytes
                                // since then, the file position and Offset.
                                if (transferData.StatusCallback != null && ShouldRetryTransfer(dateTime, bytesRead, fileToSaveStream.Position, transferData.Offset))
                                {
                                    dateTime = DateTime.Now;
                                    DownloadChunk(transferData, fileToSave, fileToSaveStream);
                                    bytesRead = ResourceDataReader.ReadInt(2602);
                                }

                                // Read may return fewer bytes than buf.Length, so only bytesSize
                                // bytes are written and hashed below.
                                bytesSize = binaryReaderStream.Read(buf, ResourceDataReader.ReadInt(2606), buf.Length);

                                // A short or empty read ends the loop without touching
                                // downloadCompleted.
                                if (bytesSize <= ResourceDataReader.ReadInt(2610))
                                {
                                    break;
                                }

                                // Данные сверх ожидаемой длины отбрасываются.
                                if (discardUnwantedData)
                                {
                                    // Keeps the file from growing past Offset: at position 900
                                    // with Offset 1000 and a 256-byte block, 1156 >= 1000, so
                                    // bytesSize becomes 1000 - 900 = 100.
                                    if (fileToSaveStream.Position + bytesSize >= transferData.Offset)
                                    {
                                        downloadCompleted = ResourceDataReader.ReadInt(2614) != 0;
                                        bytesSize = (int)(transferData.Offset - fileToSaveStream.Position);
                                    }
                                }

                                fileToSaveStream.Write(buf, ResourceDataReader.ReadInt(2618), bytesSize);
                                
                                // Counts bytes since the last progress report, not since the
                                // start.
                                bytesRead += bytesSize;

                                // Подсчёт хеш-суммы.
                                if (transferData.Md5 != null)
                                {
                                    // The digest is fed exactly the bytes written to the file, so
                                    // trimmed data never enters it.
                                    transferData.Md5.TransformBlock(buf, ResourceDataReader.ReadInt(2622), bytesSize, null, ResourceDataReader.ReadInt(2626));
                                }
                            }
                        }
                        
                        fileToSaveStream.Flush();
                        // From here on, Offset means the position reached in the file, replacing
                        // the expected end used for trimming.
                        transferData.Offset = fileToSaveStream.Position;

                        // The file is closed before the digest comparison, so a mismatch exception
                        // leaves no open handle on it.
                        fileToSaveStream.Close();

                        // После скачивания файла - проверка хеш-суммы.
                        if (transferData.Md5 != null)
                        {
                            // Finalizing is required before Md5.Hash can be read and compared with
                            // transferData.Hash.
                            transferData.Md5.TransformFinalBlock(buf, ResourceDataReader.ReadInt(2630), ResourceDataReader.ReadInt(2634));
                            if (!SingletonHolder23.Invoke(new ByteArrayComparer(), transferData.Md5.Hash, transferData.Hash))
                            {
                                throw SingletonHolder64.Invoke(string.Format(ResourceStringReader.ReadString(60567), transferData.Md5.Hash, transferData.Hash));
                            }
                        }
                    }
                }
            }
            catch (IOException e)
            {
                // CreateFileInUseException may return null. In that case the original IOException
                // is rethrown with its stack trace intact.
                DownloadFileInUseException exception = CreateFileInUseException(e, fileToSave);
                if (exception != null)
                {
                    throw exception;
                }

                throw;
            }

            if (transferData.StatusCallback != null)
            {
                // The final progress report runs after the stream is closed, so it is given
                // FileStreamHolder.Value instead of the disposed file stream.
                DownloadChunk(transferData, fileToSave, FileStreamHolder.Value);
            }

            // Устанавливается сигнал о конце закачивания.
            transferData.finished.Set();
        }

        /// <summary>
        /// A from value below the threshold produces a single-value header and returns early.
        /// Otherwise a header is written only if from differs from a resource value or to is
        /// present. With from null and to 500, the pair format gets the text of string 60769 and
        /// "500"; if both are null, no header is set.
        /// </summary>
        private static void SetRangeHeader(HttpWebRequest request, long? from, long? to)
        {
            // http://www.ietf.org/rfc/rfc2616.txt
            if (from.HasValue)
            {
                if (from.Value < ResourceDataReader.ReadInt(2638))
                {
                    // if start position is less than 0
                    SetRestrictedHeader(request, string.Format(ResourceStringReader.ReadString(60723), from.Value));
                    return;
                }
            }

            if ((from.HasValue && from.Value != ResourceDataReader.ReadInt(2642)) || to.HasValue)
            {
                // if one of the argument is valid
                SetRestrictedHeader(
                    request,
                    string.Format(
                        ResourceStringReader.ReadString(60742),
                        from.HasValue ? from.Value.ToString() : ResourceStringReader.ReadString(60769),
                        to.HasValue ? to.Value.ToString() : string.Empty));
            }
        }

        /// <summary>
        /// The setter is looked up once by name and binding flags from the resource table and
        /// stored in the static headerSetterMethod; later calls reuse it. The header name is string
        /// 58789, the same one BuildRequestText writes.
        /// </summary>
        private static void SetRestrictedHeader(HttpWebRequest request, string value)
        {
            if (headerSetterMethod == null)
            {
                headerSetterMethod = typeof(WebHeaderCollection).GetMethod(ResourceStringReader.ReadString(60772), (BindingFlags)ResourceDataReader.ReadInt(2646));
            }

            MethodInfo setter = headerSetterMethod;
            WebHeaderCollection headers = request.Headers;
            // Array size and slot indices come from the resource table; one slot carries the
            // header name, the other the value.
            object[] arguments = new object[ResourceDataReader.ReadInt(2650)];
            arguments[ResourceDataReader.ReadInt(2654)] = ResourceStringReader.ReadString(58789);
            arguments[ResourceDataReader.ReadInt(2658)] = value;
            setter.Invoke(headers, arguments);
        }

        /// <summary>
        /// IsDone is set on entry and overwritten by whichever length branch runs, so it tells
        /// ReadResponseHeaders which statuses to accept. The text ends with an empty line after all
        /// headers.
        /// </summary>
        private StringBuilder BuildRequestText(
            WebExchange wrd, string host, int port, string requestUri)
        {
            wrd.IsDone = ResourceDataReader.ReadInt(2662) != 0;

            StringBuilder serverLogViev = new StringBuilder();

            // HttpVersion.Version11 selects one protocol string; any other httpVersion selects the
            // other.
            serverLogViev.AppendLine(string.Format(
                ResourceStringReader.ReadString(60809),
                requestUri,
                httpVersion == HttpVersion.Version11 ? ResourceStringReader.ReadString(59117) : ResourceStringReader.ReadString(59110)));
            // Port 0 leaves the host line without a port; port 8080 appends the separator string
            // followed by "8080".
            serverLogViev.AppendLine(string.Format(
                ResourceStringReader.ReadString(59161),
                ResourceStringReader.ReadString(59184),
                host,
                (port == 0) ? string.Empty : ResourceStringReader.ReadString(57285) + port.ToString()));
            serverLogViev.AppendLine(string.Format(ResourceStringReader.ReadString(59124), ResourceStringReader.ReadString(59193), userAgent));
            serverLogViev.AppendLine(string.Format(ResourceStringReader.ReadString(59124), ResourceStringReader.ReadString(59141), ResourceStringReader.ReadString(59154)));

            ComputeRangeLength(wrd.RemoteLength, wrd.LocalLength);

            // These branches mirror SetRangeHeader: a value below the threshold gets the
            // single-value form, while a positive remote length or any local length gets the pair
            // form.
            if (wrd.RemoteLength.HasValue && wrd.RemoteLength.Value < ResourceDataReader.ReadInt(2666))
            {
                serverLogViev.AppendLine(string.Format(ResourceStringReader.ReadString(60842), ResourceStringReader.ReadString(58789), wrd.RemoteLength.Value));
                wrd.IsDone = ResourceDataReader.ReadInt(2670) != 0;
            }
            else if ((wrd.RemoteLength.HasValue && wrd.RemoteLength.Value > ResourceDataReader.ReadInt(2674)) || wrd.LocalLength.HasValue)
            {
                serverLogViev.AppendLine(string.Format(
                    ResourceStringReader.ReadString(60871),
                    ResourceStringReader.ReadString(58789),
                    wrd.RemoteLength.HasValue ? wrd.RemoteLength.Value.ToString() : ResourceStringReader.ReadString(60769),
                    wrd.LocalLength.HasValue ? wrd.LocalLength.Value.ToString() : string.Empty));
                wrd.IsDone = ResourceDataReader.ReadInt(2678) != 0;
            }

            serverLogViev.AppendLine(ResourceStringReader.ReadString(59302));
            // additionalHeaders is added as a single line only when non-empty, while customHeaders
            // always goes through AppendHeaders.
            if (!string.IsNullOrEmpty(additionalHeaders))
            {
                serverLogViev.AppendLine(string.Format(ResourceStringReader.ReadString(59124), ResourceStringReader.ReadString(60908), additionalHeaders));
            }

            AppendHeaders(serverLogViev, customHeaders);
            serverLogViev.AppendLine();

            return serverLogViev;
        }

        private void ReadResponseHeaders(
            WebExchange webResponseData, Stream returnStream, byte[] bytes, ExchangeAction exchangeAction, out List<string> postBuf, out byte[] hash)
        {
            // overStat is reused as the out target of every header lookup below.
            string overStat = StringHolder.Value;

            postBuf = null;
            hash = null;
            // The request bytes go out first, then exchangeAction may write more to the same
            // stream before the flush.
            returnStream.Write(bytes, ResourceDataReader.ReadInt(2682), bytes.Length);

            if (exchangeAction != null)
            {
                ProtectedHolder05.Invoke(exchangeAction, webResponseData, returnStream);
            }
            
            returnStream.Flush();

            using (MemoryStream stream = new MemoryStream())
            {
                byte[] buffer = new byte[ResourceDataReader.ReadInt(2686)];
                int num2 = ResourceDataReader.ReadInt(2690);
                // Reading stops at end of stream, at the size cap, or as soon as GetReceiveValues
                // can parse the accumulated bytes, which are re-parsed in full after every block.
                // postBuf stays null if nothing is read.
                while (((num2 = returnStream.Read(buffer, ResourceDataReader.ReadInt(2698), buffer.Length)) != 0) && (stream.Length < ResourceDataReader.ReadInt(2702)))
                {
                    stream.Write(buffer, ResourceDataReader.ReadInt(2694), num2);
                    if (GetReceiveValues(stream.ToArray(), out postBuf, out hash))
                    {
                        break;
                    }
                }
            }

            int status;
            string overText;
            // If the status line cannot be split into a code and text, the exception carries a
            // description of whatever headers were received.
            if (GetFirstHeaderFieldTokens(postBuf, out status, out overText))
            {
                SetStatus(status, postBuf);
                // Statuses outside the resource range are rejected. C0999Type is thrown instead
                // when webResponseData casts to the Cd19 type and IsDone is set.
                if ((status < ResourceDataReader.ReadInt(2706)) || (status >= ResourceDataReader.ReadInt(2710)))
                {
                    if (ObjectAsCd19Type.TryCastCd19Type(webResponseData) != null && webResponseData.IsDone)
                    {
                        throw new C0999Type();
                    }

                    throw SingletonHolder21.Invoke(status, string.Format(ResourceLookup.GetString(ResourceStringReader.ReadString(59347)), status, overText));
                }

                bool restartedFromBeginning = false;
                if (webResponseData.IsDone)
                {
                    // With IsDone set, a particular status or a missing header 58800 means the
                    // partial request was not honoured. A C8e21 exchange with no LocalLength then
                    // deletes the local file and resets both lengths so data is taken from the
                    // start; anything else throws, with the header value appended when known.
                    if (status == ResourceDataReader.ReadInt(2714) || !GetTokenFromReceiveHeaderFields(postBuf, ResourceStringReader.ReadString(58800), out overStat))
                    {
                        if (ObjectAsC8e21Type.TryCastC8e21Type(webResponseData) != null && !webResponseData.LocalLength.HasValue)
                        {
                            DeleteLocalFile(ObjectToC8e21Type.CastToC8e21Type(webResponseData));
                            webResponseData.RemoteLength = new long?((long)ResourceDataReader.ReadInt(2718));
                            webResponseData.LocalLength = null;
                            restartedFromBeginning = true;
                        }
                        else
                        {
                            throw SingletonHolder20.Invoke(string.Format(
                                ResourceLookup.GetString(ResourceStringReader.ReadString(58827)),
                                status,
                                overText,
                                string.IsNullOrEmpty(overStat) ? string.Empty : ResourceStringReader.ReadString(58894) + overStat));
                        }
                    }
                }

                // A restarted exchange skips this check; otherwise the status must equal one value
                // when IsDone is false and another when it is true.
                if (!restartedFromBeginning &&
                    ((!webResponseData.IsDone && status != ResourceDataReader.ReadInt(2722)) ||
                     (webResponseData.IsDone && status != ResourceDataReader.ReadInt(2726))))
                {
                    throw SingletonHolder21.Invoke(status, string.Format(ResourceLookup.GetString(ResourceStringReader.ReadString(58929)), status, overText));
                }
            }
            else
            {
                throw SingletonHolder25.Invoke(ResourceLookup.GetString(ResourceStringReader.ReadString(59400)) + DescribeHeaders(postBuf).ToString());
            }

            if (GetTokenFromReceiveHeaderFields(postBuf, ResourceStringReader.ReadString(59273), out overStat))
            {
                // long.TryParse sets ExpectedLength to 0 when the header value is not a number.
                long.TryParse(overStat, out webResponseData.ExpectedLength);
            }

            if (GetTokenFromReceiveHeaderFields(postBuf, ResourceStringReader.ReadString(60923), out overStat) && !string.IsNullOrEmpty(overStat))
            {
                // A second format is tried when the first fails; if both fail, TryParseExact
                // leaves LastWriteTimeUtc at DateTime.MinValue.
                if (!DateTime.TryParseExact(overStat, ResourceStringReader.ReadString(60950), CultureInfo.InvariantCulture.DateTimeFormat, (DateTimeStyles)ResourceDataReader.ReadInt(2730), out webResponseData.LastWriteTimeUtc))
                {
                    DateTime.TryParseExact(overStat, ResourceStringReader.ReadString(61013), CultureInfo.InvariantCulture.DateTimeFormat, (DateTimeStyles)ResourceDataReader.ReadInt(2734), out webResponseData.LastWriteTimeUtc);
                }
            }
        }
    }
}
