/*
 * Drives a headless Chrome or Chromium through PuppeteerSharp to fetch pages and save PNG
 * screenshots. Start launches the browser held in _browser, which DownloadDocument and
 * ScreenCapture both use, and Close shuts it down. DownloadDocument opens a new page per call,
 * records the main response's headers, status, content type and encoding into a PageResponse, and
 * parses the rendered HTML with CsQuery. Screenshots go through CaptureImages, which takes a
 * folder and a file name template from CreateFilePathAndDirectory and replaces the template's
 * FILENAME marker once per resolution. Every async call is blocked on with Result or Wait.
 */
using CsQuery;
using PuppeteerSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using AltaRio.Core.Scrapers;

namespace AltaRio.Core.Chrome
{
    public class ChromeParser
    {
        /// <summary>
        /// Set by Start and null until then, so DownloadDocument and ScreenCapture throw if they
        /// are called first.
        /// </summary>
        private IBrowser _browser;
        private WebScraper webScraper = new WebScraper(0, null);
        public ChromeParser()
        {

        }
        /// <summary>
        /// Blocks until the browser process has launched, so it must finish before any page is
        /// opened.
        /// </summary>
        public void Start()
        {
            // Chrome is expected in a chrome-win folder beside this assembly; without one, the
            // chromium that CaptureService launches is used.
            var appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string chromePath = Path.Combine(appPath, "chrome-win", "chrome.exe");

            LaunchOptions launchOptions = new LaunchOptions();
            if (!File.Exists(chromePath))
            {
                chromePath = Phantom.CaptureService.ChromiumPath;
                launchOptions.Args = Phantom.CaptureService.ChromiumArgs;
            }

            // These options apply to either executable; Args are set only for the CaptureService
            // fallback.
            launchOptions.Headless = true;
            launchOptions.ExecutablePath = chromePath;
            launchOptions.DumpIO = false;
            _browser = Puppeteer.LaunchAsync(launchOptions).Result;
        }

        /// <summary>
        /// Sends the close request without waiting for it, then disposes the browser; before Start
        /// both calls are skipped by the null checks.
        /// </summary>
        public void Close()
        {
            _browser?.CloseAsync();
            _browser?.Dispose();
        }

