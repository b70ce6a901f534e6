/*
 * Holds everything recorded about one domain: its identity, list and disavow flags, results from
 * third-party metrics, discovered profile and contact pages, whois and DNS data, and the Url
 * entries gathered under it. Almost every member is a plain auto-property, so the object is built
 * up in place by setting fields one at a time, with no validation between them. Four values,
 * SiteType, Cms, TotalLinks and ProcessedUrlCount, go through a private lock each, so every single
 * read or write of them is serialized across threads. The constructor starts the Urls list empty
 * and PageRank at -2.
 */
using System.Collections.Generic;

namespace AltaRio.Core
{
	public class Domain
	{
		public int? Id { get; set; }
		public System.Uri Uri { get; set; }
		public string Host { get; set; }
		public bool? DisavowedSubDomain { get; set; }
		public bool? DisavowedRootDomain { get; set; }
		public string RootDomain { get; set; }
		public string NormalisedRootDomain { get; set; }
		public string MalwareResult { get; set; }

		public Core.LinkAnaylzer.ListType? ListType { get; set; }
		public string Status { get; set; }
		public int? HistoryDrops { get; set; }
		public int? HistoryChanges { get; set; }

		public int? ArchiveEntires { get; set; }
		public string ArchiveFrom { get; set; }
		public string ArchiveTo { get; set; }

		public int? PinterestPins { get; set; }

		/// <summary>
		/// Each locked property has its own lock object, so a thread setting SiteType never waits
		/// on one that is updating TotalLinks or Cms.
		/// </summary>
		private readonly object _siteTypeLocker = new object();
		private Core.Scrapers.SiteTypeEnum? _siteType;
		public Core.Scrapers.SiteTypeEnum? SiteType
		{
			get { lock(_siteTypeLocker) return _siteType; }
			set { lock(_siteTypeLocker) _siteType = value;  }
		}  

		public string AlexaTraffic { get; set; }
		public string AlexaRank { get; set; }
		public string AlexaLinks { get; set; }
		public bool IsFinished { get; set; }
		public string MajesticError { get; set; }
		public string MajesticSeoStatus { get; set; }

		/// <summary>
		/// These counts are non-nullable long, so they start at 0, and a domain with no result
		/// looks the same as one whose metric really is zero; the nullable fields further down
		/// start as null instead.
		/// </summary>
		public long ExtBackLinks { get; set; }
		public long RefDomains { get; set; }
		public long ACRank { get; set; }
		public long IndexedURLs { get; set; }
		public long RefIPs { get; set; }
		public long RefSubNets { get; set; }
		public long RefDomainsEDU { get; set; }
		public long ExtBackLinksEDU { get; set; }
		public long RefDomainsGOV { get; set; }
		public long ExtBackLinksGOV { get; set; }
		public long RefDomainsEDUExact { get; set; }
		public long ExtBackLinksEDUExact { get; set; }
		public long RefDomainsGOVExact { get; set; }
		public long ExtBackLinksGOVExact { get; set; }
		public long OutDomainsExternal { get; set; }
		public long OutLinksExternal { get; set; }
		public long OutLinksInternal { get; set; }
		public long CitationFlow { get; set; }
		public long TrustFlow { get; set; }
		public long TrustMetric { get; set; }
		/// <summary>
		/// Topic and value pairs share the digit suffix from 0 to 9, so TopicalTrustFlowTopic3 goes
		/// with TopicalTrustFlowValue3; at most ten pairs fit.
		/// </summary>
		public string TopicalTrustFlowTopic0 { get; set; }

		public int? TopicalTrustFlowValue0 { get; set; }

		public string TopicalTrustFlowTopic1 { get; set; }

		public int? TopicalTrustFlowValue1 { get; set; }

		public string TopicalTrustFlowTopic2 { get; set; }

		public int? TopicalTrustFlowValue2 { get; set; }

		public string TopicalTrustFlowTopic3 { get; set; }

		public int? TopicalTrustFlowValue3 { get; set; }

		public string TopicalTrustFlowTopic4 { get; set; }

		public int? TopicalTrustFlowValue4 { get; set; }

		public string TopicalTrustFlowTopic5 { get; set; }

		public int? TopicalTrustFlowValue5 { get; set; }

		public string TopicalTrustFlowTopic6 { get; set; }

		public int? TopicalTrustFlowValue6 { get; set; }

		public string TopicalTrustFlowTopic7 { get; set; }

		public int? TopicalTrustFlowValue7 { get; set; }

