/*
 * Downloads one URL with HttpWebRequest's asynchronous calls while the calling thread waits on a
 * ManualResetEvent. GetHtmlPageAsync starts the request and blocks. ResponseCallback picks the
 * text encoding and starts reading. ReadCallback chains buffer-sized reads into the request's
 * MemoryStream and fills PageResponse at end of stream. The size-limit, error and completion paths
 * call CloseResponseAndStream, which sets the event and wakes the caller. The callbacks and the
 * caller share the instance's fields, so one instance handles one request at a time.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using AltaRio.Core.Proxies;

namespace AltaRio.Core.Scrapers
{
    /// <summary>
    /// Wraps one asynchronous GET at a time: the caller blocks until the callbacks finish or
    /// Timeout elapses. PageResponse is not reset between calls.
    /// </summary>
    public class AsyncWebScraper
    {
        private int Timeout { get; set; }
        private int MaximumFileSize { get; set; }
        /// <summary>
        /// Byte limit for the current call; it is fixed when the call starts and read by both
        /// callbacks.
        /// </summary>
        private int _downloadLimit;
        private volatile bool _closing;
        private bool Finished { get; set; }
        private string UserAgent { get; set; }
        private RequestState State { get; set; }
        public PageResponse PageResponse { get; set; }
        /// <summary>
        /// Running count of body bytes read so far in the current call.
        /// </summary>
        private int _totalBytesReceived;
        private readonly ManualResetEvent _allDone = new ManualResetEvent(false);
        private static readonly string DefaultUserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US) AppleWebKit/525.13 (KHTML, like Gecko) Chrome/0.2.149.29 Safari/525.13";

        static AsyncWebScraper()
        {
            // These ServicePointManager settings are process-wide and apply to every
            // HttpWebRequest once this class is first used: up to 200 connections per endpoint, no
            // Expect: 100-continue header, and idle connections dropped after 500 ms.
            ServicePointManager.DefaultConnectionLimit = 200;
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.MaxServicePointIdleTime = 500;
        }

        public AsyncWebScraper(int timeout = 10000, int maximumFileSizeKb = 0)
        {
            Timeout = timeout;
            // The limit is in kilobytes times 1000, so 1024 KB allows 1,024,000 bytes; the default
            // 0 leaves the limit to each call's maxDownloadSize.
            MaximumFileSize = maximumFileSizeKb * 1000;
            UserAgent = DefaultUserAgent;
            PageResponse = new PageResponse();
        }

        public void GetHtmlPageAsync
            (string url, string userAgent, bool getIpAddress, Proxy proxy = null, bool allowAutoRedirect = false, int maxDownloadSize = 1024000, string mime = "text/html")
        {
            Finished = false;
            _totalBytesReceived = 0;
            // A constructor limit overrides the per-call one. With maximumFileSizeKb 500 the limit
            // is 500,000 bytes whatever maxDownloadSize says; with 0 it is maxDownloadSize.
            _downloadLimit = MaximumFileSize > 0 ? MaximumFileSize : maxDownloadSize;
            // The event must be reset before BeginGetResponse, or a signal left over from the
            // previous call would let WaitOne return at once.
            _allDone.Reset();

            var request = (HttpWebRequest)WebRequest.Create(url);
            State = new RequestState();

            try
            {
                // A null Proxy makes the request connect directly instead of through the system
                // default proxy; a proxy is used only when one is passed in.
                request.Proxy = null;
                request.AllowAutoRedirect = allowAutoRedirect;
                request.Timeout = Timeout;
                request.ReadWriteTimeout = Timeout;
                request.KeepAlive = true;
                request.UserAgent = userAgent;
                request.Accept = mime;
                request.Method = "GET";
                // Redirects, up to four, are followed only when allowAutoRedirect is true.
                request.MaximumAutomaticRedirections = 4;
                if (proxy != null)
                {
                    var webProxy = new WebProxy(proxy.IpAddress, proxy.Port) {Credentials = new NetworkCredential(proxy.Username, proxy.Password)};
                    request.Proxy = webProxy;
                }

                State.Request = request;

                // The callbacks may run on other threads. The caller waits up to Timeout
                // milliseconds for the event, then aborts the request whether or not the download
                // finished, which cancels any read still pending after a timeout.
                request.BeginGetResponse(ResponseCallback, State);
                _allDone.WaitOne(Timeout);
                if (State.Request != null)
                    State.Request.Abort();
                CloseResponseAndStream(State);
            }
            catch (WebException e)
            {
                // A WebException carrying a response, such as a 404 page, keeps that response's
                // status. Without a response, a DNS failure maps to 502, a timeout to 408 and
                // anything else to 400.
                if (e.Response != null)
                {
                    using (var errorResponse = e.Response)
                    {
                        PageResponse.HttpStatusCode = ((HttpWebResponse)errorResponse).StatusCode;
                    }
                }
                else
                {
                    if (e.Status == WebExceptionStatus.NameResolutionFailure)
                        PageResponse.HttpStatusCode = HttpStatusCode.BadGateway;
                    else if (e.Status == WebExceptionStatus.Timeout)
                        PageResponse.HttpStatusCode = HttpStatusCode.RequestTimeout;
                    else
                        PageResponse.HttpStatusCode = HttpStatusCode.BadRequest;
                }

                Finished = true;
            }
            catch (Exception ex)
            {
                State.Exception = ex;
                PageResponse.HttpStatusCode = HttpStatusCode.BadRequest;
                Finished = true;
            }
            finally
            {
                // The finally block runs the close step on every path, so the event is set even
                // when the request failed before BeginGetResponse.
                CloseResponseAndStream(State);
            }
        }

        private void ResponseCallback(IAsyncResult result)
        {
            try
            {
                var state = (RequestState)result.AsyncState;

                var request = state.Request;
                // EndGetResponse throws a WebException for error statuses such as 404, and the
                // catch below records the status.
                state.Response = (HttpWebResponse)request.EndGetResponse(result);

                // ContentLength is -1 when the server sends no length, so this early check only
                // catches declared sizes, e.g. 2,000,000 against a 1,024,000 limit. Undeclared
                // sizes are caught by the running total in ReadCallback.
                if (state.Response.ContentLength > _downloadLimit)
                {
                    PageResponse.MaximumFileSizeExceeded = true;
                    PageResponse.HttpStatusCode = HttpStatusCode.RequestEntityTooLarge;
                    CloseResponseAndStream(state);
                    return;
                }

                // The response's CharacterSet is tried first, then the charset in the Content-Type
                // header, then UTF-8. An unknown charset name makes GetEncoding throw, which the
                // general catch turns into status 400.
                if (state.Encoding == null)
                {
                    // We use the content encoding value we get back, and fall back to the content-type header
                    // when the response does not report a character set.
                    string charSet = state.Response.CharacterSet;
                    if (string.IsNullOrEmpty(charSet))
                    {
                        charSet = GetCharsetFromHeaders(state.Response.Headers);
                    }
                    if (!string.IsNullOrEmpty(charSet))
                    {
                        state.Encoding = System.Text.Encoding.GetEncoding(charSet);
                    }
                    else
                    {
                        // Last resort, try utf-8
                        state.Encoding = System.Text.Encoding.UTF8;
                    }
                }

                // With no response stream no read starts and nothing sets the event, so the caller
                // waits out the full Timeout.
                var responseStream = state.Response.GetResponseStream();
                state.ResponseStream = responseStream;

                // Begin the Reading of the contents of the HTML page.
                if (responseStream != null) responseStream.BeginRead(state.BufferRead, 0, state.BufferSize, ReadCallback, state);
            }
            catch (WebException e)
            {
                if (e.Response != null)
                {
                    using (var errorResponse = e.Response)
                    {
                        PageResponse.HttpStatusCode = ((HttpWebResponse)errorResponse).StatusCode;
                    }
                }
                else
                {
                    if (e.Status == WebExceptionStatus.NameResolutionFailure)
                        PageResponse.HttpStatusCode = HttpStatusCode.BadGateway;
                    else if (e.Status == WebExceptionStatus.Timeout)
                        PageResponse.HttpStatusCode = HttpStatusCode.RequestTimeout;
                    else
                        PageResponse.HttpStatusCode = HttpStatusCode.BadRequest;
                }

                // The state is fetched again because the variable declared in the try block is out
                // of scope here.
                var state = (RequestState)result.AsyncState;
                state.Exception = e;
                CloseResponseAndStream(state);
            }
            catch (Exception ex)
            {
                PageResponse.HttpStatusCode = HttpStatusCode.BadRequest;
                var state = (RequestState)result.AsyncState;
                state.Exception = ex;
                CloseResponseAndStream(state);
            }
        }

        private void ReadCallback(IAsyncResult result)
        {
            var state = (RequestState)result.AsyncState;
            try
            {
                // Each completed read either appends its bytes and starts the next read, or, when
                // EndRead returns 0 at end of stream, publishes the whole body.
                int read = state.ResponseStream.EndRead(result);
                if (read > 0)
                {
                    // checked makes an overflow past int.MaxValue throw instead of wrapping to a
                    // negative total; the catch below records that exception.
                    checked
                    {
                        _totalBytesReceived += read;
                    }

                    // The total is reset at the start of each call.
                    if (_totalBytesReceived > 0 && _totalBytesReceived > _downloadLimit)
                    {
                        // With 10,240-byte reads and a 1,024,000-byte limit, 100 full reads reach
                        // exactly the limit and pass. A 101st read brings the total to 1,034,240
                        // and stops here. The chunk that crossed the limit is not written, and
                        // Content is not set.
                        PageResponse.MaximumFileSizeExceeded = true;
                        PageResponse.HttpStatusCode = HttpStatusCode.RequestEntityTooLarge;
                        CloseResponseAndStream(state);
                        return;
                    }

                    state.Stream.Write(state.BufferRead, 0, read);
                    state.ResponseStream.BeginRead(state.BufferRead, 0, state.BufferSize, ReadCallback, state);
                }
                else
                {
                    var byteLength = state.Stream.Length;
                    // Status, final URI, encoding, raw bytes and decoded text are set only here,
                    // after the whole body has arrived.
                    PageResponse.HttpStatusCode = state.Response.StatusCode;
                    PageResponse.Uri = state.Response.ResponseUri;
                    PageResponse.Encoding = state.Encoding;
                    PageResponse.Bytes = state.Stream.ToArray();
                    PageResponse.Content = state.Encoding.GetString(PageResponse.Bytes);
                    CloseResponseAndStream(state);
                }
            }
            catch (Exception ex)
            {
                // Read errors, including the overflow above, are stored on the state and end the
                // wait; PageResponse keeps whatever status it already had.
                state.Exception = ex;
                CloseResponseAndStream(state);
            }
        }

        /// <summary>
        /// Closes the response and its stream and signals completion to the waiting caller; the
        /// _closing flag skips re-entrant calls while a signal is being raised.
        /// </summary>
        private void CloseResponseAndStream(RequestState state)
        {
            if (_closing)
            {
                return;
            }

            _closing = true;
            if (state != null)
            {
                if (state.ResponseStream != null) state.ResponseStream.Close();
                if (state.Response != null) state.Response.Close();
            }
            // Finished and the event are set even when state is null, so the waiting caller
            // resumes.
            Finished = true;
            _allDone.Set();
            _closing = false;
        }

        // Get value of charset from header, if possible
        private static string GetCharsetFromHeaders(WebHeaderCollection headers)
        {
            string ret = null;
            string contentType = headers["content-type"];
            if (contentType != null)
            {
                // The match is case-sensitive and keeps everything after the 8 characters of
                // "charset=". "text/html; charset=utf-8" gives "utf-8", but "charset=utf-8; x=1"
                // gives "utf-8; x=1". With no header or no match it returns null, which leads to
                // UTF-8.
                int charsetIndex = contentType.IndexOf("charset=");
                if (charsetIndex != -1)
                {
                    ret = contentType.Substring(charsetIndex + 8);
                }
            }
            return ret;
        }
    }
}
