/*
 * Holds every user option as public properties and persists the whole object as JSON in
 * settings.json under the per-user application folder. Load reads that file, first writing a
 * default one if it is missing, and swallows any failure. ResetDefaults forces a fixed set of
 * options back to starting values and turns off checks whose credentials are empty. It then runs
 * VersionUpdateProperties, which switches on groups of features once per settings file using the
 * _PropertyUpdate flags. Reset, ResetDefaults and VersionUpdateProperties each write the file
 * themselves through Save.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using AltaRio.Core.Google;
using AltaRio.Core.Scrapers;
using AltaRio.Core.Settings;
using AltaRio.Core.Utilities;

namespace AltaRio.Core.User
{
    /// <summary>
    /// The public properties form the JSON shape of the settings file; Json.NET matches them by
    /// name, so after a rename an older file no longer fills that property and it keeps its
    /// default.
    /// </summary>
    public class UserSettings
    {
        //Update properties are jsut to handle new features in the past. 
        //e.g:
        //if someone had a settings file with no Social Share options, we'll just set them to defaults
        //we could have used decimal Version in settings to be even smarter. 
        public bool _PropertyUpdateSocial { get; set; }
        public bool _PropertyUpdateProxies { get; set; }
        public bool _PropertyUpdateLinkMetrics { get; set; }
        public bool _PropertyUpdateMaximumDownloadSize { get; set; }
        public decimal Version { get; set; }
        public string ProxyHostAddress { get; set; }
        public int ProxyPort { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }
        public bool HideTipsWindow { get; set; }
        public bool Installed { get; set; }
        public bool PreviouslyInstalled { get; set; }
        public bool SEMRush { get; set; }
        public string SEMRushApiKey { get; set; }
        public string SEMRushDatabase { get; set; }
        public int SEMRushDatabaseIndex { get; set; }
        public string Data { get; set; }
        public bool UrlGoogleLastCached { get; set; }
        public bool ScrapeData { get; set; }
        public bool ScreenCapture { get; set; }
        public bool ScreenCaptureDirectoryPerDomain { get; set; }
        public bool ScreenCaptureDirectoryPerUrl { get; set; }
        public bool ScreenCaptureEntirePage { get; set; }
        public int ScreenCaptureTimeout { get; set; }
        public bool CheckMalware { get; set; }
        public string SafeBrowsingApi { get; set; }
        public bool BingOutLinkStats { get; set; }
        public bool BingOutLinkStatsProxies { get; set; }
        public bool CheckUClassify { get; set; }
        public string UClassifyReadApiKey { get; set; }
        public bool UClassifyTopics { get; set; }
        public bool UClassifySentiment { get; set; }
        public bool UClassifyLanguage { get; set; }
        public bool UClassifyTonality { get; set; }
        public bool UClassifyMood { get; set; }
        public bool UClassifyAge { get; set; }
        public bool CheckCopyscape { get; set; }
        public string CopyscapeUsername { get; set; }
        public string CopyscapeApiKey { get; set; }
        public bool UrlCheckGoogleIndex { get; set; }
        public bool DomainCheckGoogleIndex { get; set; }
        public bool UrlCheckPageRank { get; set; }
        public bool DomainCheckPageRank { get; set; }
        public bool UrlCheckSocialMetrics { get; set; }
        public bool DomainCheckSocialMetrics { get; set; }
        public bool DomainCheckMajesticSeo { get; set; }
        public string MajesticSEOAccessToken { get; set; }
        public bool UrlCheckMozscape { get; set; }
        public string MozscapeAccessId { get; set; }
        public string MozscapeSecretKey { get; set; }
        public bool UrlCheckBrokenLinks { get; set; }
        public bool UrlCheckHttpStatus { get; set; }
        public bool DomainCheckSocialNetworks { get; set; }
        public bool UrlCheckSocialNetworks { get; set; }
        public bool UrlCheckEmailAddresses { get; set; }
        public bool DomainCheckEmailAddresses { get; set; }
        public bool UrlCheckMajesticSeo { get; set; }
        /// <summary>
        /// Worker count: ResetDefaults replaces 0 or anything above 100 with 5, and Reset lowers it
        /// to a connection limit.
        /// </summary>
        public int Threads { get; set; }
        public bool OverrideThreadCount { get; set; }
        public int MaximumDownloadSize { get; set; }
        public int ResponseTimeout { get; set; }
        public int ResponseTimeoutRetries { get; set; }
        public int ResponseTimeoutRetriesTimeout { get; set; }
        public int MaximumUrlsPerDomain { get; set; }
        public bool ExtraThreads { get; set; }
        public bool UrlCheckExternalLinkCount { get; set; }
        public bool UpgradeRequired { get; set; }
        public bool CheckDesktopPageSpeed { get; set; }
        public bool CheckMobilePageSpeed { get; set; }
        public bool CheckMobileFriendly { get; set; }
        public string GooglePageSpeedStrategy { get; set; }
        public string GooglePageSpeedLanguage { get; set; }
        public string GoogleApiKey { get; set; }
        public bool DomainCheckMozscape { get; set; }
        public bool CheckRobotsFile { get; set; }
        public bool CheckRobotsMeta { get; set; }
        public string UserAgent { get; set; }
        public bool UrlTextAnalysis { get; set; }
        public string TextWiseApi { get; set; }
        public bool CheckCanonical { get; set; }
        public bool WordSearch { get; set; }
        public bool CheckTextWiseApi { get; set; }
        public bool TextWiseConcepts { get; set; }
        public bool TextWiseCategories { get; set; }
        public bool IsIndexed { get; set; }
        public bool Whois { get; set; }
        public bool WhoisEmails { get; set; }
        public bool IpAddress { get; set; }
        public bool CheckArchive { get; set; }
        public bool DomainHistory { get; set; }
        public string PageRankKey { get; set; }
        public string WhoisKey { get; set; }
        public bool SiteType { get; set; }
        public int MozRate { get; set; }
        public bool CheckAlexa { get; set; }
        public string AlexaKey { get; set; }
        public string SerialNumber { get; set; }
        public string MyAddrUsername { get; set; }
        public string MyAddrPassword { get; set; }
        public bool CheckGoogleAnalytics { get; set; }
        public int GoogleAnalyticsAccountId { get; set; }
        public string GoogleAnalyticsPropertyId { get; set; }
        public int GoogleAnalyticsProfileId { get; set; }
        public string GoogleCertificatePath { get; set; }
        public string GoogleConsoleEmail { get; set; }
        public GaSegments GoogleAnalyticsSegment { get; set; }
        public System.DateTime GoogleAnalyticsFromDate { get; set; }
        public System.DateTime GoogleAnalyticsToDate { get; set; }
        public string GoogleAnlyticsDefaultDocument { get; set; }

        public bool GoogleSearchConsole { get; set; }
        public string GoogleSearchConsoleSiteUrl { get; set; }
        public System.DateTime GoogleSearchFromDate { get; set; }
        public System.DateTime GoogleSearchToDate { get; set; }
        public string GoogleSearchCountry { get; set; }
        public string GoogleSearchDevice { get; set; }
        
        public bool CheckDomainAhrefs { get; set; }
        public bool CheckUrlAhrefs { get; set; }
        public string AhrefsToken { get; set; }
        
        public bool MajesticSeoBasic { get; set; }
        public bool MajesticSeoTopicalTrustFlow { get; set; }
        public bool MozscapeBasic { get; set; }
        public bool AhrefsBasic { get; set; }
        
        /// <summary>
        /// ResetDefaults stores this string together with AhrefsModeIndex 0, and AhrefsScheme
        /// together with AhrefsSchemeIndex 0, so each string and its index are set as a pair.
        /// </summary>
        public string AhrefsMode { get; set; }
        public int AhrefsModeIndex { get; set; }

        public string AhrefsScheme { get; set; }
        public int AhrefsSchemeIndex { get; set; }
        
        public int SelectedUserAgent { get; set; }

        public bool CheckDuplicateContent { get; set; }
        public bool AddDuplicateContentFilterParameter { get; set; }
        public int DuplicateContentSearchType { get; set; }
        public string DuplicateContentAreaCss { get; set; }
        public string DuplicateContentDomainUrl { get; set; }

        /// <summary>
        /// Load fills this with ten empty items when the file holds none, and the constructor makes
        /// sure a new instance never starts with it null.
        /// </summary>
        public List<CustomScrapeItem> CustomScrapeItems { get; set; }
        public List<ScreenCaptureResolution> ScreenCaptureResolutions { get; set; }
        
        public bool PinterestShares { get; set; }
        public bool TwitterAccounts { get; set; }
        public bool GoogleAccounts { get; set; }
        public bool FacebookAccounts { get; set; }
        public bool LinkedInAccounts { get; set; }
        public bool PinterestAccounts { get; set; }
        public bool InstagramAccounts { get; set; }
        public bool YouTubeAccounts { get; set; }

        public int ProxyReties { get; set; }
        public bool ProxiesUrlScraping { get; set; }
        public bool ProxiesHttpScraping { get; set; }
        public bool ProxiesSocialShares { get; set; }
        public bool ProxiesGoogleIndexCheck { get; set; }
        public bool ProxiesWaybackMachine { get; set; }
        public bool ProxiesDropHistory { get; set; }

        /// <summary>
        /// Reading Utilities here runs its static constructor, which creates the application
        /// folder, so Save can write the file without creating the folder itself.
        /// </summary>
        private static readonly string _localStoragePath = Utilities.Utilities.AppDirectory();
        private static readonly string SettingsFileName = "settings.json";
        
        /// <summary>
        /// Both lists start empty, so a new instance, or a deserialized one whose JSON lacks them,
        /// still has non-null lists for the count check in Load.
        /// </summary>
        public UserSettings()
        {
            CustomScrapeItems = new List<CustomScrapeItem>();
            ScreenCaptureResolutions = new List<ScreenCaptureResolution>();
        }

        /// <summary>
        /// True when any of the six per-feature proxy flags is set; ProxyReties and
        /// BingOutLinkStatsProxies are not consulted.
        /// </summary>
        public bool UseProxies()
        {
            return ProxiesHttpScraping || ProxiesGoogleIndexCheck || ProxiesSocialShares
                || ProxiesUrlScraping || ProxiesWaybackMachine || ProxiesDropHistory;
        }

        /// <summary>
        /// Checks only that AlexaKey and WhoisKey are non-empty; MyAddrUsername and MyAddrPassword
        /// play no part.
        /// </summary>
        public bool AreMyAddrKeysValid()
        {
            return !string.IsNullOrEmpty(AlexaKey) && !string.IsNullOrEmpty(WhoisKey);
        }

        /// <summary>
        /// Only lowers Threads, and only writes the file when it changes: with Threads 10 and
        /// connections 4 it becomes 4 and is saved; with Threads 3 nothing happens.
        /// </summary>
        public void Reset(int connections)
        {
            if (Threads > connections)
            {
                Threads = connections;
                Save(this);
            }
        }

        public static UserSettings Load()
        {
            var userSettings = new UserSettings();

            // Any failure, from file access to JSON parsing, is swallowed, and whichever instance
            // was last assigned is returned.
            try
            {
                var file = FilePath();

                if (!File.Exists(file))
                {
                    // A missing file is first written from the fresh defaults, so the read below
                    // has a file to open.
                    Save(userSettings);
                }

                var json = File.ReadAllText(file);

                // An empty file leaves the fresh instance in place; otherwise the deserialized
                // object replaces it entirely.
                if (!string.IsNullOrEmpty(json))
                {
                    userSettings = JsonConvert.DeserializeObject<UserSettings>(json);

                    // A file saved with an empty item list gets ten blank items instead.
                    if (userSettings.CustomScrapeItems.Count == 0)
                    {
                        ClearCustomScrapeItems(userSettings);
                    }
                }
            }
            catch
            { }

            return userSettings;
        }

        private void SaveSettingFile()
        {
        }

        public void ResetDefaults()
        {
            // Settings.Data.Instance supplies the user agent list; its first entry becomes the
            // default UserAgent, so that list must not be empty.
            var settings = Settings.Data.Instance;

            SelectedUserAgent = 0;

            SEMRush = false;

            // Checks that need a token are switched off when the token is empty; a token that is
            // set leaves the user's choice as it was.
            if (string.IsNullOrEmpty(this.MajesticSEOAccessToken))
            {
                this.DomainCheckMajesticSeo = false;
                this.UrlCheckMajesticSeo = false;
            }

            // Both the id and the secret key must be non-empty for DomainCheckMozscape and
            // UrlCheckMozscape to be kept.
            if (string.IsNullOrEmpty(this.MozscapeAccessId) || string.IsNullOrEmpty(this.MozscapeSecretKey))
            {
                this.DomainCheckMozscape = false;
                this.UrlCheckMozscape = false;
            }

            UserAgent = settings.UserAgents[0].HttpUserAgent;
            
            // Values from 1 to 100 are kept, and 0 or anything above 100 becomes 5: for example,
            // 150 gives 5 and 8 stays 8. A negative value passes this test unchanged.
            if (this.Threads == 0 || this.Threads > 100)
                this.Threads = 5;
            this.OverrideThreadCount = false;
            this.ResponseTimeout = 60;
            this.MaximumDownloadSize = 4096;

            this.ScreenCaptureTimeout = 2;
            this.AhrefsMode = "subdomains";
            this.AhrefsScheme = "http+https";

            this.AhrefsModeIndex = 0;
            this.AhrefsSchemeIndex = 0;
            
            this.DomainHistory = false;
            this.ProxiesDropHistory = false;

            this.CheckDuplicateContent = false;
            this.AddDuplicateContentFilterParameter = false;

            this.CheckGoogleAnalytics = false;
            this.GoogleSearchConsole = false;
            
            // DateTime.Today gives the local date at midnight; the analytics range runs from 30
            // days back through today.
            this.GoogleAnalyticsFromDate = System.DateTime.Today.AddDays(-30);
            this.GoogleAnalyticsToDate = System.DateTime.Today;
            this.GoogleAnalyticsSegment = GaSegments.AllVisits;

            this.GoogleAnalyticsAccountId = 0;
            this.GoogleAnalyticsProfileId = 0;

            // The search range ends two days before today and starts 27 days before that: run on
            // the 30th, it covers the 1st to the 28th, 28 days inclusive.
            this.GoogleSearchToDate = System.DateTime.Today.AddDays(-2);
            this.GoogleSearchFromDate = this.GoogleSearchToDate.AddDays(-27);

            this.ScreenCapture = false;
            this.ScrapeData = false;

            this.ProxiesDropHistory = false;
            this.ProxiesGoogleIndexCheck = false;
            this.ProxiesHttpScraping = false;
            this.ProxiesSocialShares = false;
            this.ProxiesSocialShares = false;
            this.ProxiesUrlScraping = false;
            this.ProxiesWaybackMachine = false;
            this.DomainHistory = false;
            this.DomainCheckGoogleIndex = false;
            this.UrlCheckGoogleIndex = false;
            this.UrlGoogleLastCached = false;
            this.UrlCheckSocialMetrics = false;
            this.DomainCheckSocialMetrics = false;
            this.DomainCheckPageRank = false;
            this.UrlCheckPageRank = false;

            // Language and strategy are filled in only when blank, so a user's existing choice
            // survives a reset.
            if (string.IsNullOrEmpty(GooglePageSpeedLanguage))
                GooglePageSpeedLanguage = "en";

            if (string.IsNullOrEmpty(this.GooglePageSpeedStrategy))
                this.GooglePageSpeedStrategy = "desktop";

            // Runs after the flags above are cleared, so on a file whose _PropertyUpdate flags are
            // still false it switches ProxiesGoogleIndexCheck and the social and link-metric
            // options back on.
            VersionUpdateProperties();

            // VersionUpdateProperties has already saved once; this second write stores the same
            // final state.
            Save(this);
        }

        /// <summary>
        /// Always leaves exactly ten new, empty CustomScrapeItem entries, whatever the list held
        /// before.
        /// </summary>
        private static void ClearCustomScrapeItems(UserSettings userSettings)
        {
            userSettings.CustomScrapeItems.Clear();
            userSettings.CustomScrapeItems.Add(new CustomScrapeItem());
            userSettings.CustomScrapeItems.Add(new CustomScrapeItem());
            userSettings.CustomScrapeItems.Add(new CustomScrapeItem());
            userSettings.CustomScrapeItems.Add(new CustomScrapeItem());
            userSettings.CustomScrapeItems.Add(new CustomScrapeItem());
            userSettings.CustomScrapeItems.Add(new CustomScrapeItem());
            userSettings.CustomScrapeItems.Add(new CustomScrapeItem());
            userSettings.CustomScrapeItems.Add(new CustomScrapeItem());
            userSettings.CustomScrapeItems.Add(new CustomScrapeItem());
            userSettings.CustomScrapeItems.Add(new CustomScrapeItem());
        }

        /// <summary>
        /// Serializes every public property, credentials included, and overwrites the whole file;
        /// unlike in Load, any I/O or serialization error here reaches the caller.
        /// </summary>
        public static void Save(UserSettings userSettings)
        {
            var json = JsonConvert.SerializeObject(userSettings);
            File.WriteAllText(FilePath(), json);
        }

        /// <summary>
        /// Combines the per-user application folder with settings.json; Load and Save both find the
        /// file through this method.
        /// </summary>
        private static string FilePath()
        {
            return Path.Combine(_localStoragePath, SettingsFileName);
        }

        /// <summary>
        /// Each block runs at most once per settings file: it sets its defaults and then marks its
        /// flag true, so once the file is saved, later calls leave those options as the user set
        /// them. The file is written even when no block runs.
        /// </summary>
        public void VersionUpdateProperties()
        {
            // On a file that predates this flag, all eight social share and account options are
            // switched on.
            if (!this._PropertyUpdateSocial)
            {
                PinterestShares = true;
                TwitterAccounts = true;
                GoogleAccounts = true;
                FacebookAccounts = true;
                LinkedInAccounts = true;
                PinterestAccounts = true;
                InstagramAccounts = true;
                YouTubeAccounts = true;

                this._PropertyUpdateSocial = true;
            }

            // Only ProxiesGoogleIndexCheck is turned on here; the other proxy flags keep their
            // values.
            if (!this._PropertyUpdateProxies)
            {
                this.ProxiesGoogleIndexCheck = true;

                this._PropertyUpdateProxies = true;
            }

            if (!this._PropertyUpdateLinkMetrics)
            {
                this.MajesticSeoBasic = true;
                this.MajesticSeoTopicalTrustFlow = true;
                this.MozscapeBasic = true;
                this.AhrefsBasic = true;

                this._PropertyUpdateLinkMetrics = true;
            }

            Save(this);
        }
    }
}
