using System;
using System.IO;
using System.Threading.Tasks;
using PuppeteerSharp;

namespace AltaRio.Core.Phantom
{
    /// <summary>
    /// Takes PNG screen captures of pages by driving Debian's chromium through PuppeteerSharp. Each
    /// capture starts its own browser with a fresh profile and closes it afterwards, so
    /// DataCollector's threads can share one instance.
    /// </summary>
    public class CaptureService
    {
        internal const string ChromiumPath = "/usr/bin/chromium";

        internal static readonly string[] ChromiumArgs =
        {
            "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking",
            "--disable-component-update", "--disable-sync"
        };

        /// <summary>
        /// Loads url in a window width x height pixels, waits renderTimeout milliseconds after
        /// the page has loaded, and saves what is shown to pngPath; height 0 captures the whole
        /// page at that width. A failure throws.
        /// </summary>
        public void TakeScreenShot(string url, string pngPath, int width, int height, int renderTimeout)
        {
            // PuppeteerSharp is asynchronous; the work runs on the thread pool so that blocking
            // here cannot deadlock a caller's synchronisation context.
            Task.Run(() => TakeScreenShotAsync(url, pngPath, width, height, renderTimeout)).GetAwaiter().GetResult();
        }

        private static async Task TakeScreenShotAsync(string url, string pngPath, int width, int height, int renderTimeout)
        {
            var profile = Path.Combine(Path.GetTempPath(), "altario-chromium-" + Guid.NewGuid().ToString("N"));
            var options = new LaunchOptions
            {
                ExecutablePath = ChromiumPath,
                Headless = true,
                UserDataDir = profile,
                Args = ChromiumArgs
            };
            try
            {
                using (var browser = await Puppeteer.LaunchAsync(options).ConfigureAwait(false))
                {
                    try
                    {
                        var page = await browser.NewPageAsync().ConfigureAwait(false);
                        // For a whole-page capture the window height only sets where the page first
                        // ends; the capture then takes the full height of the content.
                        await page.SetViewportAsync(new ViewPortOptions { Width = width, Height = height > 0 ? height : 768 }).ConfigureAwait(false);
                        await page.GoToAsync(url).ConfigureAwait(false);
                        if (renderTimeout > 0)
                            await Task.Delay(renderTimeout).ConfigureAwait(false);
                        await page.ScreenshotAsync(pngPath, new ScreenshotOptions { Type = ScreenshotType.Png, FullPage = height == 0 }).ConfigureAwait(false);
                    }
                    finally
                    {
                        await browser.CloseAsync().ConfigureAwait(false);
                    }
                }
            }
            finally
            {
                try
                {
                    Directory.Delete(profile, true);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