        /// <summary>
        /// Returns the rendered HTML as a CQ document, or an empty CQ when the content is blank;
        /// response is filled from the network response and the HTML.
        /// </summary>
        public CQ DownloadDocument(Url url, DataCollectorSettings settings, string imageFolder, out PageResponse response)
        {
            response = new PageResponse();
            var page = _browser.NewPageAsync().Result;
            string content;
            try
            {
                page.SetUserAgentAsync(settings.UserAgent).Wait();

                // Only the first matching response may redirect absoluteUri; later matches only
                // overwrite headers, status and type.
                bool originalUrlLoaded = false;
                var absoluteUri = url.Uri.AbsoluteUri;
                // An out parameter cannot be used inside a lambda, so this local refers to the
                // same PageResponse object instead.
                var pageResponse = response;

                // Registered before navigation so the main document's response is seen. For
                // example, /old answers 301 with Location /new, and absoluteUri becomes the
                // resolved /new address. The later /new response then matches and replaces the
                // stored headers, status and Uri.
                page.Response += (sender, e) =>
                {
                    if (e.Response.Url == absoluteUri)
                    {
                        // Cleared first so a redirect target's headers replace those of the first
                        // response instead of being mixed with them.
                        pageResponse.Headers.Clear();
                        foreach (var header in e.Response.Headers)
                        {
                            // Header values that contain a line feed are left out.
                            if (header.Value.IndexOf('\n') < 0)
                                pageResponse.Headers.Add(header.Key, header.Value);
                        }

                        pageResponse.HttpStatusCode = e.Response.Status;
                        if (!originalUrlLoaded)
                        {
                            originalUrlLoaded = true;

                            int responseStatus = (int)e.Response.Status;
                            // Location is read only for statuses from 300 to 399. It is resolved
                            // against the response URL, so a relative target becomes absolute.
                            string location = responseStatus >= 300 && responseStatus < 400 ? GetHeaderValue("location", e.Response.Headers) : null;
                            if (!string.IsNullOrEmpty(location))
                                absoluteUri = new Uri(new Uri(e.Response.Url), location).AbsoluteUri;
                        }

                        string contentType = GetHeaderValue("content-type", e.Response.Headers);
                        if (!string.IsNullOrEmpty(contentType))
                        {
                            string charset = null;
                            // For example, text/html; charset=ISO-8859-1 gives charset ISO-8859-1,
                            // ContentType text/html and an Encoding from GetEncoding. The charset
                            // is all text starting eight characters after the index of charset=.
                            int charsetIndex = contentType.IndexOf("charset=");
                            if (charsetIndex != -1)
                                charset = contentType.Substring(charsetIndex + 8);

                            pageResponse.Charset = charset;
                            pageResponse.ContentType = contentType.IndexOf(';') > 0 ? contentType.Substring(0, contentType.IndexOf(';')) : contentType;
                            pageResponse.Encoding = charset == null ? Encoding.UTF8 : Encoding.GetEncoding(charset);
                        }
                        else
                        {
                            // With no content-type header, the page is treated as UTF-8 HTML.
                            pageResponse.Charset = "utf-8";
                            pageResponse.ContentType = "text/html";
                            pageResponse.Encoding = Encoding.UTF8;
                        }

                        pageResponse.Uri = new Uri(absoluteUri);
                    }
                };

                // Blocks until navigation completes; responses that arrive meanwhile reach the
                // handler above.
                page.GoToAsync(absoluteUri).Wait();
                // Extra fixed wait, in milliseconds, so scripts can finish before the HTML and
                // screenshots are taken; zero means none.
                Thread.Sleep(settings.ScreenCaptureRenderTimeout);

                // The HTML is serialised from the live DOM after scripts have run, not taken from
                // the raw network body.
                content = page.GetContentAsync().Result;
                response.Content = content;
                if (!string.IsNullOrEmpty(content))
                {
                    // Encoding is compared by reference, so only the Encoding.Unicode or
                    // Encoding.UTF8 objects themselves select those encoders. Any other instance,
                    // and a null Encoding when no response matched, falls to Encoding.Default.
                    if (response.Encoding == Encoding.Unicode)
                        response.Bytes = Encoding.Unicode.GetBytes(content);
                    else if (response.Encoding == Encoding.UTF8)
                        response.Bytes = Encoding.UTF8.GetBytes(content);
                    else
                        response.Bytes = Encoding.Default.GetBytes(content);
                }

                // Screenshots reuse the page already loaded, so there is no second navigation.
                if (settings.ScreenCapture)
                    CaptureImages(page, url, settings, imageFolder);

                if (string.IsNullOrWhiteSpace(content))
                    return new CQ();

                return CQ.Create(content);
            }
            finally
            {
                // Closing is requested on every path, including exceptions, without being awaited.
                if (page != null)
                    page.CloseAsync();
            }
        }

        /// <summary>
        /// Returns null for a null or empty dictionary or a missing name; the lookup uses the
        /// dictionary's own key comparer.
        /// </summary>
        private string GetHeaderValue(string name, Dictionary<string, string> headers)
        {
            if (headers == null || headers.Count == 0)
                return null;

            if (!headers.ContainsKey(name))
                return null;

            return headers[name];
        }

        /// <summary>
        /// Loads the page the same way as DownloadDocument, but without the response handler or
        /// HTML, and only takes screenshots.
        /// </summary>
        public void ScreenCapture(Url url, DataCollectorSettings settings, string imageFolder)
        {
            var page = _browser.NewPageAsync().Result;
            try
            {
                page.SetUserAgentAsync(settings.UserAgent).Wait();

                page.GoToAsync(url.Uri.AbsoluteUri).Wait();
                Thread.Sleep(settings.ScreenCaptureRenderTimeout);

                CaptureImages(page, url, settings, imageFolder);
            }
            finally
            {
                if (page != null)
                    page.CloseAsync();
            }
        }

