/*
 * Sends HTTP requests and turns each reply into a PageResponse holding the status, final address,
 * headers, charset and decoded text. The instance methods all go through Send, which builds one
 * HttpWebRequest with the instance's cookies, user agent and timeout, an optional proxy and an
 * optional form body. Send passes either the normal reply or an error reply to Read. Read copies
 * status and headers, checks the media type against accept, caps the body at maxDownloadSize and
 * decodes it. Failures become status codes instead of exceptions, while the static Get and Post
 * overloads skip this state and use a plain WebClient.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using AltaRio.Core.Proxies;
using Newtonsoft.Json;

namespace AltaRio.Core.Scrapers
{
    /// <summary>
    /// Fetches pages for one caller. The cookies a site sets are kept and sent again on the later
    /// requests of the same instance, so a login carries over to the pages read after it.
    /// </summary>
    public class WebScraper
    {
        /// <summary>
        /// Every instance on every thread shares this Random, and Random is not thread-safe, so
        /// RandomUserAgent locks on it.
        /// </summary>
        private static readonly Random Random = new Random();
        /// <summary>
        /// Send gives this same container to every request of the instance.
        /// </summary>
        private readonly CookieContainer _cookies = new CookieContainer();
        private readonly string _userAgent;

        public WebScraper(int timeout, string userAgent = null)
        {
            Timeout = timeout;
            // A null or empty userAgent falls back to the first configured entry, so the list
            // needs at least one entry.
            _userAgent = string.IsNullOrEmpty(userAgent) ? Settings.Data.Instance.UserAgents[0].HttpUserAgent : userAgent;
        }

        /// <summary>
        /// In milliseconds, used both as the whole-request timeout and as the per-read/write
        /// timeout; a change affects only requests sent afterwards.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Each configured entry has an equal chance; the result does not change _userAgent, which
        /// Send keeps using.
        /// </summary>
        public string RandomUserAgent()
        {
            var userAgents = Settings.Data.Instance.UserAgents;
            lock (Random)
                return userAgents[Random.Next(userAgents.Count)].HttpUserAgent;
        }

        /// <summary>
        /// A GET of at most maxDownloadSize bytes. The body is read only when the reply's media type
        /// is the expected one (accept); a larger body is dropped and marked with 413.
        /// </summary>
        public PageResponse Get(string url, bool getIpAddress, Proxy proxy, bool allowAutoRedirect, int maxDownloadSize, string accept)
        {
            return Send("GET", url, getIpAddress, proxy, allowAutoRedirect, maxDownloadSize, accept, null, null);
        }

        public PageResponse GetGoogleResponse(string url, bool getIpAddress, Proxy proxy, bool allowAutoRedirect, int maxDownloadSize, string accept, string referer)
        {
            // A null or empty referer sends no Referer header.
            return Send("GET", url, getIpAddress, proxy, allowAutoRedirect, maxDownloadSize, accept, referer, null);
        }

        /// <summary>
        /// The parsed JSON reply, or null when there is no body.
        /// </summary>
        public dynamic GetJson(string url, bool getIpAddress, Proxy proxy, bool allowAutoRedirect, int maxDownloadSize, string referer = null)
        {
            var response = Send("GET", url, getIpAddress, proxy, allowAutoRedirect, maxDownloadSize, "application/json, text/javascript, */*", referer, null);
            // Content is empty after a 413 or a failure with no reply, so those also give null; an
            // error page with a body is still parsed.
            return string.IsNullOrEmpty(response.Content) ? null : JsonConvert.DeserializeObject(response.Content);
        }

        public PageResponse Post(string url, Proxy proxy, Dictionary<string, string> data, bool allowAutoRedirect)
        {
            // No accept and int.MaxValue mean any media type and no size cap; form is never null
            // here, so an empty dictionary posts a zero-length body.
            return Send("POST", url, false, proxy, allowAutoRedirect, int.MaxValue, null, null, FormBody(data));
        }

        public static string Get(string url, NameValueCollection data)
        {
            // For a key with several values, data[k] joins them with commas.
            return Get(url, data.AllKeys.ToDictionary(k => k, k => data[k]));
        }

        /// <summary>
        /// The reply's body, or an empty string when the server cannot be reached or answers with an
        /// error, as the licence callers expect.
        /// </summary>
        public static string Get(string url, Dictionary<string, string> data)
        {
            var query = FormBody(data);
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    return client.DownloadString(query.Length == 0 ? url : url + (url.Contains("?") ? "&" : "?") + query);
            }
            catch (WebException)
            {
                // WebException covers both an unreachable server and a non-success status; other
                // exception types are not caught here.
                return string.Empty;
            }
        }

        public static string Post(string url, Dictionary<string, string> data)
        {
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    return client.UploadString(url, FormBody(data));
                }
            }
            catch (WebException)
            {
                return string.Empty;
            }
        }

        private static string FormBody(Dictionary<string, string> data)
        {
            // Keys and values are URL-encoded with spaces as "+", and a null value is sent as
            // empty: {q: "a b", x: null} gives "q=a+b&x=".
            return string.Join("&", data.Select(d => HttpUtility.UrlEncode(d.Key) + "=" + HttpUtility.UrlEncode(d.Value ?? string.Empty)));
        }

        private PageResponse Send(string method, string url, bool getIpAddress, Proxy proxy, bool allowAutoRedirect, int maxDownloadSize, string accept, string referer, string form)
        {
            // Created before the try so that every path returns an object, even one that fails
            // before a request exists.
            var pageResponse = new PageResponse();
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                // Set early so that a failure with no reply still reports the requested address;
                // Read replaces it with the final one.
                pageResponse.Uri = request.RequestUri;
                request.Method = method;
                request.Proxy = proxy == null ? null : new WebProxy(proxy.IpAddress, proxy.Port) { Credentials = new NetworkCredential(proxy.Username, proxy.Password) };
                request.CookieContainer = _cookies;
                request.UserAgent = _userAgent;
                request.Timeout = Timeout;
                request.ReadWriteTimeout = Timeout;
                request.AllowAutoRedirect = allowAutoRedirect;
                // If a chain is longer than this, the request fails and the catch below handles
                // it.
                request.MaximumAutomaticRedirections = 4;
                // The stream Read consumes is already decompressed, so the size cap applies to
                // decompressed bytes.
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                if (!string.IsNullOrEmpty(accept))
                    request.Accept = accept;
                if (!string.IsNullOrEmpty(referer))
                    request.Referer = referer;
                if (getIpAddress)
                    pageResponse.IpAddress = IpAddress(request.RequestUri.Host);
                if (form != null)
                {
                    var body = Encoding.UTF8.GetBytes(form);
                    // ContentType and ContentLength must be set before GetRequestStream, which
                    // begins sending the request.
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.ContentLength = body.Length;
                    using (var stream = request.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                    Read(response, pageResponse, maxDownloadSize, accept);
            }
            catch (WebException e)
            {
                // The status of an error reply is kept; a failure with no reply gets the substitute
                // codes AsyncWebScraper uses: DNS failure 502, timeout 408, anything else 400.
                if (e.Response is HttpWebResponse errorResponse)
                {
                    // GetResponse threw, so its using never ran; the error reply is disposed here
                    // instead.
                    using (errorResponse)
                        Read(errorResponse, pageResponse, maxDownloadSize, accept);
                }
                else if (e.Status == WebExceptionStatus.NameResolutionFailure)
                    pageResponse.HttpStatusCode = HttpStatusCode.BadGateway;
                else if (e.Status == WebExceptionStatus.Timeout)
                    pageResponse.HttpStatusCode = HttpStatusCode.RequestTimeout;
                else
                    pageResponse.HttpStatusCode = HttpStatusCode.BadRequest;
            }
            catch (Exception)
            {
                // Other exceptions, such as UriFormatException from WebRequest.Create for a
                // malformed url, also become 400.
                pageResponse.HttpStatusCode = HttpStatusCode.BadRequest;
            }
            return pageResponse;
        }

        private static void Read(HttpWebResponse response, PageResponse pageResponse, int maxDownloadSize, string accept)
        {
            pageResponse.HttpStatusCode = response.StatusCode;
            pageResponse.Uri = response.ResponseUri;
            foreach (var name in response.Headers.AllKeys)
                pageResponse.Headers[name] = response.Headers[name];
            var location = response.Headers[HttpResponseHeader.Location];
            if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400 && !string.IsNullOrEmpty(location))
                pageResponse.Uri = new Uri(response.ResponseUri, location);

            pageResponse.ContentType = response.ContentType;
            pageResponse.Charset = Charset(response.ContentType);
            // A rejected media type keeps the status, headers, type and charset, but Bytes and
            // Content stay unset.
            if (!IsExpected(response.ContentType, accept))
                return;

            // ContentLength is -1 when the server gives no length, so this only checks a declared
            // size; the loop below catches the rest.
            if (response.ContentLength > maxDownloadSize)
            {
                pageResponse.MaximumFileSizeExceeded = true;
                pageResponse.HttpStatusCode = HttpStatusCode.RequestEntityTooLarge;
                return;
            }

            using (var stream = response.GetResponseStream())
            using (var buffer = new MemoryStream())
            {
                var chunk = new byte[10240];
                int read;
                // A null stream leaves Bytes as an empty array.
                while (stream != null && (read = stream.Read(chunk, 0, chunk.Length)) > 0)
                {
                    // With a cap of 15000, a second full chunk would bring the total to 20480, so
                    // reading stops with 413 and everything already read is discarded.
                    if (buffer.Length + read > maxDownloadSize)
                    {
                        pageResponse.MaximumFileSizeExceeded = true;
                        pageResponse.HttpStatusCode = HttpStatusCode.RequestEntityTooLarge;
                        return;
                    }
                    buffer.Write(chunk, 0, read);
                }
                pageResponse.Bytes = buffer.ToArray();
            }

            // The charset of the header wins, then the one the page declares in a meta tag.
            if (string.IsNullOrEmpty(pageResponse.Charset))
                pageResponse.Charset = MetaCharset(Encoding.ASCII.GetString(pageResponse.Bytes, 0, Math.Min(pageResponse.Bytes.Length, 4096)));
            // Encoding.GetEncoding throws ArgumentException for an unknown name; that is ignored,
            // so Encoding keeps the value PageResponse already has.
            try
            {
                if (!string.IsNullOrEmpty(pageResponse.Charset))
                    pageResponse.Encoding = Encoding.GetEncoding(pageResponse.Charset);
            }
            catch (ArgumentException)
            {
            }
            pageResponse.Content = pageResponse.Encoding.GetString(pageResponse.Bytes);
        }

        private static bool IsExpected(string contentType, string accept)
        {
            if (string.IsNullOrEmpty(accept) || accept.Contains("*/*") || string.IsNullOrEmpty(contentType))
                return true;
            var mediaType = contentType.Split(';')[0].Trim();
            // Parameters are dropped on both sides, so "text/html; charset=utf-8" matches an
            // accept of "text/html;q=0.9, application/json".
            return accept.Split(',').Any(a => string.Equals(a.Split(';')[0].Trim(), mediaType, StringComparison.OrdinalIgnoreCase));
        }

        private static string Charset(string contentType)
        {
            // "text/html; charset=\"ISO-8859-1\"" yields ISO-8859-1; the optional quote before the
            // name is skipped.
            var match = Regex.Match(contentType ?? string.Empty, @"charset\s*=\s*[""']?([\w\-:.]+)", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : null;
        }

        private static string MetaCharset(string head)
        {
            // This matches <meta charset="utf-8"> and also the charset= inside an http-equiv
            // content attribute, because [^>]+ spans the rest of the tag.
            var match = Regex.Match(head, @"<meta[^>]+charset\s*=\s*[""']?([\w\-:.]+)", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : null;
        }

        private static string IpAddress(string host)
        {
            try
            {
                // Only an IPv4 address is kept, so a host with only IPv6 addresses gives null.
                var address = Dns.GetHostAddresses(host).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                return address?.ToString();
            }
            catch (SocketException)
            {
                // Exceptions other than SocketException propagate into Send's try and become 400.
                return null;
            }
        }
    }
}