		public string TopicalTrustFlowTopic8 { get; set; }

		public int? TopicalTrustFlowValue8 { get; set; }

		public string TopicalTrustFlowTopic9 { get; set; }

		public int? TopicalTrustFlowValue9 { get; set; }

		public string MozError { get; set; }
		public long ExternalEquityLinks { get; set; }
		public long SubdomainExternalLinks { get; set; }
		public long RootDomainExternalLinks { get; set; }
		public long JuicePassingLinks { get; set; }
		public long SubdomainsLinking { get; set; }
		public long RootDomainsLinking { get; set; }
		public long Links { get; set; }
		public long SubdomainSubdomainsLinking { get; set; }
		public long RootDomainRootDomainsLinking { get; set; }
		/// <summary>
		/// Nullable decimals let an unset score (null) be told apart from a score of 0, unlike the
		/// long counts above.
		/// </summary>
		public decimal? MozRank { get; set; }
		public decimal? SubdomainMozRank { get; set; }
		public decimal? RootDomainMozRank { get; set; }
		public decimal? MozTrust { get; set; }
		public decimal? SubdomainMozTrust { get; set; }
		public decimal? RootDomainMozTrust { get; set; }
		public decimal? ExternalMozRank { get; set; }
		public decimal? SubdomainExternalDomainLinkingJuice { get; set; }
		public decimal? RootDomainExternalDomainJuice { get; set; }
		public decimal? SubdomainDomainJuice { get; set; }
		public decimal? RootDomainDomainJuice { get; set; }
		public long LinksToSubdomain { get; set; }
		public long LinksToRootDomain { get; set; }
		public long RootDomainsLinkingToSubdomain { get; set; }
		public decimal? PageAuthority { get; set; }
		public decimal? DomainAuthority { get; set; }
		public int? SpamScore { get; set; }

		public string TwitterProfile1 { get; set; }
		public string FacebookProfile1 { get; set; }
		public string LinkedInProfile1 { get; set; }
		public string GoogleProfile1 { get; set; }
		public string PinterestProfile1 { get; set; }
		public string InstagramProfile1 { get; set; }
		public string YoutubeProfile1 { get; set; }
		
		public string HomepageEmails { get; set; }
		public string Emails { get; set; }

		public string AboutUrl { get; set; }
		public string BlogUrl { get; set; }
		public string ContactUrl { get; set; }
		public string FeedbackUrl { get; set; }
		public string AdvertiseUrl { get; set; }
		public string SupportUrl { get; set; }
		public string HelpUrl { get; set; }
		public string PrivacyUrl { get; set; }
		public string TermsUrl { get; set; }
		public string WriteForMe { get; set; }

		public string AboutUrlEmails { get; set; }
		public string BlogUrlEmails { get; set; }
		public string ContactUrlEmails { get; set; }
		public string FeedbackUrlEmails { get; set; }
		public string AdvertiseUrlEmails { get; set; }
		public string SupportUrlEmails { get; set; }
		public string HelpUrlEmails { get; set; }
		public string PrivacyUrlEmails { get; set; }
		public string TermsUrlEmails { get; set; }
		public string WriteForMeEmails { get; set; }

		public string TextWiseCategories { get; set; }

		public string IpAddress { get; set; }
		public string IpAddressCClass { get; set; }
		public string Country { get; set; }
		public string Tld { get; set; }

		/// <summary>
		/// Created empty in the constructor, so it is non-null unless a caller replaces it with
		/// null.
		/// </summary>
		public System.Collections.Generic.List<Core.Url> Urls { get; set; }
		/// <summary>
		/// System.Nullable&lt;bool&gt; is the same type as bool?, giving three states: null, true
		/// and false.
		/// </summary>
		public System.Nullable<bool> GoogleIndexedStarted { get; set; }
		public System.Nullable<bool> GoogleIndexed { get; set; }
		public string GoogleIndexedUrl { get; set; }
		public string GoogleIndexedError { get; set; }
		public string GoogleIndexedResultsError { get; set; }

		public int? BingOutboundLinks { get; set; }
		public int? BingIndexedPages { get; set; }
		public decimal? BingOutboundLinksPerPage { get; set; }

		public string XPoweredBy { get; set; }
		public string Server { get; set; }
		public string Generator { get; set; }
		/// <summary>
		/// Backed by _cms and _cmsLocker, which are declared near the end of the class; field order
		/// does not matter here, because field initializers run before the constructor body, so the
		/// lock object exists before any get or set.
		/// </summary>
		public string Cms
		{
			get { lock(_cmsLocker) return _cms; }
			set { lock(_cmsLocker) _cms = value; }
		}
		
