using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace AltaRio.Core
{
	/// <summary>
	/// Results collected for one imported URL. Like Domain, a plain record that the checks fill.
	/// </summary>
	public class Url
	{
		/// <summary>
		/// Shared by every Url in the process; the first Url built gets Id 1.
		/// </summary>
		private static int _lastId;

		/// <summary>
		/// Keeps the imported text as it was, and parses it as DataCollector.Process does: a string that
		/// does not parse is tried once more after URL-decoding.
		/// </summary>
		public Url(string importedUrl)
		{
			// Interlocked makes the increment atomic, so Urls built on different threads never get
			// the same Id.
			Id = Interlocked.Increment(ref _lastId);
			ImportedUrl = importedUrl;
			System.Uri uri;
			if (!System.Uri.TryCreate(importedUrl, System.UriKind.Absolute, out uri))
				System.Uri.TryCreate(HttpUtility.UrlDecode(importedUrl), System.UriKind.Absolute, out uri);
			Uri = uri;
			// Both start as the same parsed value. They are separate settable properties, so
			// reassigning Uri leaves OriginalUri as parsed here.
			OriginalUri = uri;
			// Get-only and created here, so LinksFound is never null; callers add to it rather
			// than replace it.
			LinksFound = new List<LinkAnaylzer.Link>();
		}

		public int Id { get; }
		public string ImportedUrl { get; }
		public System.Uri Uri { get; set; }
		public System.Uri OriginalUri { get; set; }
		public List<LinkAnaylzer.Link> LinksFound { get; }

		/// <summary>
		/// Null when the imported text did not parse, or when Uri has been set to null.
		/// </summary>
		public string Domain => Uri?.Host;

		/// <summary>
		/// The Url's own SiteType wins and the parent domain's is the fallback. The result is null
		/// when neither is set or there is no ParentDomain.
		/// </summary>
		public Scrapers.SiteTypeEnum? GetSiteType() => SiteType ?? ParentDomain?.SiteType;

		/// <summary>
		/// Null when no ParentDomain is set.
		/// </summary>
		public string GetCms() => ParentDomain?.Cms;

		/// <summary>
		/// These rates are on a 0 to 100 scale: 25 bounces in 200 sessions gives 12.5. Percentage
		/// decides when they are null.
		/// </summary>
		public decimal? BounceRate => Percentage(Bounces, Sessions);
		public decimal? EntranceRate => Percentage(Entrances, PageViews);
		public decimal? ExitRate => Percentage(Exits, PageViews);
		public decimal? NewSessionPercentage => Percentage(NewUsers, Sessions);
		/// <summary>
		/// A ratio, not a percentage: 300 page views over 120 sessions gives 2.5. Null when
		/// Sessions is null or not above zero, which also keeps the division away from zero.
		/// </summary>
		public decimal? PageViewsPerSession => Sessions > 0 ? PageViews / Sessions : null;

		/// <summary>
		/// A null whole compares as not greater than zero. So a null, zero or negative whole gives
		/// null instead of a division by zero. A null part with a positive whole also gives null,
		/// through lifted arithmetic.
		/// </summary>
		private static decimal? Percentage(decimal? part, decimal? whole) => whole > 0 ? part * 100m / whole : null;

		/// <summary>The address with its host in Unicode form (xn-- labels decoded).</summary>
		public static string ConvertFromPunycode(System.Uri uri) => uri.ToString().Replace(uri.Host, new IdnMapping().GetUnicode(uri.Host));

		/// <summary>The address with its host in ASCII (Punycode) form.</summary>
		public static string ConvertToPunycode(System.Uri uri) => uri.ToString().Replace(uri.Host, new IdnMapping().GetAscii(uri.Host));

		/// <summary>
		/// The Ahrefs counts are nullable, so null (nothing stored) stays distinct from a real
		/// count of 0.
		/// </summary>
		public int? AhrefsBacklinks { get; set; }
		public int? AhrefsCanonical { get; set; }
		public int? AhrefsDofollow { get; set; }
		public int? AhrefsEdu { get; set; }
		public string AhrefsError { get; set; }
		public int? AhrefsGov { get; set; }
		public int? AhrefsHtmlPages { get; set; }
		public int? AhrefsImage { get; set; }
		public int? AhrefsLinkRootDomains { get; set; }
		public int? AhrefsLinksExternal { get; set; }
		public int? AhrefsLinksInternal { get; set; }
		public int? AhrefsNofollow { get; set; }
		public int? AhrefsNotSitewide { get; set; }
		public int? AhrefsPages { get; set; }
		public int? AhrefsRank { get; set; }
		public int? AhrefsRedirect { get; set; }
		public int? AhrefsRefClassC { get; set; }
		public int? AhrefsRefDomains { get; set; }
		public int? AhrefsRefIps { get; set; }
		public int? AhrefsRefPages { get; set; }
		public int? AhrefsSitewide { get; set; }
		public int? AhrefsText { get; set; }
		public string Author { get; set; }
		public string AuthorUrl { get; set; }
		public decimal? AvgTimeOnPage { get; set; }
		/// <summary>
		/// Bounces, Entrances, Exits, NewUsers, PageViews and Sessions are decimals, so the rate
		/// properties above divide without integer truncation.
		/// </summary>
		public decimal? Bounces { get; set; }
		public int? BrokenLinks { get; set; }
		public string CanonicalInHeader { get; set; }
		public string CanonicalOnPage { get; set; }
		public string Charset { get; set; }
		public long? CitationFlow { get; set; }
		/// <summary>
		/// Non-nullable, so a page never measured reads 0, the same as an empty body.
		/// </summary>
		public long ContentLength { get; set; }
		public string ContentType { get; set; }
		public int? CopyscapeResults { get; set; }
		public string CopyscapeUrl { get; set; }
		/// <summary>
		/// Declared in alphabetical order, so CustomScrapeValue10 sits after CustomScrapeValue1.
		/// The number in the name, not the position, identifies the slot.
		/// </summary>
		public string CustomScrapeValue1 { get; set; }
		public string CustomScrapeValue10 { get; set; }
		public string CustomScrapeValue2 { get; set; }
		public string CustomScrapeValue3 { get; set; }
		public string CustomScrapeValue4 { get; set; }
		public string CustomScrapeValue5 { get; set; }
		public string CustomScrapeValue6 { get; set; }
		public string CustomScrapeValue7 { get; set; }
		public string CustomScrapeValue8 { get; set; }
		public string CustomScrapeValue9 { get; set; }
		/// <summary>
		/// DaleChall and the other readability scores (FleschKincaid, GunningFog, Smog) are plain
		/// doubles. An unset score reads as 0, not null.
		/// </summary>
		public double DaleChall { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// Plain bools here and below default to false, so "not checked" and "false" cannot be told
		/// apart.
		/// </summary>
		public bool DesktopPageSpeedFailed { get; set; }
		public PageSpeed.PageSpeedData DesktopPageStats { get; set; }
		public bool? Disavowed { get; set; }
		public decimal? DomainAuthority { get; set; }
		public string Emails { get; set; }
		public Encoding Encoding { get; set; }
		public decimal? Entrances { get; set; }
		public decimal? Exits { get; set; }
		public long? ExtBackLinks { get; set; }
		public long? ExtBackLinksEDU { get; set; }
		public long? ExtBackLinksEDUExact { get; set; }
		public long? ExtBackLinksGOV { get; set; }
		public long? ExtBackLinksGOVExact { get; set; }
		public long? ExternalEquityLinks { get; set; }
		public int? ExternalLinkCount { get; set; }
		public decimal? ExternalMozRank { get; set; }
		public string FacebookProfile1 { get; set; }
		public double FleschKincaidGradeLevel { get; set; }
		public double FleschKincaidReadingEaseScore { get; set; }
		public string GoogleAnalyticsStatus { get; set; }
		public bool? GoogleDuplicateContentCheckStarted { get; set; }
		public string GoogleDuplicateContentSnippet1 { get; set; }
		public string GoogleDuplicateContentSnippet2 { get; set; }
		/// <summary>
		/// Unlike LinksFound, this list is settable and stays null until assigned.
		/// </summary>
		public List<string> GoogleDuplicateContentUrls { get; set; }
		public string GoogleDuplicationResultsError { get; set; }
		public bool? GoogleIndexed { get; set; }
		public string GoogleIndexedError { get; set; }
		public string GoogleIndexedResultsError { get; set; }
		public bool? GoogleIndexedStarted { get; set; }
		public string GoogleProfile1 { get; set; }
		public long? GoogleResults { get; set; }
		public string GoogleResultsUrl { get; set; }
		public double GunningFogScore { get; set; }
		public string Hash { get; set; }
		public int? HeaderCount { get; set; }
		public System.Uri HomepageUri { get; set; }
		public double? HtmlBytes { get; set; }
		public double? HtmlTextRatio { get; set; }
		public HttpStatusCode? HttpStatus { get; set; }
		public int? Images { get; set; }
		public int? ImagesWithAlt { get; set; }
		public int? ImagesWithoutAlt { get; set; }
		public long? IndexedURLs { get; set; }
		public string InstagramProfile1 { get; set; }
		public int? InternalLinkCount { get; set; }
		public bool IsFinished { get; set; }
		public long? JuicePassingLinks { get; set; }
		public string LinkedInProfile1 { get; set; }
		public long? Links { get; set; }
		public long? LinksToRootDomain { get; set; }
		public long? LinksToSubdomain { get; set; }
		public string MajesticError { get; set; }
		public string MajesticSeoStatus { get; set; }
		public bool MobilePageSpeedFailed { get; set; }
		public PageSpeed.PageSpeedData MobilePageStats { get; set; }
		public bool MobileReadyAvoidPlugins { get; set; }
		public bool MobileReadyConfigureViewport { get; set; }
		public int? MobileReadyNumberRobotedResources { get; set; }
		public int? MobileReadyNumberTransientFetchFailureResources { get; set; }
		public bool MobileReadyPageSpeedFailed { get; set; }
		public bool MobileReadyPass { get; set; }
		public int? MobileReadyScore { get; set; }
		public bool MobileReadySizeContentToViewport { get; set; }
		public bool MobileReadySizeTapTargetsAppropriately { get; set; }
		public string MobileReadyUrl { get; set; }
		public bool MobileReadyUseLegibleFontSizes { get; set; }
		public string MozError { get; set; }
		public decimal? MozRank { get; set; }
		public decimal? MozTrust { get; set; }
		public decimal? NewUsers { get; set; }
		public bool NoContentFound { get; set; }
		public HttpStatusCode? OriginalHttpStatus { get; set; }
		public long? OutDomainsExternal { get; set; }
		public long? OutLinksExternal { get; set; }
		public long? OutLinksInternal { get; set; }
		public decimal? PageAuthority { get; set; }
		public int? PageRank { get; set; }
		public string PageSpeedDesktopUrl { get; set; }
		public string PageSpeedMobileUrl { get; set; }
		public decimal? PageValue { get; set; }
		public decimal? PageViews { get; set; }
		public int? ParagraphCount { get; set; }
		/// <summary>
		/// Source of the fallbacks in GetSiteType and GetCms. It may be null, and both methods
		/// allow for that.
		/// </summary>
		public Domain ParentDomain { get; set; }
		public string PinterestProfile1 { get; set; }
		public string ReadingTime { get; set; }
		public bool? Redirect301Link { get; set; }
		public bool? Redirect302Link { get; set; }
		public long? RefDomains { get; set; }
		public long? RefDomainsEDU { get; set; }
		public long? RefDomainsEDUExact { get; set; }
		public long? RefDomainsGOV { get; set; }
		public long? RefDomainsGOVExact { get; set; }
		public long? RefIPs { get; set; }
		public long? RefSubNets { get; set; }
		public bool? RobotsFileAllowed { get; set; }
		public bool? RobotsFileIndexable { get; set; }
		public string RobotsHeader { get; set; }
		public string RobotsMeta { get; set; }
		public string RobotsMetaTags { get; set; }
		public bool? RobotsNofollow { get; set; }
		public bool? RobotsNoindex { get; set; }
		public decimal? RootDomainDomainJuice { get; set; }
		public decimal? RootDomainExternalDomainJuice { get; set; }
		public long? RootDomainExternalLinks { get; set; }
		public decimal? RootDomainMozRank { get; set; }
		public decimal? RootDomainMozTrust { get; set; }
		public long? RootDomainRootDomainsLinking { get; set; }
		public long? RootDomainsLinking { get; set; }
		public long? RootDomainsLinkingToSubdomain { get; set; }
		public string ScreenCapturePath { get; set; }
		public double? SearchAnalyticsAverageCtr { get; set; }
		public double? SearchAnalyticsAveragePosition { get; set; }
		public double? SearchAnalyticsClicks { get; set; }
		public double? SearchAnalyticsImpressions { get; set; }
		public int? SearchAnalyticsKeywordCount { get; set; }
		public int? SentenceCount { get; set; }
		public string Sentiment { get; set; }
		public int? SentimentScore { get; set; }
		public decimal? Sessions { get; set; }
		/// <summary>
		/// Takes precedence over ParentDomain.SiteType in GetSiteType.
		/// </summary>
		public Scrapers.SiteTypeEnum? SiteType { get; set; }
		public bool Skipped { get; set; }
		public double SmogIndex { get; set; }
		public int? SpamScore { get; set; }
		public decimal? SubdomainDomainJuice { get; set; }
		public decimal? SubdomainExternalDomainLinkingJuice { get; set; }
		public long? SubdomainExternalLinks { get; set; }
		public decimal? SubdomainMozRank { get; set; }
		public decimal? SubdomainMozTrust { get; set; }
		public long? SubdomainSubdomainsLinking { get; set; }
		public long? SubdomainsLinking { get; set; }
		public double? TextBytes { get; set; }
		public string Title { get; set; }
		public string TopicalTrustFlowTopic0 { get; set; }
		public string TopicalTrustFlowTopic1 { get; set; }
		public string TopicalTrustFlowTopic2 { get; set; }
		public int? TopicalTrustFlowValue0 { get; set; }
		public int? TopicalTrustFlowValue1 { get; set; }
		public int? TopicalTrustFlowValue2 { get; set; }
		public long? TrustFlow { get; set; }
		public long? TrustMetric { get; set; }
		public string TwitterProfile1 { get; set; }
		public string UClassifyAge1 { get; set; }
		public string UClassifyAge2 { get; set; }
		public string UClassifyAge3 { get; set; }
		public string UClassifyLanguage { get; set; }
		public decimal? UClassifyMoodHappy { get; set; }
		public decimal? UClassifyMoodUpset { get; set; }
		public decimal? UClassifyNegativeSentiment { get; set; }
		public decimal? UClassifyPositiveSentiment { get; set; }
		public decimal? UClassifyTonalityCorporate { get; set; }
		public decimal? UClassifyTonalityPersonal { get; set; }
		public string UClassifyTopic1 { get; set; }
		public string UClassifyTopic2 { get; set; }
		public string UClassifyTopic3 { get; set; }
		public string UClassifyTopic4 { get; set; }
		public string UClassifyTopic5 { get; set; }
		public decimal? UniquePageViews { get; set; }
		public int? UrlPinterestPins { get; set; }
		public decimal? Users { get; set; }
		public int? Videos { get; set; }
		/// <summary>
		/// The same alphabetical ordering applies here: Word10 follows Word1.
		/// </summary>
		public string Word1 { get; set; }
		public string Word10 { get; set; }
		public string Word2 { get; set; }
		public string Word3 { get; set; }
		public string Word4 { get; set; }
		public string Word5 { get; set; }
		public string Word6 { get; set; }
		public string Word7 { get; set; }
		public string Word8 { get; set; }
		public string Word9 { get; set; }
		public int? WordCount { get; set; }
		public string YoutubeProfile1 { get; set; }
		/// <summary>
		/// There are ten fixed keyword slots, One to Ten. Each repeats the same suffixes (Clicks,
		/// Impressions, Ctr, Position, Ams, Cmp, Cpc, Location), so a new field has to be added to
		/// all ten.
		/// </summary>
		public string SearchAnalyticsKeywordOne { get; set; }
		public double? SearchAnalyticsKeywordOneClicks { get; set; }
		public double? SearchAnalyticsKeywordOneImpressions { get; set; }
		public double? SearchAnalyticsKeywordOneCtr { get; set; }
		public double? SearchAnalyticsKeywordOnePosition { get; set; }
		public double? SearchAnalyticsKeywordOneAms { get; set; }
		public double? SearchAnalyticsKeywordOneCmp { get; set; }
		public double? SearchAnalyticsKeywordOneCpc { get; set; }
		public string SearchAnalyticsKeywordOneLocation { get; set; }
		public string SearchAnalyticsKeywordTwo { get; set; }
		public double? SearchAnalyticsKeywordTwoClicks { get; set; }
		public double? SearchAnalyticsKeywordTwoImpressions { get; set; }
		public double? SearchAnalyticsKeywordTwoCtr { get; set; }
		public double? SearchAnalyticsKeywordTwoPosition { get; set; }
		public double? SearchAnalyticsKeywordTwoAms { get; set; }
		public double? SearchAnalyticsKeywordTwoCmp { get; set; }
		public double? SearchAnalyticsKeywordTwoCpc { get; set; }
		public string SearchAnalyticsKeywordTwoLocation { get; set; }
		public string SearchAnalyticsKeywordThree { get; set; }
		public double? SearchAnalyticsKeywordThreeClicks { get; set; }
		public double? SearchAnalyticsKeywordThreeImpressions { get; set; }
		public double? SearchAnalyticsKeywordThreeCtr { get; set; }
		public double? SearchAnalyticsKeywordThreePosition { get; set; }
		public double? SearchAnalyticsKeywordThreeAms { get; set; }
		public double? SearchAnalyticsKeywordThreeCmp { get; set; }
		public double? SearchAnalyticsKeywordThreeCpc { get; set; }
		public string SearchAnalyticsKeywordThreeLocation { get; set; }
		public string SearchAnalyticsKeywordFour { get; set; }
		public double? SearchAnalyticsKeywordFourClicks { get; set; }
		public double? SearchAnalyticsKeywordFourImpressions { get; set; }
		public double? SearchAnalyticsKeywordFourCtr { get; set; }
		public double? SearchAnalyticsKeywordFourPosition { get; set; }
		public double? SearchAnalyticsKeywordFourAms { get; set; }
		public double? SearchAnalyticsKeywordFourCmp { get; set; }
		public double? SearchAnalyticsKeywordFourCpc { get; set; }
		public string SearchAnalyticsKeywordFourLocation { get; set; }
		public string SearchAnalyticsKeywordFive { get; set; }
		public double? SearchAnalyticsKeywordFiveClicks { get; set; }
		public double? SearchAnalyticsKeywordFiveImpressions { get; set; }
		public double? SearchAnalyticsKeywordFiveCtr { get; set; }
		public double? SearchAnalyticsKeywordFivePosition { get; set; }
		public double? SearchAnalyticsKeywordFiveAms { get; set; }
		public double? SearchAnalyticsKeywordFiveCmp { get; set; }
		public double? SearchAnalyticsKeywordFiveCpc { get; set; }
		public string SearchAnalyticsKeywordFiveLocation { get; set; }
		public string SearchAnalyticsKeywordSix { get; set; }
		public double? SearchAnalyticsKeywordSixClicks { get; set; }
		public double? SearchAnalyticsKeywordSixImpressions { get; set; }
		public double? SearchAnalyticsKeywordSixCtr { get; set; }
		public double? SearchAnalyticsKeywordSixPosition { get; set; }
		public double? SearchAnalyticsKeywordSixAms { get; set; }
		public double? SearchAnalyticsKeywordSixCmp { get; set; }
		public double? SearchAnalyticsKeywordSixCpc { get; set; }
		public string SearchAnalyticsKeywordSixLocation { get; set; }
		public string SearchAnalyticsKeywordSeven { get; set; }
		public double? SearchAnalyticsKeywordSevenClicks { get; set; }
		public double? SearchAnalyticsKeywordSevenImpressions { get; set; }
		public double? SearchAnalyticsKeywordSevenCtr { get; set; }
		public double? SearchAnalyticsKeywordSevenPosition { get; set; }
		public double? SearchAnalyticsKeywordSevenAms { get; set; }
		public double? SearchAnalyticsKeywordSevenCmp { get; set; }
		public double? SearchAnalyticsKeywordSevenCpc { get; set; }
		public string SearchAnalyticsKeywordSevenLocation { get; set; }
		public string SearchAnalyticsKeywordEight { get; set; }
		public double? SearchAnalyticsKeywordEightClicks { get; set; }
		public double? SearchAnalyticsKeywordEightImpressions { get; set; }
		public double? SearchAnalyticsKeywordEightCtr { get; set; }
		public double? SearchAnalyticsKeywordEightPosition { get; set; }
		public double? SearchAnalyticsKeywordEightAms { get; set; }
		public double? SearchAnalyticsKeywordEightCmp { get; set; }
		public double? SearchAnalyticsKeywordEightCpc { get; set; }
		public string SearchAnalyticsKeywordEightLocation { get; set; }
		public string SearchAnalyticsKeywordNine { get; set; }
		public double? SearchAnalyticsKeywordNineClicks { get; set; }
		public double? SearchAnalyticsKeywordNineImpressions { get; set; }
		public double? SearchAnalyticsKeywordNineCtr { get; set; }
		public double? SearchAnalyticsKeywordNinePosition { get; set; }
		public double? SearchAnalyticsKeywordNineAms { get; set; }
		public double? SearchAnalyticsKeywordNineCmp { get; set; }
		public double? SearchAnalyticsKeywordNineCpc { get; set; }
		public string SearchAnalyticsKeywordNineLocation { get; set; }
		public string SearchAnalyticsKeywordTen { get; set; }
		public double? SearchAnalyticsKeywordTenClicks { get; set; }
		public double? SearchAnalyticsKeywordTenImpressions { get; set; }
		public double? SearchAnalyticsKeywordTenCtr { get; set; }
		public double? SearchAnalyticsKeywordTenPosition { get; set; }
		public double? SearchAnalyticsKeywordTenAms { get; set; }
		public double? SearchAnalyticsKeywordTenCmp { get; set; }
		public double? SearchAnalyticsKeywordTenCpc { get; set; }
		public string SearchAnalyticsKeywordTenLocation { get; set; }
	}
}
