/*
 * Checks a remote JSON feed for a newer release and, if one exists, hands an HTML summary and two
 * URLs to a callback. Check downloads the feed on a background task and passes the text to
 * Complete. Complete compares version numbers and guards itself with a flag. BuildHtml renders the
 * notes for the callback.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using System.Linq;
using System.Net;

namespace AltaRio.Core.Utilities
{
    public class AutoUpdateService
    {
        /// <summary>
        /// Set at the start of the first Complete call and cleared nowhere in this class, so every
        /// later Complete call returns immediately.
        /// </summary>
        private bool _running;

        /// <summary>
        /// Receives the rendered HTML, the download URL and the information URL, in that order, on
        /// the background task's thread.
        /// </summary>
        public Action<string, string, string> UpdateAvailable;
        
        public void Check()
        {
            Task.Factory.StartNew(() =>
            {
                using (var client = new WebClient() )
                {
                    client.Headers.Add("Accept", "application/json");

                    // The timestamp is appended as a query string so that each request uses a
                    // different URL.
                    var ts = DateTime.UtcNow.ToString("yyMMddHmmss");
                    
                    // The Mono runtime selects the OS X feed; any other runtime gets the Windows
                    // feed.
                    var url = Utilities.IsMonoRuntime() ? new Uri("https://altario.com/updates/osx-update-new.js?" + ts) : new Uri("https://altario.com/updates/windows-update-new.js?" + ts);
                    var response = client.DownloadString(url);

                    Complete(response);
                }
            });
        }
        
        private void Complete(string jsonResult)
        {
            if (_running) return;

            try
            {
                _running = true;

                dynamic result = JToken.Parse(jsonResult);
                var actualVersion = System.Reflection.Assembly.GetAssembly(typeof (AutoUpdateService)).GetName().Version;
                int installedVersion;
                // The installed version is Major and Minor concatenated as digits: 1.12 gives 112
                // and 2.0 gives 20. If parsing fails, the value stays 0.
                int.TryParse(string.Format("{0}{1}", actualVersion.Major, actualVersion.Minor), out installedVersion);

                int updateVersion = result.update.version;
                
                // An installed number equal to or above the feed's version ends the check without
                // raising the callback.
                if (installedVersion >= updateVersion) return;

                var html = BuildHtml(result);
                var downloadUrl = result.update.downloadUrl.Value;

                UpdateAvailable(html, downloadUrl, result.update.informationUrl.Value);

            }
            catch (Exception ex)
            {
                // Parse failures, missing fields and exceptions thrown by the callback are all
                // sent to the error reporter instead of propagating.
                ErrorReportingClient.SendError(ex);
            }
        }
        
        private string BuildHtml(dynamic result)
        {
            var sb = new StringBuilder();
            sb.Append(@"<!DOCTYPE html><html>
                <head>
                    <title></title>
                    <style>
                        html { font-family: Verdana, Geneva, sans-serif; }
                        body { margin: 0;padding: 10px;}
                        h1 { font-size: 16px;}
                        h2 { font-size: 14px;}
                        h3 { font-size: 13px;}
                        p, li {font-size: 12px; }
                    </style>
                </head>
                <body>");

            // The heading shows update.actualVersion, which is a separate field from the numeric
            // update.version compared in Complete.
            sb.AppendFormat("<h1>Update Available - v{0}</h1>", result.update.actualVersion);
            sb.AppendFormat("<p>A new version available. Below is a quick summary of the updates, you can visit our <a href='{0}' target='_blank'>updates page</a> for more information.</p>", result.update.informationUrl);

            // Each list section is written only when its array exists in the feed, with one list
            // item per entry's description.
            if (result.update.features != null)
            {
                sb.Append("<h2>New Features</h2>");
                sb.Append("<ul>");
                foreach (var row in result.update.features)
                {
                    sb.Append("<li>");
                    sb.Append(row.description);
                    sb.Append("</li>");
                }
                sb.Append("</ul>");
            }

            if (result.update.bugs != null)
            {
                sb.Append("<h2>Bugs Fixed</h2>");
                sb.Append("<ul>");
                foreach (var row in result.update.bugs)
                {
                    sb.Append("<li>");
                    sb.Append(row.description);
                    sb.Append("</li>");
                }
                sb.Append("</ul>");
            }

            sb.Append("</body></html>");

            return sb.ToString();
        }
    }
}