		public string SEMRushDatabase { get; set; }
		public string SEMRushDomain { get; set; }
		public int SEMRushRank { get; set; }
		public int SEMRushOrganicKeywords { get; set; }
		public int SEMRushOrganicTraffic { get; set; }
		public int SEMRushOrganicCost { get; set; }
		public int SEMRushAdwordsKeywords { get; set; }
		public int SEMRushAdwordsTraffic { get; set; }
		public int SEMRushAdwordsCost { get; set; }

		private readonly object _linkCountLocker = new object();
		private int _totalLinks;
		/// <summary>
		/// The lock covers a single get or a single set, not both; a caller that reads TotalLinks,
		/// adds to it and writes it back makes two separately locked steps, and another thread can
		/// write in between.
		/// </summary>
		public int TotalLinks
		{
			get { lock(_linkCountLocker) return _totalLinks; }
			set { lock(_linkCountLocker) _totalLinks = value; }
		}

		private readonly object _urlCountLocker = new object();
		private int _processedUrlCount;
		/// <summary>
		/// Same per-call locking as TotalLinks: an increment written as ProcessedUrlCount++ reads
		/// under the lock, releases it, then writes under it again, so callers on several threads
		/// must coordinate such updates themselves.
		/// </summary>
		public int ProcessedUrlCount
		{
			get { lock(_urlCountLocker) return _processedUrlCount; }
			set { lock(_urlCountLocker) _processedUrlCount = value; }
		}

		public bool? Registered { get; set; }
		public string WhoisError { get; set; }
		public string WhoisRecord { get; set; }
		public string WhoisEmail { get; set; }
		public System.DateTime? WhoisExpiryDate { get; set; }
		public System.DateTime? WhoisCreatedDate { get; set; }
		public string DnsNameServerOne { get; set; }
		public string DnsNameServerTwo { get; set; }
		public string WhoisNameServerOne { get; set; }
		public string WhoisNameServerTwo { get; set; }
		public string WhoisRegistrar { get; set; }
		public string WhoisContactName { get; set; }

		public int? PageRank { get; set; }

		public int? TotalRootDomainLinks { get; set; }
		public decimal? TotalLinksPercentage { get; set; }
		public decimal? TotalRootDomainLinksPercentage { get; set; }
		public int? SharingIpAddress { get; set; }
		public int? SharingIpAddressCBlock { get; set; }

		public string AhrefsError { get; set; }
		public int? AhrefsRank { get; set; }
		public int? AhrefsBacklinks { get; set; }
		public int? AhrefsRefPages { get; set; }
		public int? AhrefsPages { get; set; }
		public int? AhrefsText { get; set; }
		public int? AhrefsImage { get; set; }
		public int? AhrefsSitewide { get; set; }
		public int? AhrefsNotSitewide { get; set; }
		public int? AhrefsNofollow { get; set; }
		public int? AhrefsDofollow { get; set; }
		public int? AhrefsRedirect { get; set; }
		public int? AhrefsCanonical { get; set; }
		public int? AhrefsGov { get; set; }
		public int? AhrefsEdu { get; set; }
		public int? AhrefsHtmlPages { get; set; }
		public int? AhrefsLinksInternal { get; set; }
		public int? AhrefsLinksExternal { get; set; }
		public int? AhrefsRefDomains { get; set; }
		public int? AhrefsRefClassC { get; set; }
		public int? AhrefsRefIps { get; set; }
		public int? AhrefsLinkRootDomains { get; set; }

		/// <summary>
		/// Whitelist and Blacklist are separate three-state flags; nothing in this class keeps both
		/// from being true at the same time.
		/// </summary>
		public System.Nullable<bool> Whitelist { get; set; }
		public System.Nullable<bool> Blacklist { get; set; }
		/// <summary>
		/// Trust is a nullable enum, so null marks that no trust level has been assigned, apart
		/// from any defined DomainTrust value.
		/// </summary>
		public Core.LinkAnaylzer.DomainTrust? Trust { get; set; }
		public decimal? TrustScore { get; set; }
		public decimal? TrustRatio { get; set; }

		private string _cms;
		private readonly object _cmsLocker = new object();

		public Domain()
		{
			Urls = new List<Url>();
			// PageRank starts at -2 rather than null, so code testing HasValue sees a value even
			// before any page rank has been fetched.
			PageRank = -2;
		}
	}
}
