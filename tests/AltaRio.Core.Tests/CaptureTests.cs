/*
 * Tests screenshot capture against a loopback server that serves a 2000-pixel-tall page.
 * CaptureService takes a fixed-size capture and a whole-page capture. ChromeParser renders a page,
 * runs its inline script, saves one capture per active resolution and follows a relative redirect.
 * Both tests write PNGs under AppFolder.Root and check their dimensions with PngSize. ChromeParser
 * is started before DownloadDocument and closed in a finally block, so a failed assertion still
 * shuts it down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using AltaRio.Core.Chrome;
using AltaRio.Core.Phantom;
using AltaRio.Core.Scrapers;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class CaptureTests
    {
        /// <summary>
        /// The 2000px div with a zero body margin makes the whole-page capture clearly taller than
        /// any fixed height used here.
        /// </summary>
        private const string TallPage = "<html><body style='margin:0'><div style='height:2000px;background:#c33'>tall</div></body></html>";

        [Fact]
        public void TakesAFixedSizeAndAWholePageCaptureOfAServedPage()
        {
            var folder = Path.Combine(AppFolder.Root, "captures");
            Directory.CreateDirectory(folder);
            using (var server = new Loopback(req => Reply.Text(TallPage)))
            {
                var service = new CaptureService();
                var fixedPath = Path.Combine(folder, "page_640_480.png");
                var fullPath = Path.Combine(folder, "page_640_full.png");

                service.TakeScreenShot(server.BaseUrl + "page", fixedPath, 640, 480, 100);
                // A height of 0 asks for the whole page, so the image is expected to be at least
                // as tall as the 2000px div.
                service.TakeScreenShot(server.BaseUrl + "page", fullPath, 640, 0, 0);

                Assert.Equal(Tuple.Create(640, 480), PngSize(fixedPath));
                var full = PngSize(fullPath);
                Assert.Equal(640, full.Item1);
                Assert.True(full.Item2 >= 2000, "whole page height " + full.Item2);
                // Each capture fetches the page itself, so two requests for /page are expected.
                Assert.Equal(2, server.Requests.FindAll(r => r.Url.AbsolutePath == "/page").Count);
            }
        }

        [Fact]
        public void ChromeParserRendersAPageAndCapturesIt()
        {
            var folder = Path.Combine(AppFolder.Root, "chrome");
            Directory.CreateDirectory(folder);
            // /old answers with a 302 to the relative "page". Every other path gets the tall page,
            // whose inline script fills span #x.
            using (var server = new Loopback(req => req.Url.AbsolutePath == "/old" ? Reply.Redirect("page", 302)
                : Reply.Text(TallPage.Replace("tall", "<span id='x'></span><script>x.textContent = 'drawn'</script>"))))
            {
                var settings = new DataCollectorSettings
                {
                    UserAgent = "Test/1.0", ScreenCapture = true,
                    ScreenCaptureResolutions = new List<ScreenCaptureResolution> { new ScreenCaptureResolution { Active = true, Width = 320, Height = 200 } }
                };
                var parser = new ChromeParser();
                parser.Start();
                try
                {
                    var dom = parser.DownloadDocument(new Url(server.BaseUrl + "page"), settings, folder, out var response);
                    // "drawn" only appears if the script ran, so this shows the DOM comes from the
                    // rendered page and not the raw HTML.
                    Assert.Equal("drawn", dom.Select("#x")[0].InnerText);
                    Assert.Equal(HttpStatusCode.OK, response.HttpStatusCode);
                    Assert.Equal("text/html", response.ContentType);
                    // The expected file name is the host with dots turned into underscores, then
                    // the path, then the 320x200 resolution. The wildcard covers whatever lies
                    // between the host and the path.
                    Assert.Equal(Tuple.Create(320, 200), PngSize(Directory.GetFiles(folder, "127_0_0_1*_page_320_200.png").Single()));

                    // A redirect with a relative Location is followed to the page it names.
                    parser.DownloadDocument(new Url(server.BaseUrl + "old"), settings, folder, out var moved);
                    Assert.Equal(HttpStatusCode.OK, moved.HttpStatusCode);
                    Assert.Equal(server.BaseUrl + "page", moved.Uri.AbsoluteUri);
                }
                finally
                {
                    parser.Close();
                }
            }
        }

        /// <summary>Width and height from the PNG's IHDR chunk (bytes 16-23, big-endian).</summary>
        private static Tuple<int, int> PngSize(string path)
        {
            var bytes = File.ReadAllBytes(path);
            // Checks the file's first four bytes against the PNG signature before reading the
            // header.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
            // Reads four bytes at offset i as a big-endian int. Width is at 16 and height at 20,
            // after the 8-byte signature and the IHDR chunk's 4-byte length and 4-byte type.
            Func<int, int> at = i => (bytes[i] << 24) | (bytes[i + 1] << 16) | (bytes[i + 2] << 8) | bytes[i + 3];
            return Tuple.Create(at(16), at(20));
        }
    }
}
