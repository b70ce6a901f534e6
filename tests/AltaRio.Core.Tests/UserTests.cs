/*
 * Exercises the user settings store and usage reporting against the real settings.json in the app
 * directory and a local licence server. The settings tests delete or damage that file themselves
 * so each one starts from a known state on disk. The usage test removes the licence file first so
 * that only its own check counts.
 */
using System.IO;
using System.Linq;
using System.Web;
using AltaRio.Core.Licensing;
using AltaRio.Core.User;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class UserTests
    {
        private static string SettingsPath => Path.Combine(Utilities.Utilities.AppDirectory(), "settings.json");

        [Fact]
        public void SettingsResetSaveAndLoadRoundTripThroughSettingsJson()
        {
            // Deleting the file first makes Load take the no-file path, which must write a fresh
            // file holding defaults, here ten custom scrape items.
            File.Delete(SettingsPath);
            var settings = UserSettings.Load();
            Assert.True(File.Exists(SettingsPath));
            Assert.Equal(10, settings.CustomScrapeItems.Count);

            settings.Threads = 500;
            settings.DomainCheckMajesticSeo = true;
            settings.WhoisKey = "whois-key";
            // ResetDefaults must persist too: the next Load sees threads back at 5 and the check
            // flag off, while the whois key survives the reset.
            settings.ResetDefaults();

            var loaded = UserSettings.Load();
            Assert.Equal(5, loaded.Threads);
            Assert.False(loaded.DomainCheckMajesticSeo);
            Assert.Equal("whois-key", loaded.WhoisKey);
            Assert.Equal(Settings.Data.Instance.UserAgents[0].HttpUserAgent, loaded.UserAgent);
            Assert.True(loaded.ProxiesGoogleIndexCheck && loaded._PropertyUpdateProxies);

            // A second reset is expected to leave this flag as the user set it.
            loaded.ProxiesGoogleIndexCheck = false;
            loaded.ResetDefaults();
            Assert.False(UserSettings.Load().ProxiesGoogleIndexCheck);
        }

        [Fact]
        public void ADamagedSettingsFileGivesDefaultsAndIsLeftAsItIs()
        {
            // With truncated JSON, Load must not throw or overwrite the file, and it returns a
            // bare object (zero threads, no items) rather than defaults.
            File.WriteAllText(SettingsPath, "{ \"Threads\": ");
            var settings = UserSettings.Load();
            Assert.Equal(0, settings.Threads);
            Assert.Empty(settings.CustomScrapeItems);
            Assert.Equal("{ \"Threads\": ", File.ReadAllText(SettingsPath));
            File.Delete(SettingsPath);
        }

        [Fact]
        public void UsageRecordsAreSentOnStopOnlyWhenALicenceCheckRan()
        {
            LicensingHelper.DeleteFile();
            using (var server = LicenceServer.Refusing())
            {
                UsageMetrics.Start();
                UsageMetrics.Log("Profile", "10 urls");
                // Passing no helper means no licence check ran, so Stop must send nothing.
                UsageMetrics.Update(null);
                UsageMetrics.Stop(false);
                Assert.False(UsageMetrics.Started);
                Assert.Empty(server.Requests);

                var helper = new LicensingHelper();
                helper.Check();
                UsageMetrics.Start();
                UsageMetrics.Log("Profile", "10 urls");
                UsageMetrics.Log("Export");
                UsageMetrics.Update(helper);
                UsageMetrics.Stop(false);

                Assert.False(UsageMetrics.Started);
                var request = server.Requests.Single();
                Assert.Equal("/license/log", request.Url.AbsolutePath);
                var data = HttpUtility.ParseQueryString(request.Body)["data"];
                // The stamp is written in constructor syntax, which Json.NET's parser still
                // accepts below.
                Assert.Contains("\"TimeStamp\":new Date(", data);
                var usages = (JArray)JObject.Parse(data)["Data"];
                Assert.Equal(new[] { "Profile", "Export" }, usages.Select(u => (string)u["UsageType"]));
                Assert.Equal("10 urls", (string)usages[0]["ExtraInfo"]);
                Assert.All(usages, u => Assert.Equal(helper.MachineId, (string)u["MachineId"]));
                Assert.All(usages, u => Assert.False((bool)u["IsWindows"]));
            }
        }
    }
}
