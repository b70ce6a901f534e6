/*
 * Tests DataCollector's licence refusal and the DataCollectorSettings helper methods. Without a
 * licence, Process reports the refusal through UpdateCurrentProgress and calls Finished with an
 * empty list, and it never calls Started. The settings test shows which check flags keep a run
 * status-only and which require domain downloads, URL downloads or proxies. It also shows how
 * TotalProcesses counts the chosen checks.
 */
using System.Collections.Generic;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class DataCollectorTests
    {
        [Fact]
        public void ProcessWithoutALicenceReportsTheRefusalAndFinishesEmpty()
        {
            var messages = new List<string>();
            List<Domain> finished = null;
            var started = false;
            // UrlCheckHttpStatus is set so there is a check to run, which shows the refusal comes
            // before any work.
            var collector = new DataCollector(new DataCollectorSettings { UrlCheckHttpStatus = true })
            {
                UpdateProgress = (message, percentage) => { },
                UpdateCurrentProgress = (message, percentage) => messages.Add(message),
                Started = () => started = true,
                Finished = domains => finished = domains
            };

            collector.Process(new List<string> { "http://127.0.0.1:9/page" });

            Assert.Contains("Invalid license, please restart AltaRio", messages);
            Assert.NotNull(finished);
            Assert.Empty(finished);
            Assert.False(started);
        }

        [Fact]
        public void SettingsHelpersFollowTheChosenChecks()
        {
            var statusOnly = new DataCollectorSettings { UrlCheckHttpStatus = true };
            Assert.True(statusOnly.JustHttpStatus());
            Assert.True(statusOnly.DownloadUrls());
            Assert.False(statusOnly.DownloadDomains());
            Assert.False(statusOnly.UseProxies());

            // A backlink domain turns off JustHttpStatus and adds domain downloads on top of URL
            // downloads.
            var backlinks = new DataCollectorSettings { UrlCheckHttpStatus = true, BacklinkCheckerDomain = "example.com" };
            Assert.False(backlinks.JustHttpStatus());
            Assert.True(backlinks.DownloadDomains());
            Assert.True(backlinks.DownloadUrls());

            var external = new DataCollectorSettings { UrlCheckHttpStatus = true, UrlCheckExternalLinkCount = true };
            // Counting external links needs the page body, so the run is no longer status-only.
            Assert.False(external.JustHttpStatus());

            var grouped = new DataCollectorSettings { SiteType = true, CheckIpAddress = true, UrlCheckSocialNetworks = true, ProxiesWaybackMachine = true };
            // These four flags give a TotalProcesses of 1, so several checks share one process.
            // Adding UClassifyAge and DomainCheckMozscape adds one each, giving 3.
            Assert.Equal(1, grouped.TotalProcesses());
            Assert.True(grouped.UseProxies());
            grouped.UClassifyAge = true;
            grouped.DomainCheckMozscape = true;
            Assert.Equal(3, grouped.TotalProcesses());
            Assert.Equal(0, new DataCollectorSettings().TotalProcesses());
        }
    }
}