        /// <summary>
        /// Writes one PNG per active resolution into a single folder. FILENAME in the template
        /// becomes width_height, or width_full for entire-page shots; for example 1280 by 800 gives
        /// name_1280_800.png.
        /// </summary>
        private void CaptureImages(IPage page, Url url, DataCollectorSettings settings, string imageFolder)
        {
            var fileResult = CreateFilePathAndDirectory(url, settings, imageFolder);
            var filePath = Path.Combine(fileResult.Folder, fileResult.File);
            // The folder is stored on the Url, not the file path.
            url.ScreenCapturePath = fileResult.Folder;
            ScreenshotOptions screenshotOptions = new ScreenshotOptions();
            screenshotOptions.Type = ScreenshotType.Png;
            foreach (var screenCaptureResolution in settings.ScreenCaptureResolutions)
            {
                if (screenCaptureResolution.Active)
                {
                    var viewPortOptions = new ViewPortOptions();
                    viewPortOptions.Width = screenCaptureResolution.Width;
                    viewPortOptions.Height = screenCaptureResolution.Height;
                    page.SetViewportAsync(viewPortOptions).Wait();
                    // The viewport is first set to the resolution so the body is laid out at that
                    // width before its height is measured. The second viewport then spans that
                    // full height.
                    if (settings.ScreenCaptureEntirePage)
                    {
                        int fullHeight = (int)page.QuerySelectorAsync("body").Result.BoundingBoxAsync().Result.Height;
                        viewPortOptions = new ViewPortOptions();
                        viewPortOptions.Width = screenCaptureResolution.Width;
                        viewPortOptions.Height = fullHeight;
                        page.SetViewportAsync(viewPortOptions).Wait();

                        var dumpFile = filePath.Replace("FILENAME", string.Format("{0}_full", screenCaptureResolution.Width));
                        page.ScreenshotAsync(dumpFile, screenshotOptions).Wait();
                    }
                    else
                    {
                        page.ScreenshotAsync(filePath.Replace("FILENAME", string.Format("{0}_{1}", screenCaptureResolution.Width, screenCaptureResolution.Height)), screenshotOptions).Wait();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the target folder, creating it when missing, and a file template ending in
        /// _FILENAME.png. For example, with per-domain on, the path /a/b?x=1 becomes a_b_x=1 once
        /// slashes, question marks and dots turn into underscores and edge underscores are trimmed.
        /// That gives a_b_x=1_FILENAME.png in the domain's folder.
        /// </summary>
        private ChromeScreenCaptureFileResult CreateFilePathAndDirectory(Url url, DataCollectorSettings settings, string imageFolder)
        {
            bool isRootPath = url.Uri.PathAndQuery == "/";
            bool endsWithSlash = url.Uri.PathAndQuery.EndsWith("/");

            var pageFilename = string.Empty;
            var originalUri = url.Uri.AbsoluteUri;
            // With per-domain off, the whole AbsoluteUri minus its scheme is used, so the host
            // becomes part of the file name.
            if (settings.ScreenCaptureDirectoryPerDomain)
                originalUri = url.Uri.PathAndQuery;

            pageFilename = originalUri
                .Replace("https://", string.Empty)
                .Replace("http://", string.Empty)
                .Replace(@"/", @"_")
                .Replace(@"?", @"_")
                .Replace(@".", @"_");
            // Any character that is still invalid in a file or path name becomes an underscore.
            pageFilename = Path.GetInvalidFileNameChars().Aggregate(pageFilename, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_")).Trim('_');
            pageFilename = Path.GetInvalidPathChars().Aggregate(pageFilename, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_")).Trim('_');
            pageFilename = pageFilename.Trim('_');

            var newImageFolder = imageFolder;
            if (settings.ScreenCaptureDirectoryPerDomain)
            {
                // A domain a.b gives the folder a_b under imageFolder.
                var folderName = url.Domain.Replace(".", "_");
                //replace not allowed directory characters
                newImageFolder = Path.GetInvalidFileNameChars().Aggregate(folderName, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_"));
                newImageFolder = Path.GetInvalidPathChars().Aggregate(newImageFolder, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_"));

                newImageFolder = Path.Combine(imageFolder, newImageFolder.Trim('_'));
                //create directory for host
                if (!Directory.Exists(newImageFolder))
                    Directory.CreateDirectory(newImageFolder);
            }
            // When both options are on, per-URL folders nest inside the per-domain folder and are
            // named after the page.
            if (settings.ScreenCaptureDirectoryPerUrl)
            {
                newImageFolder = Path.Combine(newImageFolder, pageFilename).Trim('_');
                if (!Directory.Exists(newImageFolder))
                    Directory.CreateDirectory(newImageFolder);
                // A path ending in a slash, the root included, then saves as capture_FILENAME.png,
                // because the folder already carries the page name.
                if (endsWithSlash | isRootPath)
                    pageFilename = "capture";
            }

            var result = new ChromeScreenCaptureFileResult();
            result.File = pageFilename + "_FILENAME.png";
            result.Folder = newImageFolder;
            return result;
        }

        /// <summary>
        /// Returned together; File still contains the FILENAME marker that CaptureImages replaces.
        /// </summary>
        public class ChromeScreenCaptureFileResult
        {
            public string Folder { get; set; }
            public string File { get; set; }
        }
    }
}
