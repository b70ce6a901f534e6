namespace AltaRio.Core
{
	/// <summary>
	/// Options for one collection run. Most flags select a check, string properties carry the
	/// service keys, and the methods below turn the flags into download decisions and a step count.
	/// </summary>
	public class DataCollectorSettings
	{
		/// <summary>
		/// Creates a new instance of the DataCollectorSettings class and sets the default thread count to one.
		/// </summary>
		public DataCollectorSettings()
		{
			// The thread count starts at 1 so that a new instance is usable. Every other int
			// starts at 0, every string and list starts as null, and the DateTime ranges start at
			// DateTime.MinValue until they are set.
			Threads = 1;
		}

		/// <summary>
		/// Gets or sets a value indicating whether to save the result to domain or url file path.
		/// </summary>
		/// <value>The file path to save the result as domain or url.</value>
		public string SaveFilePath { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the thread count.
		/// </summary>
		/// <value>The thread count for downloader.</value>
		public int Threads { get; set; }

		/// <summary>
		/// Read by code outside this class. Nothing here makes Threads depend on it.
		/// </summary>
		public bool OverrideThreadCount { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the maximum downloader size in KB.
		/// </summary>
		/// <value>The size in KB.</value>
		public int MaximumDownloadSize { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the response timeout in ms.
		/// </summary>
		/// <value>The size in ms.</value>
		public int ResponseTimeout { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the reserved reties upon reaching response timeout.
		/// </summary>
		/// <value>The count of retries.</value>
		public int ResponseTimeoutReties { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the waiting timeout in ms upon reaching response timeout and wait for next response retry.
		/// </summary>
		/// <value>The size in ms.</value>
		public int ResponseTimeoutRetriesTimeout { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the maximum urls to crawl from a domain.
		/// </summary>
		/// <value>The count of urls.</value>
		public int MaximumUrlsPerDomain { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the maximum proxy retries to download the urls.
		/// </summary>
		/// <value>The number of retries.</value>
		public int ProxyReties { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to capture screen.
		/// </summary>
		/// <value>The value to capture screen.</value>
		public bool ScreenCapture { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to create a directory per domain for screen capture.
		/// </summary>
		public bool ScreenCaptureDirectoryPerDomain { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to create a directory per url for screen capture.
		/// </summary>
		public bool ScreenCaptureDirectoryPerUrl { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to create an entire rendered page screen capture.
		/// </summary>
		public bool ScreenCaptureEntirePage { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the screen capture render timeout value in ms.
		/// </summary>
		public int ScreenCaptureRenderTimeout { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to check malware of domain.
		/// </summary>
		public bool CheckMalware { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to download outbound link stats from bing.
		/// </summary>
		public bool BingOutLinkStats { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to download outbound link stats from bing using proxy servers.
		/// </summary>
		public bool BingOutLinkStatsProxies { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the google safe browsing api key.
		/// </summary>
		public string SafeBrowsingApi { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the semantic classifier api key.
		/// </summary>
		public string UClassifyReadApiKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to check uclassify words and semantic analyser.
		/// </summary>
		public bool CheckUClassify { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to find topics from uclassify.
		/// </summary>
		public bool UClassifyTopics { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to find sentiment from uclassify.
		/// </summary>
		public bool UClassifySentiment { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to find language from uclassify.
		/// </summary>
		public bool UClassifyLanguage { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to find tonality from uclassify.
		/// </summary>
		public bool UClassifyTonality { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to find mood from uclassify.
		/// </summary>
		public bool UClassifyMood { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to find age from uclassify.
		/// </summary>
		public bool UClassifyAge { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process google indexed for url containing list.
		/// </summary>
		public bool UrlCheckGoogleIndex { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process google indexed for domain.
		/// </summary>
		public bool DomainCheckGoogleIndex { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to proccess google last cached for url containing list.
		/// </summary>
		public bool UrlGoogleLastCached { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the language for google page speed tests.
		/// </summary>
		public string GooglePageSpeedLanguage { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the strategy for google page speed tests. (desktop, mobile)
		/// </summary>
		public string GooglePageSpeedStrategy { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the domain to lookup backlinks.
		/// </summary>
		public string BacklinkCheckerDomain { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the ahrefs api access token.
		/// </summary>
		public string AhrefsAccessToken { get; set; }

		/// <summary>
		/// Gets or sets a value indicating custom branded anchor regex to compare from https://ahrefs.com/api/documentation#anchors API.
		/// </summary>
		public System.Collections.Generic.List<string> BrandedAnchors { get; set; }

		/// <summary>
		/// Gets or sets a value indicating custom unnatural anchor regex to compare from https://ahrefs.com/api/documentation#anchors API.
		/// </summary>
		public System.Collections.Generic.List<string> UnnaturalAnchors { get; set; }

		/// <summary>
		/// Gets or sets a value indicating custom generic anchor regex to compare from https://ahrefs.com/api/documentation#anchors API.
		/// </summary>
		public System.Collections.Generic.List<string> GenericAnchors { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the content css xpath for readability checks.
		/// </summary>
		public string ContentXPath { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process google pagerank for url.
		/// </summary>
		public bool UrlCheckPageRank { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process wayback machine archive history.
		/// </summary>
		public bool CheckArchiveHistory { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process dropped domain history.
		/// </summary>
		public bool CheckDomainHistory { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process site information.
		/// </summary>
		public bool ScrapeData { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process copyscape download on url.
		/// </summary>
		public bool CheckCopyscape { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to api username for copyscape.
		/// </summary>
		public string CopyscapeUsername { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to api key for copyscape.
		/// </summary>
		public string CopyscapeApiKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process google pagerank for domaine.
		/// </summary>
		public bool DomainCheckPageRank { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process social metrics for urls.
		/// </summary>
		public bool UrlCheckSocialMetrics { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process social metrics for domain.
		/// </summary>
		public bool DomainCheckSocialMetrics { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process domain social network profiles.
		/// </summary>
		public bool DomainCheckSocialNetworks { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process url social network profiles.
		/// </summary>
		public bool UrlCheckSocialNetworks { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process url email addresses.
		/// </summary>
		public bool UrlCheckEmailAddresses { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process domain email addresses.
		/// </summary>
		public bool DomainCheckEmailAddresses { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process mozscape for domains.
		/// </summary>
		public bool DomainCheckMozscape { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process mozscape for urls containing list.
		/// </summary>
		public bool UrlCheckMozscape { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to access id for moz api.
		/// </summary>
		public string MozAccessId { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to secret key for moz api.
		/// </summary>
		public string MozSecretKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process majestic seo for url containing list.
		/// </summary>
		public bool UrlCheckMajesticSeo { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process majestic seo for domain.
		/// </summary>
		public bool DomainCheckMajesticSeo { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to access token for majestic api.
		/// </summary>
		public string MajesticSeoAccessToken { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to check broken links for url containing list.
		/// </summary>
		public bool UrlCheckBrokenLinks { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process http status for url containing list.
		/// </summary>
		public bool UrlCheckHttpStatus { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process external link counts for url containing list.
		/// </summary>
		public bool UrlCheckExternalLinkCount { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process google page speed for urls containing list in desktop.
		/// </summary>
		public bool UrlCheckDesktopPageSpeed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process google page speed for url containing list in mobile.
		/// </summary>
		public bool UrlCheckMobilePageSpeed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process mobile friendly checks for url containing list.
		/// </summary>
		public bool CheckMobileFriendly { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the google api key.
		/// </summary>
		public string GoogleApiKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process alexa for site container list.
		/// </summary>
		public bool CheckAlexa { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process robots for urls containing list.
		/// </summary>
		public bool CheckRobotsFile { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process meta robots for urls containing list.
		/// </summary>
		public bool CheckRobotsMeta { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process canonical for urls containing list.
		/// </summary>
		public bool CheckCanonical { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process whois for domains.
		/// </summary>
		public bool CheckWhois { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process whois emails.
		/// </summary>
		public bool CheckWhoisEmails { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process IP addresses for domainss.
		/// </summary>
		public bool CheckIpAddress { get; set; }

		/// <summary>
		/// Gets or sets the user agent.
		/// </summary>
		/// <value>
		/// The user agent.
		/// </value>
		public string UserAgent { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process readability reports for url containing lists.
		/// </summary>
		public bool CheckReadability { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the pagerank api key.
		/// </summary>
		public string PageRankKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the alexa api key.
		/// </summary>
		public string AlexaKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the whois xml api key.
		/// </summary>
		public string WhoisKey { get; set; }


		/// <summary>
		/// Gets or sets a value indicating the wheather to check word count.
		/// </summary>
		public bool WordSearch { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the list of search words to count.
		/// </summary>
		public System.Collections.Generic.List<string> SearchWords { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to determine site type.
		/// </summary>
		public bool SiteType { get; set; }

		/// <summary>
		/// Gets or sets the moz rate limits
		/// </summary>
		public Core.ThirdPartyMetrics.MozApi.MozRate MozRate { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process Google Analytics.
		/// </summary>
		public bool CheckAnalytics { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to from date for Google Analytics.
		/// </summary>
		public System.DateTime AnalyticsFromDate { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to to date for Google Analytics.
		/// </summary>
		public System.DateTime AnalyticsToDate { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to file path to p12 certificate.
		/// </summary>
		public string AnalyticsCertificateFilePath { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to email account for the api project.
		/// </summary>
		public string AnalyticsEmailAccount { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to profile id of the site.
		/// </summary>
		public string AnalyticsProfileId { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to account id of the site.
		/// </summary>
		public string AnalyticsAccountId { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to property id of the site.
		/// </summary>
		public string AnalyticsPropertyId { get; set; }

		/// <summary>
		/// Gets or sets the Google Analytics segmentation.
		/// </summary>
		/// <value>The segment.</value>
		public Core.Google.GaSegments AnalyticsSegment { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to check search analytics.
		/// </summary>
		public bool CheckSearchAnalytics { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheater to site url in the search analytics.
		/// </summary>
		public string SearchAnalyticsSiteUrl { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheater to start date for the search analytics.
		/// </summary>
		public System.DateTime SearchAnalyticsFromDate { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheater to end date for the search analytics.
		/// </summary>
		public System.DateTime SearchAnalyticsToDate { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheater to limit results based on search analytics country.
		/// </summary>
		public string SearchAnalyticsCountry { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheater to limit results based on search analytics platform.
		/// </summary>
		public string SearchAnalyticsDevice { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process ahrefs backlinks for urls.
		/// </summary>
		public bool CheckAhrefsUrl { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheather to process ahrefs backlinks for domains.
		/// </summary>
		public bool CheckAhrefsDomain { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheater to css content area for duplicate content search.
		/// </summary>
		public string DuplicateContentAreaCss { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheater to domain url for duplicate content search.
		/// </summary>
		public string DuplicateContentDomainUrl { get; set; }

		/// <summary>
		/// Gets or sets a value indicating wheater to search type for duplicate content search.
		/// </summary>
		public int DuplicateContentSearchType { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process duplicate search results on urls.
		/// </summary>
		public bool CheckDuplicateContent { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to add filter=0 parameter in search for duplicate urls.
		/// </summary>
		public bool AddDuplicateContentFilterParameter { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process tweets for urls.
		/// </summary>
		public bool TwitterShares { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process google plus for urls.
		/// </summary>
		public bool GoogleShares { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process facebook for urls.
		/// </summary>
		public bool FacebookShares { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process linked in for urls.
		/// </summary>
		public bool LinkedInShares { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process pinterest for urls.
		/// </summary>
		public bool PinterestShares { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process reddit for urls.
		/// </summary>
		public bool RedditShares { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process del.icio.us for urls.
		/// </summary>
		public bool DeliciousShares { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process stumbleupon for urls.
		/// </summary>
		public bool StumbleuponShares { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process twitter profiles from site containing list.
		/// </summary>
		public bool TwitterAccounts { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process google plus profiles from site containing list.
		/// </summary>
		public bool GoogleAccounts { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process facebook profiles from site containing list.
		/// </summary>
		public bool FacebookAccounts { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process LinkedIn profiles from site containing list.
		/// </summary>
		public bool LinkedInAccounts { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process Pinterest profiles from site containing list.
		/// </summary>
		public bool PinterestAccounts { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process Instagram profiles from site containing list.
		/// </summary>
		public bool InstagramAccounts { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to process Youtube Channels from site containing list.
		/// </summary>
		public bool YouTubeAccounts { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to get basic majestic seo citation and trust flow metrics.
		/// </summary>
		public bool MajesticSeoBasic { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to get topical trust flow majestic seo metrics.
		/// </summary>
		public bool MajesticSeoTopicalTrustFlow { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to get basic domain authority, page authority and mozrank metrics.
		/// </summary>
		public bool MozscapeBasic { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to get basic ahrefs metrics.
		/// </summary>
		public bool AhrefsBasic { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to get daily,live or weekly ahrefs metrics.
		/// </summary>
		public string AhrefsMode { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to get http, https, all ahrefs metrics.
		/// </summary>
		public string AhrefsScheme { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to use proxies for urls scraping.
		/// </summary>
		public bool ProxiesUrlScraping { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to use proxies for http scraping.
		/// </summary>
		public bool ProxiesHttpScraping { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to use proxies for social shares scraping.
		/// </summary>
		public bool ProxiesSocialShares { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to use proxies for bing or google scraping.
		/// </summary>
		public bool ProxiesBingAndGoogle { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to use proxies for wayback machine.
		/// </summary>
		public bool ProxiesWaybackMachine { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to use proxies for dropped domain history.
		/// </summary>
		public bool ProxiesDropHistory { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to use process sem rush backlinks and keywords.
		/// </summary>
		public bool SEMRush { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the semrush api key. (optional)
		/// </summary>
		public string SEMRushApiKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the semrush database. (us, uk, ge, ca)
		/// </summary>
		public string SEMRushDatabase { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the semrush database index. (1,2,3,4)
		/// </summary>
		public int SEMRushDatabaseIndex { get; set; }

		/// <summary>
		/// Null until assigned, because the constructor does not create this list.
		/// </summary>
		public System.Collections.Generic.List<Core.Scrapers.CustomScrapeItem> CustomScrapeItems { get; set; }

		/// <summary>
		/// Null until assigned, like CustomScrapeItems.
		/// </summary>
		public System.Collections.Generic.List<Core.Scrapers.ScreenCaptureResolution> ScreenCaptureResolutions { get; set; }

		/// <summary>
		/// Set by callers only. No method in this class reads it.
		/// </summary>
		public bool Loaded { get; set; }

		/// <summary>
		/// Determines whether it has to use proxies by checking options for proxies.
		/// </summary>
		/// <returns><c>true</c> if this instance use proxies; otherwise, <c>false</c>.</returns>
		public bool UseProxies()
		{
			// Only the six Proxies* flags are read here. BingOutLinkStatsProxies does not affect
			// the result.
			return (ProxiesHttpScraping || ProxiesBingAndGoogle || ProxiesSocialShares || ProxiesUrlScraping || ProxiesWaybackMachine || ProxiesDropHistory);
		}

		/// <summary>
		/// Gets a value indicating whether to check a backlink domain
		/// </summary>
		public bool CheckLinkStatus
		{
			// Null and "" both turn the backlink check off. A whitespace-only string is not empty,
			// so it turns the check on.
			get { return (!string.IsNullOrEmpty(BacklinkCheckerDomain)); }
		}

		/// <summary>
		/// Gets a value indicating whether to check a download from domains.
		/// </summary>
		/// <returns><c>true</c>, if domains have to be downloaded, <c>false</c> otherwise.</returns>
		public bool DownloadDomains()
		{
			// Only these four options cause whole domains to be downloaded. Counting, metric and
			// API options have no effect here.
			return (SiteType || DomainCheckEmailAddresses || DomainCheckSocialNetworks || CheckLinkStatus);
		}

		/// <summary>
		/// Gets a value indicating whether to process url download based on url meta process.
		/// </summary>
		/// <returns><c>true</c>, if urls have to be downloaded, <c>false</c> otherwise.</returns>
		public bool DownloadUrls()
		{
			// Any one of these options means individual URLs must be downloaded. CheckLinkStatus
			// appears in both this method and DownloadDomains, so a backlink domain causes both
			// downloads.
			return (CheckLinkStatus || UrlCheckEmailAddresses || UrlCheckSocialNetworks || UrlCheckHttpStatus || CheckReadability || CheckRobotsFile || CheckDuplicateContent || ScrapeData);
		}

		/// <summary>
		/// Gets a value indicating whether to check only for url dowanload and http status.
		/// </summary>
		/// <returns><c>true</c>, if just http status for urls, <c>false</c> otherwise.</returns>
		public bool JustHttpStatus()
		{
			// True only when the HTTP status check is on and none of the listed page-reading
			// checks are. Flags outside this list, such as CheckWhois or the page speed checks, do
			// not change the result. UrlCheckExternalLinkCount is tested here although
			// DownloadUrls does not test it, so turning it on makes this false without making
			// DownloadUrls true.
			return (UrlCheckHttpStatus
			        && !SiteType
			        && !CheckLinkStatus
			        && !DomainCheckEmailAddresses
			        && !DomainCheckSocialNetworks
			        && !UrlCheckSocialNetworks
			        && !UrlCheckEmailAddresses
			        && !UrlCheckExternalLinkCount
			        && !CheckReadability
			        && !CheckRobotsFile
			        && !CheckDuplicateContent
			        && !ScrapeData);
		}

		/// <summary>
		/// Gets a value indicating total number of processes.
		/// </summary>
		/// <returns>int.</returns>
		public int TotalProcesses()
		{
			// Counts the selected steps, not the selected flags. Each grouped condition below adds
			// at most one, however many of its flags are set. For example, SiteType,
			// CheckIpAddress and UrlCheckSocialNetworks together add 1, and adding UClassifyAge
			// and DomainCheckMozscape brings the total to 3. Flags that are never tested here,
			// such as CheckWhoisEmails, CheckMalware, SEMRush, CheckAhrefsUrl, CheckMobileFriendly
			// and ScreenCapture, add nothing. The result is 0 when no counted flag is set, so a
			// caller that divides by it must handle zero.
			int totalCount = 0;

			// These five options count as one step. Setting any number of them adds exactly one.
			if(SiteType || CheckIpAddress || DomainCheckSocialNetworks || UrlCheckSocialNetworks || DomainCheckEmailAddresses)
			{
				totalCount++;
			}

			// Each uClassify option is counted on its own, while CheckUClassify is not counted at
			// all.
			if(UClassifyAge)
			{
				totalCount++;
			}

			if(UClassifyLanguage)
			{
				totalCount++;
			}

			if(UClassifyMood)
			{
				totalCount++;
			}

			if(UClassifySentiment)
			{
				totalCount++;
			}

			if(UClassifyTonality)
			{
				totalCount++;
			}

			if(UClassifyTopics)
			{
				totalCount++;
			}

			if(DomainCheckGoogleIndex)
			{
				totalCount++;
			}

			if(UrlCheckGoogleIndex)
			{
				totalCount++;
			}

			if(CheckRobotsFile)
			{
				totalCount++;
			}

			if(CheckCopyscape)
			{
				totalCount++;
			}

			if(CheckAlexa)
			{
				totalCount++;
			}

			if(CheckWhois)
			{
				totalCount++;
			}

			if(DomainCheckMajesticSeo)
			{
				totalCount++;
			}

			if(DomainCheckMozscape)
			{
				totalCount++;
			}

			if(DomainCheckPageRank)
			{
				totalCount++;
			}

			if(DomainCheckSocialMetrics)
			{
				totalCount++;
			}

			if(UrlCheckMajesticSeo)
			{
				totalCount++;
			}

			if(UrlCheckMozscape)
			{
				totalCount++;
			}

			if(UrlCheckPageRank)
			{
				totalCount++;
			}

			if(UrlCheckSocialMetrics)
			{
				totalCount++;
			}

			if(UrlCheckDesktopPageSpeed)
			{
				totalCount++;
			}

			if(UrlCheckMobilePageSpeed)
			{
				totalCount++;
			}

			if(CheckAnalytics)
			{
				totalCount++;
			}

			if(CheckDuplicateContent)
			{
				totalCount++;
			}

			if(CheckReadability)
			{
				totalCount++;
			}

			// The link count, broken link, URL email and HTTP status options count as one step.
			// URL email addresses count here even though the domain email option is counted in the
			// first group.
			if(UrlCheckExternalLinkCount || UrlCheckBrokenLinks || UrlCheckEmailAddresses || UrlCheckHttpStatus)
			{
				totalCount++;
			}

			// Derived from BacklinkCheckerDomain. Any non-empty domain adds a step, even one made
			// only of spaces.
			if(CheckLinkStatus)
			{
				totalCount++;
			}

			return totalCount;
		}
	}
}
