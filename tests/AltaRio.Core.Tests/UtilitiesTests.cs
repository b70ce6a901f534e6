/*
 * Tests update checking, bug reporting, whois lookup and decimal parsing by routing each network
 * call for a host to a Loopback server and reading back what it recorded. The canned replies let
 * each test assert both on the request the code built and on how it parsed the answer. The update
 * test waits on an event and on the request count, because results may arrive after Check returns.
 */
using System;
using System.Linq;
using System.Threading;
using System.Web;
using AltaRio.Core.Extensions;
using AltaRio.Core.Licensing;
using AltaRio.Core.Lookups;
using AltaRio.Core.User;
using AltaRio.Core.Utilities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class UtilitiesTests
    {
        /// <summary>
        /// Builds the update feed: version is the joined major and minor integer, and the other
        /// fields are fixed text that the test then looks for in the notice HTML and links.
        /// </summary>
        private static string UpdateFile(int version)
        {
            return "{\"update\":{\"version\":" + version + ",\"actualVersion\":\"9.12\",\"downloadUrl\":\"http://altario.com/download\"," +
                   "\"informationUrl\":\"http://altario.com/updates\",\"features\":[{\"description\":\"Faster exports\"}],\"bugs\":[{\"description\":\"No crash on empty lists\"}]}}";
        }

        [Fact]
        public void UpdateCheckRaisesUpdateAvailableOnlyForANewerVersion()
        {
            var version = typeof(AutoUpdateService).Assembly.GetName().Version;
            // The server writes major and minor joined: 3.2 is 32, and 3.3 is 33.
            var current = int.Parse(version.Major + "" + version.Minor);

            // Serves the current version, then one minor step up; for 3.9 that is 39 then 310,
            // which is still larger as an integer, so only the second pass should raise.
            foreach (var served in new[] { current, int.Parse(version.Major + "" + (version.Minor + 1)) })
            {
                using (var server = new Loopback(_ => Reply.Text(UpdateFile(served), "application/json")).Route("altario.com"))
                {
                    string html = null, download = null, information = null;
                    var raised = new ManualResetEventSlim();
                    new AutoUpdateService { UpdateAvailable = (h, d, i) => { html = h; download = d; information = i; raised.Set(); } }.Check();

                    if (served == current)
                    {
                        // For an equal version, wait until the request has arrived, then allow one
                        // more second to show that no notice is raised.
                        Assert.True(SpinWait.SpinUntil(() => server.Requests.Count == 1, 10000));
                        Assert.False(raised.Wait(1000));
                    }
                    else
                    {
                        Assert.True(raised.Wait(10000));
                        Assert.Contains("Update Available - v9.12", html);
                        Assert.Contains("<li>No crash on empty lists</li>", html);
                        Assert.Equal("http://altario.com/download", download);
                        Assert.Equal("http://altario.com/updates", information);
                    }
                    // In both passes exactly one request is made, to the OS X feed path.
                    Assert.Equal("/updates/osx-update-new.js", server.Requests.Single().Url.AbsolutePath);
                }
            }
        }

        [Fact]
        public void BugReportSendsTheFormToTheBugEndpoint()
        {
            using (var server = new Loopback(_ => Reply.Text("OK")).Route("licensing.altario.example"))
            {
                // The form fields travel in the URL query rather than a body; Windows reads No and
                // the settings are sent as JSON.
                BugReporter.Report("Ann", "ann@example.com", "It stops at 50%.", new UserSettings { WhoisKey = "whois-key" });

                var request = server.Requests.Single();
                Assert.Equal("/SubmitBug.aspx", request.Url.AbsolutePath);
                var form = HttpUtility.ParseQueryString(request.Url.Query);
                Assert.Equal("ann@example.com", form["Email"]);
                Assert.Equal("It stops at 50%.", form["Bug"]);
                Assert.Equal(MacFingerPrint.Id(), form["MachineId"]);
                Assert.Equal("No", form["Windows"]);
                Assert.Equal("whois-key", (string)JObject.Parse(form["Settings"])["WhoisKey"]);
            }
        }

        private const string WhoisReply =
            "<body><whois_record>\nDomain Name: \"EXAMPLE.COM\"\nRegistrant Email: owner@example.com\nTech Email: tech@example.com, owner@example.com\n</whois_record>" +
            "<domain><registered>YES</registered><name>example.com</name><contact_email></contact_email><contact_person>Ann Lee</contact_person>" +
            "<created>2001-02-03</created><expires>2031-02-03</expires><sponsor>Registrar Inc.</sponsor><nserver>ns1.example.net</nserver><nserver>ns2.example.net</nserver></domain></body>";

        [Fact]
        public void WhoisLookupFillsTheDomainFromTheServiceReply()
        {
            // Answers with an error element for paths ending in /bad.net and with the full record
            // otherwise.
            using (var server = new Loopback(r => Reply.Text(r.Url.AbsolutePath.EndsWith("/bad.net") ? "<body><error>Wrong key</error></body>" : WhoisReply, "text/xml")).Route("whois.my-addr.com"))
            {
                var lookup = new WhoisLookup("key-1", new TestStrings { AvailableWhoisTlds = ".com,.net" });
                var domain = new Domain { Host = "www.example.com" };
                lookup.Lookup(domain);

                // The host is sent as given, www prefix included, after the key in the path.
                Assert.Equal("/api_parsed_xml/key-1/www.example.com", server.Requests.Single().Url.AbsolutePath);
                Assert.True(domain.Registered);
                Assert.Equal("example.com", domain.RootDomain);
                Assert.StartsWith("Domain Name: EXAMPLE.COM\n", domain.WhoisRecord);
                // Addresses from the registrant and tech lines are merged with the duplicate
                // dropped and joined by a semicolon; the empty contact_email adds none.
                Assert.Equal("owner@example.com;tech@example.com", domain.WhoisEmail);
                Assert.Equal("Ann Lee", domain.WhoisContactName);
                Assert.Equal("Registrar Inc.", domain.WhoisRegistrar);
                Assert.Equal(new DateTime(2031, 2, 3), domain.WhoisExpiryDate);
                Assert.Equal("ns2.example.net", domain.WhoisNameServerTwo);

                var failed = new Domain { Host = "bad.net" };
                lookup.Lookup(failed);
                Assert.Equal("Wrong key", failed.WhoisError);
                // On a service error the message is kept and the email field gets a placeholder.
                Assert.Equal("Not Found", failed.WhoisEmail);

                var uncovered = new Domain { Host = "www.example.org" };
                lookup.Lookup(uncovered);
                // A .org host is outside the configured TLDs, so it is marked without a request,
                // which leaves two requests in all.
                Assert.Equal("Whois Lookup Not Available TLD", uncovered.WhoisEmail);
                Assert.Equal(2, server.Requests.Count);
            }
        }

        [Fact]
        public void InvariantCultureDecimalReadsBothSeparators()
        {
            // With a dot present the comma is read as grouping (1234.5); on its own it is read as
            // the decimal point (1.5); text that is not a number yields 0.
            Assert.Equal(1234.5m, "1,234.5".ToInvariantCultureDecimal());
            Assert.Equal(1.5m, "1,5".ToInvariantCultureDecimal());
            Assert.Equal(0m, "n/a".ToInvariantCultureDecimal());
        }
    }
}
