/*
 * Runs a configurable profiling job over a list of URLs. Process checks the license, groups the
 * URLs into one Domain per host and sizes a shared ThreadManagerWithTimeout. It then builds the
 * scrapers and clients, calls a fixed sequence of optional steps, merges each domain's e-mail
 * lists and hands the results to Finished. Each step returns at once when its setting is off or
 * IsCancelled is set; otherwise it queues work per domain or URL on the thread manager (or runs it
 * inline), usually waits in UpdateDomainCompletionFigures or UpdateUrlCompletionFigures, and
 * restores any thread limit it changed. Workers write their findings straight onto the shared
 * Domain and Url objects and set IsFinished, which the progress figures count, while
 * UpdateProcessCompleted moves the overall percentage at each step start. The per-domain URL cap
 * is kept through ProcessedUrlCount under _processCountLocker, and Skip, Cancel, Pause and Resume
 * act on a running job from other threads.
 */
using Heijden.DNS;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Util;
using CsQuery;
using Google.Apis.Analytics.v3.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AltaRio.Core.Bing;
using AltaRio.Core.Extensions;
using AltaRio.Core.FileBuilder;
using AltaRio.Core.Google;
using AltaRio.Core.Licensing;
using AltaRio.Core.LinkAnaylzer;
using AltaRio.Core.Lookups;
using AltaRio.Core.PageSpeed;
using AltaRio.Core.Phantom;
using AltaRio.Core.Proxies;
using AltaRio.Core.Robots;
using AltaRio.Core.Robots.Interfaces;
using AltaRio.Core.Scrapers;
using AltaRio.Core.ThirdPartyMetrics;
using AltaRio.Core.ThirdPartyMetrics.MajesticSeo;
using AltaRio.Core.ThirdPartyMetrics.MozApi;
using AltaRio.Core.Threading;
using AltaRio.Core.Utilities;
using AltaRio.Core.WindowsOS;
using UClassifyClient = AltaRio.Core.ThirdPartyMetrics.UClassifyClient;
using UrlMetrics = AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics;
using MajesticSeo = AltaRio.Core.ThirdPartyMetrics.MajesticSeo;
using TransportType = Heijden.DNS.TransportType;

namespace AltaRio.Core
{
    /// <summary>
    /// Callers assign UpdateProgress, UpdateCurrentProgress, Started and Finished before calling
    /// Process, since Process invokes those delegates directly during import and at step
    /// boundaries. One instance runs one job at a time: Process replaces _domains, the thread
    /// manager and the clients on each call, while _processesCompleted carries over from any
    /// earlier call.
    /// </summary>
    public class DataCollector
    {
        /// <summary>
        /// The caller's own settings object; a run writes back into it, overwriting Threads,
        /// ResponseTimeoutRetriesTimeout and MozRate, so the caller sees those values changed after
        /// Process.
        /// </summary>
        readonly DataCollectorSettings _settings;

        /// <summary>
        /// Used only during import, to find the public suffix of each host so that RootDomain and
        /// Tld can be split off.
        /// </summary>
        private readonly TldExtractor _tldExtractor;
        /// <summary>
        /// Static, so every instance shares it; each Process call replaces it with the
        /// comma-separated list from the licensed strings, with empty entries dropped.
        /// </summary>
        private static ConcurrentBag<string> _tlds;
        private readonly Regex _ipAddressRegex = new Regex(@"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$", RegexOptions.Compiled);

        /// <summary>
        /// Upper limit on workers for the Alexa and Whois steps; those steps only lower the pool to
        /// it and leave a smaller pool as it is.
        /// </summary>
        const int MyAddrThreadCount = 5;
        /// <summary>
        /// Thread limit for every uClassify step, so classification requests go one at a time, each
        /// followed by a 300 ms sleep on the worker.
        /// </summary>
        const int UClassifyThreadCount = 1;

        /// <summary>
        /// Worker limit for the onsite domain step only. Process derives it from the thread count
        /// and the mix of enabled checks; when OverrideThreadCount bypasses that logic and it was
        /// never set, it falls back to Threads.
        /// </summary>
        private int _maxOnSiteThreadCount;

        /// <summary>
        /// Serialises the check-and-increment of each Domain.ProcessedUrlCount, so two paths cannot
        /// both take the last slot under MaximumUrlsPerDomain.
        /// </summary>
        private readonly object _processCountLocker = new object();
        /// <summary>
        /// Each flag has its own lock object, so reading IsCancelled never waits on a writer of
        /// IsSkipped, and the sub-percentage write is guarded separately by _progressLocker.
        /// </summary>
        private readonly object _cancelLocker = new object();
        private readonly object _skippedLocker = new object();
        private readonly object _progressLocker = new object();

        /// <summary>
        /// Denominator for the overall percentage, set in Process from the settings' step count.
        /// </summary>
        int _totalProcesses;
        bool _isCancelled;
        bool _isSkipped = false;
        /// <summary>
        /// Set by the batch fetchers when a Majestic or Moz call fails. The batch loops stop at
        /// their next check, the saved message is copied onto the items, and the flags are cleared
        /// again when their step ends, so the next step starts clean.
        /// </summary>
        bool _majesticErrored = false;
        bool _mozscapeErrored = false;
        /// <summary>
        /// Overall progress is _completedPercentage, recomputed from _processesCompleted (steps
        /// started so far); _subCompletedPercentage is the 0–100 progress inside the current step
        /// and is what UpdateProgress reports.
        /// </summary>
        decimal _completedPercentage;
        decimal _processesCompleted;
        decimal _subCompletedPercentage;

        /// <summary>
        /// Receives status text plus the current step's sub-percentage; it is called from many
        /// worker threads at once, so handlers must cope with concurrent calls.
        /// </summary>
        public Action<string, decimal> UpdateProgress;
        /// <summary>
        /// Receives the name of each step as it starts, with the overall percentage.
        /// </summary>
        public Action<string, decimal> UpdateCurrentProgress;
        /// <summary>
        /// Raised once per run, after all setup and before the first step.
        /// </summary>
        public System.Action Started;
        /// <summary>
        /// Receives the final domains. It gets an empty list when the license check fails and null
        /// when a cancel arrives during URL import.
        /// </summary>
        public Action<List<Domain>> Finished;
        private LicenseType _licenseType = LicenseType.Solo;
        private IStrings _strings;
        private string _majesticError;
        private string _mozscapeError;
        private CustomScraper _customScraper;
        /// <summary>
        /// Created by Process and disposed at its end; Pause and Resume call into it directly, so
        /// they only act while a run is going, and before Process it is null.
        /// </summary>
        private ThreadManagerWithTimeout _threadManager;
        /// <summary>
        /// Holds one Domain per distinct host, filled by Process. ConcurrentBag has no fixed order,
        /// so loops that need a stable order sort by Host or by Url.Id. Clear sets it to null,
        /// after which BuildAndSaveFile needs another Process run.
        /// </summary>
        private ConcurrentBag<Domain> _domains;
        private ProxyManager _proxyManager;
        /// <summary>
        /// Only created when no Majestic access token is set; the free path hands whole lists to it
        /// instead of batching API calls.
        /// </summary>
        private MajesticFreeService _majesticFreeService;

        /// <summary>
        /// Written by the SEMRush worker and read by the loop that queues the next domain, hence
        /// volatile. Once a rank call returns false, every domain still to be queued is marked
        /// finished without a request.
        /// </summary>
        private volatile bool _semRushSuccess = true;
        private WhoisLookup _whois;
        private GoogleWebmasterTools _gwt;
        private GoogleAnalyticsClient _gac;
        private SiteScraperCsQuery _siteScraper;
        private WebScraper _webScraper;
        private SocialMetricsClient _socialMetricsClient;
        private Resolver _resolver;
        private LicensingHelper _licenseHelper;
        private License _license;
        /// <summary>
        /// Live count of the bag, used as the denominator for domain progress.
        /// </summary>
        private int DomainCount => _domains.Count;

        /// <summary>
        /// Number of URLs that made it through import. It is the denominator for URL progress and
        /// for the host-share test that limits onsite threads.
        /// </summary>
        private int UrlCount { get; set; }

        /// <summary>
        /// Read by workers and written by Cancel from another thread, so both sides take
        /// _cancelLocker.
        /// </summary>
        private bool IsCancelled
        {
            get
            {
                lock (_cancelLocker)
                {
                    return _isCancelled;
                }
            }
            set
            {
                lock (_cancelLocker)
                {
                    _isCancelled = value;
                }
            }
        }

        /// <summary>
        /// Set by Skip and cleared by UpdateProcessCompleted and by the completion-figure helpers,
        /// so a skip ends the current step only. Loops that see it mark their remaining items
        /// finished and queue nothing more.
        /// </summary>
        private bool IsSkipped
        {
            get
            {
                lock (_skippedLocker)
                {
                    return _isSkipped;
                }
            }
            set
            {
                lock (_skippedLocker)
                {
                    _isSkipped = value;
                }
            }
        }

        /// <summary>
        /// The ServicePointManager settings are process-wide and affect every HttpWebRequest the
        /// program makes, not only this instance. They allow up to 200 connections per endpoint,
        /// send request bodies without an Expect: 100-continue round trip, and close idle pooled
        /// connections after 500 ms.
        /// </summary>
        public DataCollector(DataCollectorSettings settings)
        {
            _tldExtractor = new TldExtractor();
            _settings = settings;

            ServicePointManager.DefaultConnectionLimit = 200;
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.MaxServicePointIdleTime = 500;
        }

        /// <summary>
        /// Only raises the flag; the running step's loop and wait helpers react to it.
        /// </summary>
        public void Skip()
        {
            IsSkipped = true;
        }

        /// <summary>
        /// Passes straight to the thread manager, so it has an effect only after Process has
        /// created it.
        /// </summary>
        public void Pause()
        {
            _threadManager.Pause();
        }

        /// <summary>
        /// Counterpart of Pause, with the same precondition.
        /// </summary>
        public void Resume()
        {
            _threadManager.Resume();
        }

        /// <summary>
        /// Marks the start of a new step. The first call reports the message at the current
        /// percentage and counts one step. Later calls set the percentage to the share of steps
        /// already counted, then count this one: with _totalProcesses 10, the third call sees
        /// _processesCompleted 2 and reports 20%. It also clears IsSkipped, so a Skip pressed
        /// during one step never carries into the next.
        /// </summary>
        private void UpdateProcessCompleted(string message)
        {
            IsSkipped = false;

            if (_processesCompleted == 0)
            {
                UpdateCurrentProgress(message, _completedPercentage);
                _processesCompleted++;
                UpdateSubProcessCompleted(100, 0);
            }
            else
            {
                // Uses the count before this step is added: 100 / 10 * 2 = 20 for the third step
                // of ten. Decimal division keeps fractions, so 100 / 7 * 3 gives about 42.857.
                _completedPercentage = new decimal(100) / _totalProcesses * _processesCompleted;
                _processesCompleted++;

                // Once Cancel has been called, every later step start shows the cancelling notice
                // instead of its own name.
                if (IsCancelled)
                    message = "Cancelling Profiler - Please Wait...";

                UpdateCurrentProgress(message, _completedPercentage);
                UpdateSubProcessCompleted(100, 0);
            }
        }

        /// <summary>
        /// Turns completed-of-total into a 0–100 figure: 25 of 400 gives 6.25. A completed value of
        /// 0 leaves the figure as it was rather than resetting it. A nonzero completed needs a
        /// nonzero total, because decimal division by zero throws.
        /// </summary>
        private void UpdateSubProcessCompleted(int total, int completed)
        {
            if (completed == 0) return;

            lock (_progressLocker)
            {
                _subCompletedPercentage = new decimal(100) / total * completed;
            }
        }

        /// <summary>
        /// One hasher instance is shared by all worker threads, which take turns with it.
        /// </summary>
        private static readonly HMACMD5 Md5Hasher = new HMACMD5();
        /// <summary>
        /// System.Random instances are not meant for concurrent calls, so the shared one is only
        /// used under SyncLock.
        /// </summary>
        private static readonly Random Random = new Random();
        private static readonly object SyncLock = new object();
        /// <summary>
        /// The upper bound is exclusive: GetRandomNumber(15, 60) returns 15 through 59.
        /// </summary>
        private static int GetRandomNumber(int min, int max)
        {
            lock (SyncLock)
            {   // synchronize
                return Random.Next(min, max);
            }
        }

        /// <summary>
        /// Runs a whole job on the calling thread and returns only after Finished has been invoked.
        /// Workers are used inside steps, but the steps themselves run one after another in the
        /// order below, so results of earlier steps such as HTTP status and content type are
        /// visible to later ones.
        /// </summary>
        public void Process(IList<string> urls)
        {
            _domains = new ConcurrentBag<Domain>();
            _licenseHelper = new LicensingHelper();
            // Checks the license before anything else. An invalid license reports the failure,
            // sets the cancel flag and hands Finished an empty list without touching the URLs.
            _license = _licenseHelper.Check(true, true);
            if (!_license.IsValid)
            {
                UpdateProcessCompleted("Invalid license, please restart AltaRio");
                UpdateDomainStatusMessage("Stopping profiler");
                IsCancelled = true;
                Finished(new List<Domain>());
                return;
            }

            // Both values come from the helper after a successful check.
            _strings = _licenseHelper.Strings;
            _licenseType = _license.LicenseType;

            UpdateProcessCompleted("Initializing");
            UpdateDomainStatusMessage("Loading URL List");

            _tlds = new ConcurrentBag<string>(_strings.Tlds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

            // Cleared here so a Cancel from a previous run does not stop this one.
            IsCancelled = false;

            // Sets the process-wide encoder that System.Web's HttpUtility uses to the default one
            // for the rest of the run.
            HttpEncoder.Current = HttpEncoder.Default;

            _whois = new WhoisLookup(_settings.WhoisKey, _strings);

            // Denominator for UpdateProcessCompleted: a TotalProcesses() of 8 gives 10, so each
            // step start moves the overall figure by 10%.
            _totalProcesses = _settings.TotalProcesses() + 2;

            // Both counts are offset by one because processedUrlCount starts at 1, so the break
            // below lets exactly MaximumUrls valid URLs through. With a limit of 2, maximumUrls is
            // 3: the first URL raises the count to 2, the second to 3, and the third hits the
            // break.
            var maximumUrls = _licenseHelper.MaximumUrls() + 1;
            var urlCount = urls.Count + 1;
            var processedUrlCount = 1;
            UpdateSubProcessCompleted(urlCount, processedUrlCount);

            var uriHash = new Dictionary<string, Domain>();

            // Largest URL count seen on any one host. It is only updated when a second or later
            // URL joins a host, so it stays 0 when every host has a single URL.
            var maxUrlPerDomainCount = 0;

            foreach (string url in urls)
            {
                // A cancel during import ends the run with Finished(null) rather than an empty
                // list.
                if (IsCancelled)
                {
                    Finished(null);
                    return;
                }
                try
                {
                    Uri uri;
                    // A string that is not an absolute URL as given gets one more try after
                    // URL-decoding. If it still fails, it is dropped without counting against the
                    // license limit.
                    if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                    {
                        if (!Uri.TryCreate(HttpUtility.UrlDecode(url), UriKind.Absolute, out uri))
                            continue;
                    }

                    // Placed after the parse checks, so only parseable URLs use up the license
                    // allowance.
                    if (maximumUrls == processedUrlCount) break;

                    processedUrlCount++;
                    // Progress is pushed only every 500 URLs, which keeps the callback rate down
                    // during large imports.
                    if (processedUrlCount % 500 == 0)
                    {
                        UpdateSubProcessCompleted(urlCount, processedUrlCount);
                        UpdateProgress("Loaded " + processedUrlCount + " of " + urlCount, _subCompletedPercentage);
                    }

                    // The Url is built from the raw string, and its OriginalUri replaces the one
                    // parsed above, so a decoded parse only decides whether the line is accepted.
                    var importedUrl = new Url(url);
                    uri = importedUrl.OriginalUri;

                    Domain domain = null;
                    if (uriHash.ContainsKey(uri.Host))
                        domain = uriHash[uri.Host];

                    if (domain != null)
                    {
                        // Later URLs on a known host point at the homepage Uri of the Domain
                        // created for that host.
                        importedUrl.HomepageUri = domain.Uri;
                        domain.Urls.Add(importedUrl);
                        var domainCount = domain.Urls.Count;
                        if (maxUrlPerDomainCount < domainCount)
                            maxUrlPerDomainCount = domainCount;
                    }
                    else
                    {
                        var host = $"{uri.Scheme}://{uri.Host}";
                        Uri homepageUri;
                        Uri.TryCreate(host, UriKind.RelativeOrAbsolute, out homepageUri);

                        importedUrl.HomepageUri = homepageUri;
                        domain = new Domain
                        {
                            Host = homepageUri.Host,
                            Uri = importedUrl.HomepageUri
                        };

                        // The trailing slash anchors the suffix removal to the end of the host, so
                        // a suffix that also appears earlier in the name is left alone:
                        // "com.site.com/" minus ".com/" leaves "com.site".
                        var snippedHostString = uri.Host + "/";

                        if (_ipAddressRegex.IsMatch(uri.Host))
                        {
                            domain.RootDomain = "IP Address";
                            domain.Tld = "IP Address";
                        }
                        else
                        {
                            // Trace with host "blog.site.co.uk": if the extractor returns
                            // ".co.uk", removing ".co.uk/" from "blog.site.co.uk/" leaves
                            // "blog.site", the last label is "site" and RootDomain is
                            // "site.co.uk". A suffix without the dot, "co.uk", leaves "blog.site."
                            // and the separator dot is added back, giving the same result. With no
                            // suffix found, the text after the last dot of the scheme-and-host
                            // string is used, without a leading dot.
                            var tld = _tldExtractor.Check(uri.Host);
                            if (string.IsNullOrEmpty(tld))
                                tld = host.Split('.').Last();

                            var splitDomain = snippedHostString
                                .Replace(tld + "/", string.Empty)
                                .Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                            var s = !tld.StartsWith(".") ? "." : string.Empty;
                            domain.RootDomain = splitDomain.Last() + s + tld;
                            // Tld is stored exactly as found, with or without the leading dot; the
                            // domain history step compares it against dotted forms such as ".com".
                            domain.Tld = tld;
                        }

                        domain.Urls.Add(importedUrl);
                        // The Domain goes into the shared bag and into the lookup together, so a
                        // second URL on the host finds it instead of creating another.
                        _domains.Add(domain);
                        uriHash.Add(uri.Host, domain);
                    }

                    // ParentDomain is how the per-domain cap and UrlChecks reach the Domain.
                    importedUrl.ParentDomain = domain;

                    // Only URLs that reached this point are counted. An exception earlier in the
                    // body drops the URL in the empty catch, though processedUrlCount may already
                    // have counted it against the license limit.
                    UrlCount++;
                }
                catch
                {
                }
            }

            // The lookup is only needed for grouping; the Domain objects live on in _domains.
            uriHash.Clear();
            // Sets the countdown before each error-retry round in RetryUrls to 600 seconds,
            // replacing whatever the settings held.
            _settings.ResponseTimeoutRetriesTimeout = 600;
            // Shows 100% for the import, then drops the sub-figure to a tiny nonzero value (1 of
            // 10000 is 0.01) so the next step starts near zero; passing 0 would leave it at 100.
            UpdateSubProcessCompleted(100, 100);
            UpdateProgress("Finishing importing URLs", _subCompletedPercentage);
            UpdateSubProcessCompleted(10000, 1);

            // Automatic thread sizing, bypassed when the user fixed the count. Solo licenses get 5
            // workers on more than two logical processors and 3 otherwise. Other licenses scale
            // with processors: 8 processors give 30, 4 give 10 and 3 give 7.
            if (!_settings.OverrideThreadCount)
            {
                int logicalProcessors = Environment.ProcessorCount;
                if (_licenseType == LicenseType.Solo)
                    _settings.Threads = logicalProcessors > 2 ? 5 : 3;
                else
                {
                    if (logicalProcessors > 9) _settings.Threads = 40;
                    else if (logicalProcessors > 7) _settings.Threads = 30;
                    else if (logicalProcessors > 5) _settings.Threads = 20;
                    else if (logicalProcessors > 3) _settings.Threads = 10;
                    else if (logicalProcessors == 3) _settings.Threads = 7;
                    else if (logicalProcessors == 2) _settings.Threads = 5;
                    else _settings.Threads = 3;
                }

                _maxOnSiteThreadCount = _settings.Threads;

                // When no per-domain cap is set and onsite per-URL checks are on, a host holding
                // more than 10% of all URLs limits onsite work to 3 workers. For example, 1000
                // URLs with 150 on one host give 0.15, so the limit applies.
                if (_settings.MaximumUrlsPerDomain == 0)
                {
                    if (_settings.CheckReadability || _settings.CheckLinkStatus || _settings.ScrapeData || _settings.CheckRobotsFile || _settings.UrlCheckSocialNetworks || _settings.UrlCheckEmailAddresses)
                    {
                        // Some sites may block ip if more than one Thread per Domain
                        if (_settings.Threads > 3 && UrlCount > 0)
                            if ((decimal)maxUrlPerDomainCount / UrlCount > 0.1M)
                                _maxOnSiteThreadCount = 3;
                    }
                }

                // Domain-level social or e-mail checks keep onsite work to at most 10 workers.
                if (_maxOnSiteThreadCount > 10)
                {
                    if (_settings.DomainCheckSocialNetworks || _settings.DomainCheckEmailAddresses)
                    {
                        _maxOnSiteThreadCount = 10;
                    }
                }
            }

            // Covers the OverrideThreadCount path, where the sizing above did not run.
            if (_maxOnSiteThreadCount == 0) _maxOnSiteThreadCount = _settings.Threads;

            var maxThreads = _licenseHelper.MaximumConnections();
            // Later steps restore _settings.Threads, so the licensed cap is kept there too.
            if (_settings.Threads > maxThreads) _settings.Threads = maxThreads;
            // The pool starts at the clamped thread count; later steps lower and restore its limit
            // with ResetMaxThreads.
            _threadManager = _settings.Threads > maxThreads ? new ThreadManagerWithTimeout(maxThreads) : new ThreadManagerWithTimeout(_settings.Threads);

            // Proxies are loaded before any client is built, since the scrapers and the social
            // client all receive the same manager.
            var useProxies = _settings.UseProxies();
            _proxyManager = new ProxyManager(useProxies);
            _proxyManager.Load();

            // Builds the DNS resolver used later by the IP address step.
            SetupReverseDns();

            _customScraper = new CustomScraper(_settings.CustomScrapeItems);

            // The site scraper's status messages are routed into the domain status line, which
            // also recomputes domain progress.
            _siteScraper = new SiteScraperCsQuery(_strings, _proxyManager, _settings, _settings.ResponseTimeout);
            _siteScraper.Message += UpdateDomainStatusMessage;
            _webScraper = new WebScraper(_settings.ResponseTimeout, _settings.UserAgent);
            _socialMetricsClient = new SocialMetricsClient(_strings, _proxyManager, _settings.ProxiesSocialShares, _settings.ResponseTimeout);

            // The disavow list is only processed when link status checking is on. Its result and
            // the run's counts go to the usage tracker before any step starts.
            var tracker = new GoogleTrackerClient(_license.MachineId);
            var disavowClient = new DisavowClient(_strings);
            if (_settings.CheckLinkStatus)
                disavowClient.Process();
            var containsDisavow = disavowClient.ContainsUris;
            var proxyManagerCount = useProxies ? _proxyManager.Count : 0;
            tracker.Track(_settings, containsDisavow, UrlCount, proxyManagerCount);

            Started();

            // Steps run strictly in this order, and later ones rely on earlier results. uClassify,
            // PageSpeed and screen captures pass over URLs whose HttpStatus is set and not 200,
            // and that status is filled in by the URL analysis here.
            if (_settings.DownloadDomains())
                ProcessDomains();

            if (_settings.DownloadUrls())
                ProcessUrls();

            CheckuClassifyChecks();

            CheckDomainGoogleIndexation();

            CheckGoogleIndexation();

            CheckGoogleMalware();

            CheckBingOutbound();

            CheckCopyscapeUrls();

            CheckAlexa();

            SemRushData();

            CheckSearchAnalytics();

            FetchKeywordData();

            CheckAnalytics();

            CheckDomainSocialMetrics();

            CheckUrlSocialMetrics();

            CheckWhoisData();

            CheckIpAddresses();

            // For robots rules, a single-domain job runs the per-URL variant, which reports
            // progress per URL. With several domains, each domain's robots.txt is checked in turn.
            if (!IsCancelled)
            {
                if (_settings.CheckRobotsFile)
                {
                    if (_domains.Count == 1)
                    {
                        foreach (var domain in _domains)
                        {
                            if (IsCancelled || IsSkipped)
                                domain.IsFinished = true;
                            else
                                CheckDomainRobotRules(domain);
                        }
                    }
                    else
                    {
                        CheckDomainRobotRules();
                    }
                }
            }

            // The backlink metric steps run after all page-level steps, and each one decides for
            // itself between a free service and the paid API.
            CheckMajesticSeo();

            CheckMozscape();

            CheckAhrefs();

            CheckGooglePageSpeed();

            CheckDomainHistory();

            CheckArchiveData();

            ScreenCaptures();

            UpdateDomainStatusMessage("Building Export File");

            // One try covers the whole merge loop, so an exception on one domain leaves it and all
            // later domains without merged Emails.
            try
            {
                // Gathers the ';'-separated lists found on the homepage and the standard pages,
                // plus every URL's own list, into Domain.Emails.
                foreach (var domain in this._domains)
                {
                    var emails = new List<string>();

                    if (!string.IsNullOrEmpty(domain.HomepageEmails))
                    {
                        var homepageEmails = domain.HomepageEmails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        emails.AddRange(homepageEmails);
                    }

                    if (!string.IsNullOrEmpty(domain.AboutUrlEmails))
                    {
                        var aboutUrlEmails = domain.AboutUrlEmails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        emails.AddRange(aboutUrlEmails);
                    }

                    if (!string.IsNullOrEmpty(domain.AdvertiseUrlEmails))
                    {
                        var advertiseUrlEmails = domain.AdvertiseUrlEmails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        emails.AddRange(advertiseUrlEmails);
                    }

                    if (!string.IsNullOrEmpty(domain.FeedbackUrlEmails))
                    {
                        var feedbackUrlEmails = domain.FeedbackUrlEmails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        emails.AddRange(feedbackUrlEmails);
                    }

                    if (!string.IsNullOrEmpty(domain.ContactUrlEmails))
                    {
                        var contactUrlEmails = domain.ContactUrlEmails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        emails.AddRange(contactUrlEmails);
                    }

                    if (!string.IsNullOrEmpty(domain.HelpUrlEmails))
                    {
                        var helpUrlEmails = domain.HelpUrlEmails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        emails.AddRange(helpUrlEmails);
                    }

                    if (!string.IsNullOrEmpty(domain.PrivacyUrlEmails))
                    {
                        var privacyUrlEmails = domain.PrivacyUrlEmails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        emails.AddRange(privacyUrlEmails);
                    }

                    if (!string.IsNullOrEmpty(domain.SupportUrlEmails))
                    {
                        var supportUrlEmails = domain.SupportUrlEmails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        emails.AddRange(supportUrlEmails);
                    }

                    if (!string.IsNullOrEmpty(domain.TermsUrlEmails))
                    {
                        var termsUrlEmails = domain.TermsUrlEmails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        emails.AddRange(termsUrlEmails);
                    }

                    if (!string.IsNullOrEmpty(domain.WriteForMeEmails))
                    {
                        var writeForMeEmails = domain.WriteForMeEmails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        emails.AddRange(writeForMeEmails);
                    }

                    foreach (var url in domain.Urls)
                        if (!string.IsNullOrEmpty(url.Emails))
                        {
                            var urlEmails = url.Emails.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            emails.AddRange(urlEmails);
                        }

                    // Used as a set that keeps the first copy of each address; the byte value is
                    // ignored.
                    var sortedEmails = new Dictionary<string, byte>();
                    domain.Emails = string.Empty;
                    foreach (var email in emails)
                    {
                        var addEmail = email.Trim().ToLower();

                        if (!addEmail.EndsWith("@example.com") && !addEmail.EndsWith("@email.com") && !addEmail.EndsWith("@address.com") && !addEmail.EndsWith("@domain.com")
                        && !addEmail.EndsWith(".jpeg") && !addEmail.EndsWith(".jpg") && !addEmail.EndsWith(".gif") && !addEmail.EndsWith(".png") && !addEmail.EndsWith(".bmp") && !addEmail.EndsWith("youremail.com") && !addEmail.EndsWith("insertURLhere.com") && !sortedEmails.ContainsKey(addEmail))
                        {
                            domain.Emails += addEmail + ";";
                            sortedEmails.Add(addEmail, 0);
                        }
                    }
                    // Each kept address was written with a trailing ';', so only the last one is
                    // trimmed off.
                    if (!string.IsNullOrEmpty(domain.Emails))
                        domain.Emails = domain.Emails.TrimEnd(';');
                }
            }
            catch
            {
            }

            // Screen capture starts phantomjs processes, and they are force-closed once more
            // before results are handed over.
            if (_settings.ScreenCapture)
                CleanUpPhantomJs();

            // Finished gets a snapshot list. Any workers still in the pool are then aborted and
            // the manager disposed, so Pause and Resume have nothing running to act on once
            // Process returns.
            Finished(_domains.ToList());
            _threadManager.AbortAll();
            _threadManager.Dispose();
        }

        /// <summary>
        /// Blocks the calling thread, which is a worker when called from inside a queued item. -1
        /// means a random pause of 15 to 59 seconds. Other positive values are milliseconds, shown
        /// as seconds (2500 shows as 2.5), and zero or negative values return at once.
        /// </summary>
        private void Wait(decimal millisecondsToSleep)
        {
            if (millisecondsToSleep == -1)
            {
                int randomWait = GetRandomNumber(15, 60);
                UpdateUrlStatusMessage("Pausing for " + randomWait + " seconds. Please be patient!");
                Thread.Sleep(randomWait * 1000);
                return;
            }
            if (millisecondsToSleep <= 0) return;
            UpdateUrlStatusMessage("Pausing for " + (millisecondsToSleep / 1000) + " seconds. Please be patient!");
            Thread.Sleep((int)millisecondsToSleep);
        }
        /// <summary>
        /// Depends on state from Process (license, strings and domains), so it is called after
        /// Process and before Clear.
        /// </summary>
        public string BuildAndSaveFile(string filePath, IList<string> originalUrls, string screamingFrogFilePath)
        {
            return FileBuilder.FileBuilder.BuildFile(_license, _strings, _settings, filePath, _domains.ToList(), originalUrls, screamingFrogFilePath);
        }

        /// <summary>
        /// Recomputes URL progress from the IsFinished flags before every message, so the figure
        /// moves with each status line; UpdateProgress is tested for null here before the call.
        /// </summary>
        private void UpdateUrlStatusMessage(string message)
        {
            UpdateUrlCompletionPercentage();
            if (UpdateProgress != null)
            {
                UpdateProgress(message, _subCompletedPercentage);
            }
        }

        /// <summary>
        /// Domain counterpart of the URL status helper; it is also wired to the site scraper's
        /// Message event.
        /// </summary>
        private void UpdateDomainStatusMessage(string message)
        {
            UpdateDomainCompletionPercentage();
            if (UpdateProgress != null)
            {
                UpdateProgress(message, _subCompletedPercentage);
            }
        }

        /// <summary>
        /// Worker body for the onsite domain step. The finally marks the domain finished even on
        /// cancel or failure, so the completion wait can count it as done.
        /// </summary>
        private void DomainChecks(Domain domain)
        {
            try
            {
                if (IsCancelled) return;
                _threadManager.ActiveThreads();

                UpdateDomainStatusMessage($"Processing: {domain.Host}");

                // All onsite domain analysis happens inside the site scraper, which writes its
                // findings onto the Domain.
                _siteScraper.Process(domain);
            }
            catch
            {
            }
            finally
            {
                domain.IsFinished = true;
            }
        }

        /// <summary>
        /// Sets the flag first so loops stop queuing, then aborts workers already running. It can
        /// be called before Process as well, because the call on the thread manager is
        /// null-conditional.
        /// </summary>
        public void Cancel()
        {
            IsCancelled = true;
            _threadManager?.AbortAll();
        }

        /// <summary>
        /// Drops the results; BuildAndSaveFile and the step helpers need a new Process run
        /// afterwards.
        /// </summary>
        public void Clear()
        {
            _domains = null;
        }

        /// <summary>
        /// Flattens all URLs in import order by Id, so each step sees the same order even though
        /// the bag itself is unordered.
        /// </summary>
        private List<Url> GetUrls()
        {
            return _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
        }

        /// <summary>
        /// Onsite URL analysis makes one pass over every URL. When link status checking is on, it
        /// adds up to ResponseTimeoutReties retry rounds for timeouts, server errors and pages
        /// without links. The step name depends on whether only HTTP status is wanted.
        /// </summary>
        private void ProcessUrls()
        {
            var originalThreadCount = _settings.Threads;
            if (_settings.JustHttpStatus())
                UpdateProcessCompleted("HTTP Status");
            else
                UpdateProcessCompleted("URL Analysis");

            UpdateUrlStatusMessage("Starting");

            // Clears finished flags and per-domain counters so the cap starts fresh for this pass.
            ResetUrls();

            // -1 is passed to the worker loop, which only pauses when sleep is positive, so this
            // pass makes no pause between URLs.
            var sleep = -1;

            // Duplicate content checks run one URL at a time; the pool limit goes back to the
            // saved thread count when the step ends.
            if (_settings.CheckDuplicateContent)
            {
                const int duplicateThreads = 1;
                
                _threadManager.ResetMaxThreads(duplicateThreads);
            }

            var urls = GetUrls();
            ProcessUrls(urls, sleep);

            // Waits up to 60 seconds for the last workers and aborts any still running, then
            // resets flags and counters for the retry rounds.
            UpdateUrlCompletionFigures(60000);

            if (_settings.CheckLinkStatus)
            {
                // ResponseTimeoutReties 2 gives rounds "1 of 2" and "2 of 2"; a cancel or skip
                // stops the remaining rounds.
                var attempts = _settings.ResponseTimeoutReties;

                if (attempts > 0)
                {
                    for (var i = 1; i < attempts + 1; i++)
                    {
                        if (IsCancelled || IsSkipped) break;

                        RetryUrls(i, attempts, sleep);
                    }
                }
            }

            _threadManager.ResetMaxThreads(originalThreadCount);
        }

        /// <summary>
        /// Re-runs the onsite checks for URLs that came back with 408, 500 or no links found.
        /// Before each round it counts down ResponseTimeoutRetriesTimeout seconds, checking cancel
        /// and skip every second; the 600 set by Process shows as "10 minutes 00 seconds". URLs not
        /// being retried are marked finished first, so progress reflects only the retried ones.
        /// </summary>
        private void RetryUrls(int retry, int max, int sleep)
        {
            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();

            // URLs without any status are left out, and a 200 page with an empty LinksFound is
            // retried too.
            var retryUrls = urls.Where(u =>
            {
                if (u.HttpStatus.HasValue)
                    return (u.HttpStatus.Value == HttpStatusCode.RequestTimeout || u.HttpStatus.Value == HttpStatusCode.InternalServerError || u.LinksFound.Count == 0);

                return false;
            })
                .OrderBy(u => u.Id)
                .ToList();

            // No retry candidates means no countdown and no step entry in the overall progress.
            if (retryUrls.Count == 0) return;

            // Counts as a step of its own, so each retry round moves the overall figure.
            UpdateProcessCompleted($"Onsite URL Analysis - Retrying Errors and Timeouts {retry} of {max}");

            if (_settings.ResponseTimeoutRetriesTimeout > 0)
            {
                var countdown = _settings.ResponseTimeoutRetriesTimeout;

                while (countdown > 0)
                {
                    if (IsCancelled || IsSkipped) break;

                    // Minutes and seconds are shown with two digits each: 125 seconds shows as "02
                    // minutes 05 seconds".
                    var t = TimeSpan.FromSeconds(countdown);
                    var outputString = $"{t.Minutes:D2} minutes {t.Seconds:D2} seconds";

                    UpdateUrlStatusMessage("Next retry in " + outputString);

                    countdown--;
                    Thread.Sleep(1000);

                    if (IsCancelled || IsSkipped)
                        return;
                }
            }

            if (IsCancelled || IsSkipped) return;

            UpdateUrlStatusMessage("Starting");

            // Resets flags and per-domain counters, so the cap applies afresh to the retried URLs.
            ResetUrls();

            // Updated finished state to urls that are not being retried
            foreach (var url in urls)
                if (!retryUrls.Exists(u => u.ImportedUrl == url.ImportedUrl))
                    url.IsFinished = true;

            // Queued in Id order like the first pass, with the same no-pause setting.
            ProcessUrls(retryUrls, sleep);

            UpdateUrlCompletionFigures(60000);
        }

        /// <summary>
        /// Queues one UrlChecks call per URL with a 60-second limit, and cancel or skip marks the
        /// rest finished instead of queuing them. With a positive sleep, a URL that answered 200
        /// after another URL has run is padded to at least 500 ms: a check taking 120 ms waits
        /// another 380 ms. hasRunBefore is one captured local shared by all queued items.
        /// </summary>
        private void ProcessUrls(IEnumerable<Url> urls, int sleep = 0)
        {
            // Avoids a second enumeration when an array is passed in.
            var urlArray = urls as Url[] ?? urls.ToArray();
            var count = urlArray.Length;
            var hasRunBefore = false;

            for (var i = 0; i < count; i++)
            {
                var url = urlArray[i];

                if (IsCancelled || IsSkipped)
                {
                    url.IsFinished = true;
                    continue;
                }

                // The cap applies only when MaximumUrlsPerDomain is positive; 0 means no limit.
                if (_settings.MaximumUrlsPerDomain > 0)
                {
                    if (url.Skipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }
                    // The per-domain counter is guarded by _processCountLocker and set back to
                    // zero by ResetUrls between steps. Once a domain reaches the cap, later URLs
                    // are marked Skipped, and every later step leaves them out without checking
                    // the count again.
                    lock (_processCountLocker)
                    {
                        // With a cap of 3, the first three URLs of a domain in the order given
                        // raise ProcessedUrlCount to 3 and run; the fourth and later URLs are
                        // marked finished and Skipped.
                        if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                        {
                            url.IsFinished = true;
                            url.Skipped = true;
                            continue;
                        }

                        if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                            url.ParentDomain.ProcessedUrlCount++;
                    }
                }

                try
                {
                    var localUrl = url;
                    // The URL is copied into a local before the lambda, so each queued item
                    // captures its own reference.
                    _threadManager.DoWork(() =>
                    {
                        var timer = Stopwatch.StartNew();
                        UrlChecks(localUrl);
                        if (localUrl.HttpStatus == HttpStatusCode.OK)
                        {
                            if (hasRunBefore && sleep > 0)
                            {
                                timer.Stop();
                                var remainingSleep = 500 - timer.ElapsedMilliseconds;
                                if (remainingSleep > 0)
                                    Wait(remainingSleep);
                            }
                        }
                        hasRunBefore = true;
                    }, 60000);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Fills in one URL's status and page data. With JustHttpStatus it only issues status
        /// checks, following one redirect by hand. Otherwise it downloads the page, records status,
        /// content type, length and IP, and for a 200 page with content runs each enabled on-page
        /// check in turn. Exceptions are swallowed, and the finally marks the URL finished in every
        /// case.
        /// </summary>
        private void UrlChecks(Url url)
        {
            var loadUrl = url.Uri.ToString();
            var domain = url.ParentDomain;

            var justHttpStatus = _settings.JustHttpStatus();

            PageResponse response = null;

            try
            {
                if (justHttpStatus && !IsCancelled)
                {
                    Proxy proxy = null;
                    if (_settings.ProxiesHttpScraping)
                        proxy = _proxyManager.GetNextProxy();

                    string location;
                    url.OriginalHttpStatus = SiteScraperCsQuery.CheckStatus(url.Uri, proxy, _settings.ResponseTimeout, out location, _settings.UserAgent);
                    url.OriginalUri = url.Uri;
                    var code = (int)url.OriginalHttpStatus;

                    if (code >= 300 && code < 400 && !string.IsNullOrEmpty(location))
                    {
                        if (_settings.ProxiesHttpScraping)
                            proxy = _proxyManager.GetNextProxy();

                        // Absolute locations are used as given, and relative ones are resolved
                        // against the URL being checked.
                        if (location.StartsWith("http"))
                            url.Uri = new Uri(location);
                        else
                            url.Uri = new Uri(url.Uri, location);

                        url.HttpStatus = SiteScraperCsQuery.CheckStatus(url.Uri, proxy, _settings.ResponseTimeout, out location, _settings.UserAgent);
                    }
                    else
                        url.HttpStatus = url.OriginalHttpStatus;
                }
                else if (!IsCancelled)
                {
                    UpdateUrlStatusMessage("Checking URL: " + loadUrl);

                    // Images, PDFs, office documents and feeds are not downloaded, so such URLs
                    // keep no status at all.
                    if (IsKnownNonHtmlExtension(url))
                    {
                        url.IsFinished = true;
                        return;
                    }

                    // MaximumDownloadSize is passed to the scraper, which sets the response out
                    // parameter; a null response means the request failed.
                    CQ content = _siteScraper.DownloadDocument(url.Uri.AbsoluteUri, _settings.CheckIpAddress, _settings.MaximumDownloadSize, out response, false);
                    
                    if (response == null)
                    {
                        // A failed download is recorded as 400 in both status fields, so later
                        // steps treat the URL as not OK.
                        url.OriginalHttpStatus = HttpStatusCode.BadRequest;
                        url.HttpStatus = HttpStatusCode.BadRequest;
                        url.IsFinished = true;
                        return;
                    }

                    url.OriginalHttpStatus = response.HttpStatusCode;
                    url.HttpStatus = response.HttpStatusCode;
                    url.ContentType = response.ContentType;
                    if (response.Bytes != null)
                        url.ContentLength = response.Bytes.Length;

                    // The first page to answer supplies the domain's IP, and later pages do not
                    // overwrite it.
                    if (string.IsNullOrEmpty(domain.IpAddress))
                        domain.IpAddress = response.IpAddress;

                    // Redirect handling and every content check below need the scraper's final
                    // Uri; without it, only status, type and length are kept.
                    if (response.Uri != null)
                    {
                        url.Uri = response.Uri;
                        // After a 301 or 302 the page is fetched again at the Uri the scraper
                        // reported. The second response replaces status, type and length, while
                        // OriginalHttpStatus keeps the redirect code.
                        if (url.HttpStatus == HttpStatusCode.MovedPermanently || url.HttpStatus == HttpStatusCode.MovedPermanently
                        || url.HttpStatus == HttpStatusCode.Redirect || url.HttpStatus == HttpStatusCode.Redirect)
                        {
                            content = _siteScraper.DownloadDocument(url.Uri.AbsoluteUri, _settings.CheckIpAddress, _settings.MaximumDownloadSize, out response, false);
                            url.HttpStatus = response.HttpStatusCode;
                            url.ContentType = response.ContentType;
                            if (response.Bytes != null)
                                url.ContentLength = response.Bytes.Length;
                        }

                        url.Encoding = response.Encoding;
                        url.Charset = response.Charset;

                        if (!IsCancelled && _settings.CheckLinkStatus)
                        {
                            if (url.OriginalHttpStatus == HttpStatusCode.Found || url.OriginalHttpStatus == HttpStatusCode.TemporaryRedirect
                                || url.OriginalHttpStatus == HttpStatusCode.MovedPermanently)
                            {
                                var backlinkCheckerDomain = _settings.BacklinkCheckerDomain.ToLower();
                                var urlDomain = url.Uri.Host.ToLower();

                                if (urlDomain.EndsWith("." + backlinkCheckerDomain) || url.Uri.Host == backlinkCheckerDomain)
                                {
                                    var redirectHit = false;

                                    if (url.OriginalHttpStatus == HttpStatusCode.Found || url.OriginalHttpStatus == HttpStatusCode.TemporaryRedirect)
                                    {
                                        redirectHit = true;
                                        // The link records the final address in Href and the
                                        // redirecting address in Uri.
                                        var link = new Link();
                                        url.LinksFound.Add(link);
                                        link.LinkType = LinkTypeEnum.ThreeZeroTwoRedirect;
                                        link.Href = url.Uri.ToString();
                                        link.Uri = url.OriginalUri;
                                        url.Redirect302Link = true;
                                    }
                                    else if (url.OriginalHttpStatus == HttpStatusCode.MovedPermanently)
                                    {
                                        redirectHit = true;
                                        var link = new Link();
                                        url.LinksFound.Add(link);
                                        link.LinkType = LinkTypeEnum.ThreeZeroOneRedirect;
                                        link.Href = url.Uri.ToString();
                                        link.Uri = url.OriginalUri;
                                        url.Redirect301Link = true;
                                    }

                                    if (redirectHit)
                                    {
                                        url.IsFinished = true;
                                        return;
                                    }
                                }
                            }
                        }

                        // Content checks need a non-empty document and a final status of 200.
                        if (content != null && content.Length > 0 && url.HttpStatus == HttpStatusCode.OK)
                        {
                            // The readability hash is built from headings and paragraphs with all
                            // whitespace removed, so formatting differences do not change it. A
                            // page with none of those elements falls back to the body text.
                            if (_settings.CheckReadability)
                            {
                                var headers = content.Select("h1,h2,h3,p");
                                if (headers != null && headers.Length > 0)
                                {
                                    var innerText = string.Empty;
                                    headers.Each(header => innerText += header.InnerText);

                                    var cleanedInnerText = RemoveWhiteSpace(innerText);
                                    url.Hash = GetMd5HashFromHtml(cleanedInnerText);
                                }

                                if (string.IsNullOrEmpty(url.Hash))
                                {
                                    var body = content.Select("body").FirstOrDefault();
                                    if (body != null)
                                    {
                                        var cleanedInnerText = RemoveWhiteSpace(body.InnerText);
                                        url.Hash = GetMd5HashFromHtml(cleanedInnerText);
                                    }
                                }
                            }

                            // Custom scraping gets the raw HTML as well as the parsed document.
                            if (!IsCancelled && _settings.ScrapeData)
                                CustomScrape(response.Content, content, url);

                            if (!IsCancelled && _settings.UrlCheckSocialNetworks)
                                _siteScraper.Process(url, content);

                            if (_settings.CheckReadability)
                            {
                                _siteScraper.ImageCount(content, url);
                                _siteScraper.VideoCount(content, url);
                            }

                            // Title cleanup removes quotes, turns '=', braces and commas into
                            // spaces and collapses whitespace, so 'Foo, "Bar" = Baz' becomes 'Foo
                            // Bar Baz'.
                            var titleObject = content.Select("title").FirstOrDefault();
                            if (titleObject != null)
                                url.Title = Regex.Replace(titleObject.InnerText.Replace("\"", "").Replace("=", " ").Replace("{", " ").Replace("}", " ").Replace(",", " "), @"\s+", " ").Replace(",", string.Empty);

                            // Plain link counts are taken only when link status checking is off.
                            if (!_settings.CheckLinkStatus)
                                _siteScraper.GetUrlLinkCounts(content, url);

                            if (!IsCancelled)
                            {
                                // Robots meta rules and the canonical tag are read from the page
                                // whenever robots or link checks are on.
                                if (_settings.CheckRobotsFile || _settings.CheckLinkStatus)
                                {
                                    _siteScraper.RobotsAccess(url, content, response);
                                    _siteScraper.CanonicalUrl(url, content, response);
                                }
                            }

                            if (_settings.SiteType || _settings.CheckLinkStatus)
                            {
                                // Site type is detected for each domain until it is found to be
                                // other than a plain website. Each URL is checked once.
                                if (!domain.SiteType.HasValue || domain.SiteType.Value == SiteTypeEnum.Website)
                                {
                                    if (!url.SiteType.HasValue)
                                    {
                                        UpdateUrlStatusMessage("Checking site type: " + loadUrl);
                                        _siteScraper.DetectSiteType(response, content, url.ParentDomain, url);
                                        UpdateUrlStatusMessage("Checked site type: " + loadUrl);
                                    }
                                }
                            }

                            // Looks for links to BacklinkCheckerDomain and classifies their
                            // anchors against the branded, unnatural and generic lists.
                            if (!IsCancelled && _settings.CheckLinkStatus)
                            {
                                var backlinkCheckerDomain = _settings.BacklinkCheckerDomain.ToLower();
                                _siteScraper.CheckStatusAndLinks(url, content, backlinkCheckerDomain, _settings.BrandedAnchors,
                                    _settings.UnnaturalAnchors, _settings.GenericAnchors);
                            }

                            if (!IsCancelled && _settings.CheckReadability)
                            {
                                // Pages recorded as redirect backlinks are left out of author,
                                // description and ratio analysis.
                                if (!url.Redirect301Link.GetValueOrDefault() && !url.Redirect302Link.GetValueOrDefault())
                                {
                                    GetAuthor(url, content);

                                    // URL Description
                                    var metaTagDescription = content.Select("meta[name='description']").FirstOrDefault();
                                    // Three spellings of the selector are tried in turn, and the
                                    // first element found wins.
                                    if (metaTagDescription == null)
                                    {
                                        metaTagDescription = content.Select("meta[name='DESCRIPTION']").FirstOrDefault();
                                        if (metaTagDescription == null)
                                        {
                                            metaTagDescription = content.Select("meta[NAME='DESCRIPTION']").FirstOrDefault();
                                        }
                                    }

                                    if (metaTagDescription != null)
                                    {
                                        if (metaTagDescription.HasAttribute("content") || metaTagDescription.HasAttribute("CONTENT"))
                                        {
                                            // The description gets the same cleanup as the title:
                                            // quotes removed, '=', braces and commas turned into
                                            // spaces, and runs of whitespace collapsed.
                                            var description = metaTagDescription.Attributes["content"].Replace("\"", "").Replace("=", " ").Replace("{", " ").Replace("}", " ").Replace(",", " ");
                                            url.Description = Regex.Replace(description, @"\s+", " ");
                                        }
                                    }

                                    if (response.Bytes.Length > 0)
                                    {
                                        // Calculate Text to HTML Ratios
                                        var htmlWithoutScript = Regex.Replace(response.Content, "<script.*?</script>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                                        // Scripts, then style blocks, then all remaining tags are
                                        // stripped before whitespace is normalised; what is left
                                        // is treated as the visible text.
                                        var htmlWithoutStyles = Regex.Replace(htmlWithoutScript, "(?s)<\\s?style.*?(/\\s?>|<\\s?/\\s?style\\s?>)", string.Empty, RegexOptions.IgnoreCase);
                                        var htmlWithoutTags = Regex.Replace(htmlWithoutStyles, "<.*?>", string.Empty);
                                        var plainText = NormalizeWhiteSpace(htmlWithoutTags);
                                        // Text is measured in bytes in the page's own encoding, so
                                        // it can be compared with the raw response size. A
                                        // 20,000-byte page with 3,000 text bytes gets a ratio of
                                        // 15, with 17,000 HTML bytes and 3,000 text bytes.
                                        var textBytes = response.Encoding.GetBytes(plainText);
                                        var htmlTextRatio = ((double)textBytes.Length / response.Bytes.Length) * 100;
                                        url.HtmlBytes = Math.Round((double)response.Bytes.Length - textBytes.Length, 2);
                                        url.TextBytes = Math.Round((double)textBytes.Length, 2);
                                        url.HtmlTextRatio = Math.Round(htmlTextRatio, 2);
                                    }
                                }
                            }

                            // Both duplicate and readability analysis work on the page's main
                            // content, cut out by DechromePage when selectors are configured; an
                            // empty result sets NoContentFound.
                            if (_settings.CheckDuplicateContent || _settings.CheckReadability)
                            {
                                var contentDom = DechromePage(url, content);
                                if (contentDom != null && contentDom.Length > 0)
                                {
                                    var encoding = response.Encoding;
                                    // A new checker is created per page, so workers never share
                                    // one.
                                    var readabilityChecker = new ReadabilityCheckerCsQuery();
                                    _siteScraper.Readability(readabilityChecker, url, contentDom, encoding);

                                    if (_settings.CheckDuplicateContent)
                                        CheckUrlDuplicateContent(url, contentDom);
                                }
                                else
                                {
                                    url.NoContentFound = true;
                                }
                            }

                            // E-mail extraction runs on the rendered document, not on the raw
                            // HTML.
                            if (!IsCancelled && _settings.UrlCheckEmailAddresses)
                                url.Emails = SiteScraperCsQuery.ExtractEmailAndDecode(content.Render(), null);
                        }
                    }
                }

                if (loadUrl != null)
                    UpdateUrlStatusMessage("Finished Checking: " + loadUrl);
            }
            catch
            {
            }
            finally
            {
                // Set on every path, including early returns and exceptions, so the completion
                // wait can count the URL.
                url.IsFinished = true;
                response = null;
            }
        }

        private bool IsKnownNonHtmlExtension(Url url)
        {
            if (Path.HasExtension(url.Uri.AbsoluteUri))
            {
                var extension = Path.GetExtension(url.Uri.AbsoluteUri);
                if(extension != null)
                    switch (extension)
                    {
                        case ".jpg":
                        case ".jpeg":
                        case ".gif":
                        case ".bmp":
                        case ".png":
                        case ".pdf":
                        case ".doc":
                        case ".docx":
                        case ".xls":
                        case ".xlsx":
                        case ".rtf":
                        case ".rss":
                        case ".xml":
                        case ".ppt":
                        case ".pptx":
                            return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Cuts a page down to its main content. ContentXPath holds '|'-separated entries, each
        /// passed to CQ.Select, and the first one that matches anything is re-parsed as a document
        /// of its own. Entries that throw are ignored, and when none matches, the whole document is
        /// returned.
        /// </summary>
        private CQ DechromePage(Url url, CQ document)
        {
            CQ dechromedDoc = null;
            if (!string.IsNullOrEmpty(_settings.ContentXPath))
            {
                var contentPaths = _settings.ContentXPath.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var xpath in contentPaths)
                {
                    try
                    {
                        dechromedDoc = document.Select(xpath.Trim());
                        if (dechromedDoc != null)
                        {
                            if (dechromedDoc.Length > 0)
                            {
                                // Re-parsing makes the selection a standalone document for the
                                // readability and duplicate checks.
                                dechromedDoc = CQ.Create(dechromedDoc.SelectionHtml(true));
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            if (dechromedDoc != null && dechromedDoc.Length > 0)
                return dechromedDoc;
            return document;
        }

        /// <summary>
        /// Entry point that starts the retry count at 0.
        /// </summary>
        private void CheckUrlDuplicateContent(Url url, CQ contentDom)
        {
            UpdateUrlStatusMessage("Duplicate Content Check: " + url.Uri);

            CheckDuplicateContentStatus(url, contentDom, 0);
        }

        /// <summary>
        /// Runs the duplicate content search for one URL. On failure, and only when search proxies
        /// are enabled, it calls itself with tries + 1 until tries equals ProxyReties: ProxyReties
        /// 3 allows four attempts (0 to 3), and 0 allows one. A ThreadAbortException is caught here
        /// only to skip the retry, and the runtime raises it again at the end of the catch.
        /// </summary>
        private void CheckDuplicateContentStatus(Url url, CQ contentDom, int tries = 0)
        {
            var duplicateContentChecker = new DuplicateContentChecker();
            try
            {
                Proxy proxy = null;
                if (_settings.ProxiesBingAndGoogle)
                    proxy = _proxyManager.GetNextProxy();

                // The started flag is set before the search, so it stays true even if the search
                // fails.
                url.GoogleDuplicateContentCheckStarted = true;

                duplicateContentChecker.Check(url, contentDom, _settings.DuplicateContentDomainUrl, _settings.DuplicateContentSearchType, _settings.AddDuplicateContentFilterParameter, proxy);
            }
            catch(ThreadAbortException)
            {
            }
            catch
            {
                if (_settings.ProxiesBingAndGoogle)
                {
                    if (_settings.ProxyReties != 0 && tries != _settings.ProxyReties)
                        CheckDuplicateContentStatus(url, contentDom, tries + 1);
                }
            }
            finally
            {
                url.IsFinished = true;
            }
        }

        /// <summary>
        /// Removes every whitespace character, including spaces, tabs and newlines, so "a b c"
        /// becomes "abc"; used before hashing so line breaks and indentation do not change the
        /// hash.
        /// </summary>
        private static string RemoveWhiteSpace(string text)
        {
            var builder = new StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (!char.IsWhiteSpace(c))
                    builder.Append(c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Looks for an author link with four selectors in order: rel=author, rel=me, an href
        /// containing "/author/", then an href containing "rel=author". The first match gives
        /// Author (its text with any tags stripped) and, when present, AuthorUrl from its href. No
        /// match leaves both untouched.
        /// </summary>
        private static void GetAuthor(Url url, CQ document)
        {
            var authorObject = document.Select("a[rel='author']").FirstOrDefault();
            if (authorObject != null)
            {
                url.Author = Regex.Replace(authorObject.InnerText, "<.*?>", string.Empty);
                if (authorObject.HasAttribute("href"))
                    url.AuthorUrl = authorObject.GetAttribute("href");
            }
            else
            {
                authorObject = document.Select("a[rel='me']").FirstOrDefault();

                if (authorObject != null)
                {
                    url.Author = Regex.Replace(authorObject.InnerText, "<.*?>", string.Empty);
                    if (authorObject.HasAttribute("href"))
                        url.AuthorUrl = authorObject.GetAttribute("href");
                }
                else
                {
                    authorObject = document.Select("a[href*='/author/']").FirstOrDefault();

                    if (authorObject != null)
                    {
                        url.Author = Regex.Replace(authorObject.InnerText, "<.*?>", string.Empty);
                        if (authorObject.HasAttribute("href"))
                            url.AuthorUrl = authorObject.GetAttribute("href");
                    }
                    else
                    {
                        authorObject = document.Select("a[href*='rel=author']").FirstOrDefault();

                        if (authorObject != null)
                        {
                            url.Author = Regex.Replace(authorObject.InnerText, "<.*?>", string.Empty);
                            if (authorObject.HasAttribute("href"))
                                url.AuthorUrl = authorObject.GetAttribute("href");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs each enabled uClassify classifier as a separate step; nothing runs without the read
        /// API key.
        /// </summary>
        private void CheckuClassifyChecks()
        {
            if (IsCancelled || !_settings.CheckUClassify || string.IsNullOrEmpty(_settings.UClassifyReadApiKey))
                return;

            if (_settings.UClassifyTopics) CheckuClassifyTopics();
            if (_settings.UClassifySentiment) CheckuClassifySentiment();
            if (_settings.UClassifyLanguage) CheckuClassifyLanguage();
            if (_settings.UClassifyTonality) CheckuClassifyTonality();
            if (_settings.UClassifyMood) CheckuClassifyMood();
            if (_settings.UClassifyAge) CheckuClassifyAgeanalyzer();
        }

        /// <summary>
        /// Sends every URL to the topic classifier, one at a time. URLs with a status other than
        /// 200 are passed over, while URLs with no status at all, because they were never fetched,
        /// are still sent. The per-domain cap applies as in URL analysis, and the saved thread
        /// count is restored afterwards.
        /// </summary>
        private void CheckuClassifyTopics()
        {
            UpdateProcessCompleted("uClassify Topics");
            UpdateUrlStatusMessage("Starting");

            // The restore value is the configured thread count, not the pool's current limit.
            var originalThreads = _settings.Threads;
            _threadManager.ResetMaxThreads(UClassifyThreadCount);

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
            foreach (var url in urls)
            {
                if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                if (url.HttpStatus.HasValue)
                    if (url.HttpStatus.Value != HttpStatusCode.OK)
                    {
                        url.IsFinished = true;
                        continue;
                    }

                if (_settings.MaximumUrlsPerDomain > 0)
                {
                    if (url.Skipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }
                    lock (_processCountLocker)
                    {
                        if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                        {
                            url.IsFinished = true;
                            url.Skipped = true;
                            continue;
                        }

                        if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                            url.ParentDomain.ProcessedUrlCount++;
                    }
                }

                var loadUrl = url;
                _threadManager.DoWork(() =>
                {
                    UpdateUrlStatusMessage("Checking URL: " + loadUrl.Uri);
                    // The classifier writes its result onto the Url. The worker then marks it
                    // finished and waits 300 ms before the pool takes the next one.
                    UClassifyClient.Topic(_settings.UClassifyReadApiKey, loadUrl);
                    loadUrl.IsFinished = true;
                    Thread.Sleep(300);
                }, 60000);
            }

            // Waits up to 60 seconds for the last request and aborts it after that, then resets
            // flags and counters for the next classifier.
            UpdateUrlCompletionFigures(60000);
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Same flow as the topic step, calling the sentiment classifier.
        /// </summary>
        private void CheckuClassifySentiment()
        {
            UpdateProcessCompleted("uClassify Sentiment");
            UpdateUrlStatusMessage("Starting");

            var originalThreads = _settings.Threads;
            _threadManager.ResetMaxThreads(UClassifyThreadCount);

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
            foreach (var url in urls)
            {
                if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                if (url.HttpStatus.HasValue)
                    if (url.HttpStatus.Value != HttpStatusCode.OK)
                    {
                        url.IsFinished = true;
                        continue;
                    }

                if (_settings.MaximumUrlsPerDomain > 0)
                {
                    if (url.Skipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }
                    lock (_processCountLocker)
                    {
                        if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                        {
                            url.IsFinished = true;
                            url.Skipped = true;
                            continue;
                        }

                        if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                            url.ParentDomain.ProcessedUrlCount++;
                    }
                }

                var loadUrl = url;
                _threadManager.DoWork(() =>
                {
                    UpdateUrlStatusMessage("Checking URL: " + loadUrl.Uri);
                    UClassifyClient.Sentiment(_settings.UClassifyReadApiKey, loadUrl);
                    loadUrl.IsFinished = true;
                    Thread.Sleep(300);
                }, 60000);
            }

            UpdateUrlCompletionFigures(60000);
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Same flow as the topic step, calling the language classifier.
        /// </summary>
        private void CheckuClassifyLanguage()
        {
            UpdateProcessCompleted("uClassify Language");
            UpdateUrlStatusMessage("Starting");

            var originalThreads = _settings.Threads;
            _threadManager.ResetMaxThreads(UClassifyThreadCount);

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
            foreach (var url in urls)
            {
                if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                if (url.HttpStatus.HasValue)
                    if (url.HttpStatus.Value != HttpStatusCode.OK)
                    {
                        url.IsFinished = true;
                        continue;
                    }

                if (_settings.MaximumUrlsPerDomain > 0)
                {
                    if (url.Skipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }
                    lock (_processCountLocker)
                    {
                        if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                        {
                            url.IsFinished = true;
                            url.Skipped = true;
                            continue;
                        }

                        if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                            url.ParentDomain.ProcessedUrlCount++;
                    }
                }

                var loadUrl = url;
                _threadManager.DoWork(() =>
                {
                    UpdateUrlStatusMessage("Checking URL: " + loadUrl.Uri);
                    UClassifyClient.Language(_settings.UClassifyReadApiKey, loadUrl);
                    loadUrl.IsFinished = true;
                    Thread.Sleep(300);
                }, 60000);
            }

            UpdateUrlCompletionFigures(60000);
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Same flow as the topic step, calling the tonality classifier.
        /// </summary>
        private void CheckuClassifyTonality()
        {
            UpdateProcessCompleted("uClassify Tonality");
            UpdateUrlStatusMessage("Starting");

            var originalThreads = _settings.Threads;
            _threadManager.ResetMaxThreads(UClassifyThreadCount);

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
            foreach (var url in urls)
            {
                if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                if (url.HttpStatus.HasValue)
                    if (url.HttpStatus.Value != HttpStatusCode.OK)
                    {
                        url.IsFinished = true;
                        continue;
                    }

                if (_settings.MaximumUrlsPerDomain > 0)
                {
                    if (url.Skipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }
                    lock (_processCountLocker)
                    {
                        if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                        {
                            url.IsFinished = true;
                            url.Skipped = true;
                            continue;
                        }

                        if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                            url.ParentDomain.ProcessedUrlCount++;
                    }
                }

                var loadUrl = url;
                _threadManager.DoWork(() =>
                {
                    UpdateUrlStatusMessage("Checking URL: " + loadUrl.Uri);
                    UClassifyClient.Tonality(_settings.UClassifyReadApiKey, loadUrl);
                    loadUrl.IsFinished = true;
                    Thread.Sleep(300);
                }, 60000);
            }

            UpdateUrlCompletionFigures(60000);
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Same flow as the topic step, calling the mood classifier.
        /// </summary>
        private void CheckuClassifyMood()
        {
            UpdateProcessCompleted("uClassify Mood");
            UpdateUrlStatusMessage("Starting");

            var originalThreads = _settings.Threads;
            _threadManager.ResetMaxThreads(UClassifyThreadCount);

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
            foreach (var url in urls)
            {
                if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                if (url.HttpStatus.HasValue)
                    if (url.HttpStatus.Value != HttpStatusCode.OK)
                    {
                        url.IsFinished = true;
                        continue;
                    }

                if (_settings.MaximumUrlsPerDomain > 0)
                {
                    if (url.Skipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }
                    lock (_processCountLocker)
                    {
                        if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                        {
                            url.IsFinished = true;
                            url.Skipped = true;
                            continue;
                        }

                        if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                            url.ParentDomain.ProcessedUrlCount++;
                    }
                }

                var loadUrl = url;
                _threadManager.DoWork(() =>
                {
                    UpdateUrlStatusMessage("Checking URL: " + loadUrl.Uri);
                    UClassifyClient.Mood(_settings.UClassifyReadApiKey, loadUrl);
                    loadUrl.IsFinished = true;
                    Thread.Sleep(300);
                }, 60000);
            }

            UpdateUrlCompletionFigures(60000);
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Same flow as the topic step, calling the age classifier.
        /// </summary>
        private void CheckuClassifyAgeanalyzer()
        {
            UpdateProcessCompleted("uClassify Age");
            UpdateUrlStatusMessage("Starting");

            var originalThreads = _settings.Threads;
            _threadManager.ResetMaxThreads(UClassifyThreadCount);

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
            foreach (var url in urls)
            {
                if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }
                if (url.HttpStatus.HasValue)
                    if (url.HttpStatus.Value != HttpStatusCode.OK)
                    {
                        url.IsFinished = true;
                        continue;
                    }

                if (_settings.MaximumUrlsPerDomain > 0)
                {
                    if (url.Skipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }
                    lock (_processCountLocker)
                    {
                        if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                        {
                            url.IsFinished = true;
                            url.Skipped = true;
                            continue;
                        }

                        if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                            url.ParentDomain.ProcessedUrlCount++;
                    }
                }

                var loadUrl = url;
                _threadManager.DoWork(() =>
                {
                    UpdateUrlStatusMessage("Checking URL: " + loadUrl.Uri);
                    UClassifyClient.Ageanalyzer(_settings.UClassifyReadApiKey, loadUrl);
                    loadUrl.IsFinished = true;
                    Thread.Sleep(300);
                }, 60000);
            }

            UpdateUrlCompletionFigures(60000);
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Checks each domain's Google index status, giving each item 90 seconds. With search
        /// proxies, the pool limit becomes a third of the proxy count, rounded half away from zero:
        /// 7 proxies give 2, 5 give 2, 4 give 1, and a single proxy gives 1. Without proxies the
        /// limit stays as it was.
        /// </summary>
        private void CheckDomainGoogleIndexation()
        {
            if (IsCancelled || !_settings.DomainCheckGoogleIndex) return;

            UpdateProcessCompleted("Domain Google Indexation");
            UpdateDomainStatusMessage("Starting");

            ResetDomains();

            var originalThreads = _settings.Threads;

            if (_settings.ProxiesBingAndGoogle && _proxyManager.Count > 0)
            {
                var count = _proxyManager.Count;

                if (count > 1)
                {
                    var newThreads = (int)Math.Round((decimal)count / 3, 0, MidpointRounding.AwayFromZero);
                    _threadManager.ResetMaxThreads(newThreads);
                }
                else
                {
                    _threadManager.ResetMaxThreads(1);
                }
            }

            foreach (var domain in _domains)
            {
                if (IsCancelled || IsSkipped) { domain.IsFinished = true; continue; }

                var localDomain = domain;
                _threadManager.DoWork(() =>
                {
                    UpdateDomainStatusMessage("Checking URL: " + localDomain.Uri);
                    // The sleep of 60 reaches Wait as milliseconds, so without a proxy each
                    // request waits 60 ms; with a proxy, SleepRequest waits 15 to 44 seconds
                    // instead.
                    CheckDomainGoogleIndexStatus(_proxyManager, localDomain, 60);
                }, 90000);
            }

            UpdateDomainCompletionFigures();

            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// URL counterpart of the domain index step, with the per-domain cap and a 60-second final
        /// wait.
        /// </summary>
        private void CheckGoogleIndexation()
        {
            if (IsCancelled || !_settings.UrlCheckGoogleIndex) return;

            UpdateProcessCompleted("URL Google Indexation");
            UpdateUrlStatusMessage("Starting");

            ResetUrls();

            var originalThreads = _settings.Threads;

            if (_settings.ProxiesBingAndGoogle && _proxyManager.Count > 0)
            {
                var count = _proxyManager.Count;

                if (count > 1)
                {
                    var newThreads = (int)Math.Round((decimal)count / 3, 0, MidpointRounding.AwayFromZero);
                    _threadManager.ResetMaxThreads(newThreads);
                }
                else
                {
                    _threadManager.ResetMaxThreads(1);
                }
            }

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
            foreach (var url in urls)
            {
                if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                if (_settings.MaximumUrlsPerDomain > 0)
                {
                    if (url.Skipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }
                    lock (_processCountLocker)
                    {
                        if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                        {
                            url.IsFinished = true;
                            url.Skipped = true;
                            continue;
                        }

                        if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                            url.ParentDomain.ProcessedUrlCount++;
                    }
                }

                var localUrl = url;
                _threadManager.DoWork(() =>
                {
                    UpdateUrlStatusMessage("Checking URL: " + localUrl.Uri);
                    CheckGoogleIndexStatus(_proxyManager, localUrl, 60);
                }, 90000);
            }

            UpdateUrlCompletionFigures(60000);
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Asks the indexation client at most twice: first with the address in quotes, stopping
        /// when that returns true, then without quotes. Each phase runs only while GoogleIndexed is
        /// not already true, and each takes a fresh proxy and waits through SleepRequest. An error
        /// message is stored on the domain, while a thread abort is caught here and raised again by
        /// the runtime.
        /// </summary>
        private void CheckDomainGoogleIndexStatus(ProxyManager proxyManager, Domain domain, int sleep)
        {
            var googleIndexationClient = new GoogleIndexationClient();
            try
            {
                domain.GoogleIndexedStarted = true;

                Proxy proxy = null;
                if (!domain.GoogleIndexed.HasValue || !domain.GoogleIndexed.Value)
                {
                    if (_settings.ProxiesBingAndGoogle)
                        proxy = _proxyManager.GetNextProxy();

                    SleepRequest(proxy, sleep);

                    if (googleIndexationClient.IsUrlIndexedWithQuotes(domain, proxy))
                        return;
                }

                if (!domain.GoogleIndexed.HasValue || !domain.GoogleIndexed.Value)
                {
                    if (_settings.ProxiesBingAndGoogle)
                        proxy = _proxyManager.GetNextProxy();

                    SleepRequest(proxy, sleep);

                    googleIndexationClient.IsUrlIndexedWithoutQuotes(domain, proxy);
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                domain.GoogleIndexedError = ex.Message;
            }
            finally
            {
                domain.IsFinished = true;
            }
        }

        /// <summary>
        /// URL version of the two-phase index check. A URL whose GoogleIndexed already has a value
        /// returns before the try, so this call neither queries nor sets IsFinished for it.
        /// </summary>
        private void CheckGoogleIndexStatus(ProxyManager proxyManager, Url url, int sleep)
        {
            if (url.GoogleIndexed.HasValue) return;

            var googleIndexationClient = new GoogleIndexationClient();
            try
            {
                url.GoogleIndexedStarted = true;

                Proxy proxy = null;
                if (!url.GoogleIndexed.HasValue || !url.GoogleIndexed.Value)
                {
                    if (_settings.ProxiesBingAndGoogle)
                        proxy = _proxyManager.GetNextProxy();

                    SleepRequest(proxy, sleep);

                    if (googleIndexationClient.IsUrlIndexedWithQuotes(url, proxy))
                        return;
                }

                if (!url.GoogleIndexed.HasValue || !url.GoogleIndexed.Value)
                {
                    if (_settings.ProxiesBingAndGoogle)
                        proxy = _proxyManager.GetNextProxy();

                    SleepRequest(proxy, sleep);

                    googleIndexationClient.IsUrlIndexedWithoutQuotes(url, proxy);
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                url.GoogleIndexedError = ex.Message;
            }
            finally
            {
                url.IsFinished = true;
            }
        }

        /// <summary>
        /// Throttles search requests. With a proxy it waits a random 15 to 44 seconds and stamps
        /// the proxy's LastUsed; without one it waits sleep milliseconds when that is positive.
        /// </summary>
        private void SleepRequest(Proxy proxy, int sleep)
        {
            if (proxy != null)
            {
                var randomWait = new Random().Next(15, 45);
                this.Wait(randomWait * 1000);
                proxy.LastUsed = DateTime.Now;
            }
            else if (sleep > 0)
                this.Wait(sleep);
        }
        /// <summary>
        /// Trims the ends and folds each run of whitespace into one space, so a mix of spaces, tabs
        /// and newlines between two words becomes a single space.
        /// </summary>
        private static string NormalizeWhiteSpace(string content)
        {
            var trimmed = content.Trim();

            var whiteSpaceFound = false;
            var builder = new StringBuilder(trimmed.Length);
            foreach (var c in trimmed)
            {
                if (char.IsWhiteSpace(c))
                {
                    if (!whiteSpaceFound)
                    {
                        builder.Append(" ");
                        whiteSpaceFound = true;
                    }
                }
                else
                {
                    builder.Append(c.ToString());
                    whiteSpaceFound = false;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Marks every domain unfinished, so the next domain step's progress counts from zero.
        /// </summary>
        private void ResetDomains()
        {
            UpdateSubProcessCompleted(100, 0);

            foreach (var domain in _domains)
                domain.IsFinished = false;
        }

        /// <summary>
        /// Waits for a domain step's workers; with none running, it only refreshes the percentage.
        /// Otherwise it polls the pool once a second for up to 60 seconds, showing the count left
        /// and the time to the deadline, then aborts whatever is still running. A
        /// ThreadAbortException that reaches this thread is cancelled with ResetAbort so the run
        /// goes on. The finally clears IsSkipped and marks every domain unfinished again, so
        /// IsFinished cannot be read as a result after this returns.
        /// </summary>
        private void UpdateDomainCompletionFigures()
        {
            if (!_threadManager.HasRunningThreads())
            {
                UpdateDomainCompletionPercentage();
                return;
            }

            try
            {
                var threadsLeftToFinish = _threadManager.RunningThreads();
                if (threadsLeftToFinish > 0)
                {
                    const int timeout = 60000;
                    var stopTime = DateTime.UtcNow.AddMilliseconds(timeout);

                    for (var i = 0; i < 60; i++)
                    {
                        threadsLeftToFinish = _threadManager.ActiveThreads();
                        if (threadsLeftToFinish == 0)
                            break;

                        Thread.Sleep(1000);
                        var now = DateTime.UtcNow;
                        var diff = stopTime - now;
                        // The deadline text uses the minutes and seconds of the remaining time: 45
                        // seconds left shows as "00:45".
                        var message = "Finishing: " + threadsLeftToFinish + " left to finish or will complete in " + $"{diff.Minutes:D2}:{diff.Seconds:D2}" + " seconds";
                        UpdateDomainStatusMessage(message);
                        // Progress here counts every domain except those still in the pool, so it
                        // can run ahead of the IsFinished flags.
                        UpdateSubProcessCompleted(DomainCount, DomainCount - threadsLeftToFinish);
                    }

                    if (threadsLeftToFinish > 0)
                        _threadManager.AbortAll();
                }
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch
            {
            }
            finally
            {
                IsSkipped = false;
                ResetDomains();
            }
        }

        /// <summary>
        /// Counts finished domains into the sub-percentage; with the flag set, it also shows how
        /// many are left.
        /// </summary>
        private void UpdateDomainCompletionPercentage(bool displayDomainCountLeftToFinish = false)
        {
            var domainsFinished = _domains.Count(d => d.IsFinished);
            UpdateSubProcessCompleted(DomainCount, domainsFinished);
            if (!displayDomainCountLeftToFinish) return;
            var message = "Finishing: " + (_domains.Count - domainsFinished) + " left to finish";
            UpdateDomainStatusMessage(message);
        }

        /// <summary>
        /// Clears every URL's finished flag so the coming step's URL progress counts from zero.
        /// </summary>
        private void ResetUrls()
        {
            UpdateSubProcessCompleted(100, 0);

            var urls = _domains.SelectMany(domain => domain.Urls);
            foreach (var url in urls.OrderBy(u => u.Id))
                url.IsFinished = false;

            // Each step counts the URLs it takes from a domain afresh, so the per-domain cap lets
            // the same first URLs through every step.
            foreach (var domain in _domains)
                domain.ProcessedUrlCount = 0;
        }

        /// <summary>
        /// Same as the domain version, but the wait lasts up to timeout rather than 60 seconds,
        /// and the loop stops once that deadline has passed.
        /// </summary>
        private void UpdateUrlCompletionFigures(int timeout = 60000)
        {
            if (!_threadManager.HasRunningThreads())
            {
                UpdateUrlCompletionPercentage();
                return;
            }

            try
            {
                var threadsLeftToFinish = _threadManager.RunningThreads();
                if (threadsLeftToFinish > 0)
                {
                    var stopTime = DateTime.UtcNow.AddMilliseconds(timeout);

                    // With the default 60000 the loop polls up to 60 times; the PageSpeed step's
                    // 180000 allows 180 polls and screen capture's 240000 allows 240.
                    for (var i = 0; i < timeout / 1000; i++)
                    {
                        threadsLeftToFinish = _threadManager.ActiveThreads();
                        if (threadsLeftToFinish == 0)
                            break;

                        Thread.Sleep(1000);
                        var now = DateTime.UtcNow;
                        var diff = stopTime - now;
                        // Stops polling once the seconds part of the remaining time turns
                        // negative, then aborts what is left.
                        if (diff.Seconds < 0)
                            break;

                        var message = "Finishing: " + threadsLeftToFinish + " left to finish or will complete in " + $"{diff.Minutes:D2}:{diff.Seconds:D2}" + " seconds";
                        UpdateUrlStatusMessage(message);
                        // Uses UrlCount minus the workers still running as the done count.
                        UpdateSubProcessCompleted(UrlCount, UrlCount - threadsLeftToFinish);
                    }

                    if (threadsLeftToFinish > 0)
                        _threadManager.AbortAll();
                }
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch
            {
            }
            finally
            {
                IsSkipped = false;
                ResetUrls();
            }
        }

        /// <summary>
        /// Counts finished URLs across all domains into the sub-percentage. The optional message
        /// goes out on the domain status line, with a plain notice once none are left.
        /// </summary>
        private void UpdateUrlCompletionPercentage(bool displayUrlCountLeftToFinish = false)
        {
            var urlsFinished = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList().Count(u => u.IsFinished);
            UpdateSubProcessCompleted(UrlCount, urlsFinished);
            if (!displayUrlCountLeftToFinish) return;
            var urlsToFinish = UrlCount - urlsFinished;
            if (urlsToFinish > 0)
            {
                var message = "Finishing: " + urlsToFinish + " left to finish";
                UpdateDomainStatusMessage(message);
            }
            else
            {
                UpdateDomainStatusMessage("Finishing...please wait");
            }
        }

        /// <summary>
        /// Onsite domain analysis queues domains in host order under the onsite thread limit, each
        /// with 60 seconds.
        /// </summary>
        private void ProcessDomains()
        {
            UpdateProcessCompleted("Onsite Domain Analysis");
            UpdateDomainStatusMessage("Starting");

            ResetDomains();

            var originalThreads = _settings.Threads;
            _threadManager.ResetMaxThreads(_maxOnSiteThreadCount);

            var orderedDomains = _domains.OrderBy(d => d.Host);
            foreach (var domain in orderedDomains)
            {
                if (IsCancelled || IsSkipped)
                {
                    domain.IsFinished = true;
                    continue;
                }

                var localDomain = domain;
                _threadManager.DoWork(() =>
                {
                    DomainChecks(localDomain);
                }, 60000);
            }

            UpdateDomainCompletionFigures();

            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Robots check for several domains, run on the calling thread. Each domain's robots.txt is
        /// fetched once and every URL of that domain is tested against it, with no per-domain cap.
        /// </summary>
        private void CheckDomainRobotRules()
        {
            if (IsCancelled || !_settings.CheckRobotsFile) return;

            UpdateProcessCompleted("Check Robots Access Rules");

            ResetDomains();
            ResetUrls();

            foreach (var domain in _domains)
                CheckRobotAccess(domain);

            UpdateDomainCompletionFigures();
        }

        private void CheckRobotAccess(Domain domain)
        {
            try
            {
                UpdateUrlStatusMessage("Checking Robots Access: " + domain.Host);

                var webScraper = new WebScraper(_settings.ResponseTimeout, null);
                PageResponse response = webScraper.Get(domain.Uri + "robots.txt", true, null, false, 1024000, "text/plain");

                // An empty robots.txt ends the check for this domain, and its URLs keep their
                // default robots values; the finally still marks the domain finished.
                if (string.IsNullOrEmpty(response.Content)) return;

                var robots = new Robots.Robots(response.Content);

                foreach (var url in domain.Urls)
                {
                    UpdateUrlStatusMessage("Checking URL Robot Access: " + url.Uri);
                    CheckRobotAccess(url, robots);
                    UpdateUrlCompletionFigures();
                }
            }
            finally
            {
                UpdateUrlStatusMessage("Checked Robots Access: " + domain.Host);
                domain.IsFinished = true;
            }
        }

        /// <summary>
        /// Robots check for a single-domain job. Unlike the multi-domain version, it counts as a
        /// step of its own and applies the per-domain cap. After the loop it waits for any pool
        /// workers still busy, reporting the share of this domain's URLs that are finished.
        /// </summary>
        private void CheckDomainRobotRules(Domain domain)
        {
            if (IsCancelled || IsSkipped)
            {
                domain.IsFinished = true;
                return;
            }

            UpdateProcessCompleted("Check Robots Access Rules");

            ResetUrls();

            var webScraper = new WebScraper(_settings.ResponseTimeout, null);
            PageResponse response = webScraper.Get(domain.Uri + "robots.txt", false, null, false, 1024000, "text/plain");

            // With an empty robots.txt the method returns before any URL is evaluated.
            if (string.IsNullOrEmpty(response.Content)) return;

            var robots = new Robots.Robots(response.Content);

            foreach (var url in domain.Urls)
            {
                try
                {
                    if (IsCancelled || IsSkipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }

                    if (_settings.MaximumUrlsPerDomain > 0)
                    {
                        if (url.Skipped)
                        {
                            url.IsFinished = true;
                            continue;
                        }
                        lock (_processCountLocker)
                        {
                            if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                            {
                                url.IsFinished = true;
                                url.Skipped = true;
                                continue;
                            }

                            if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                                url.ParentDomain.ProcessedUrlCount++;
                        }
                    }

                    var localUrl = url;

                    UpdateUrlStatusMessage("Checking URL Robot Access: " + localUrl.Uri);
                    CheckRobotAccess(localUrl, robots);
                }
                catch
                {
                }
                finally
                {
                    url.IsFinished = true;
                }
            }

            if (!_threadManager.HasRunningThreads())
            {
                var finalCompleted = domain.Urls.Count(u => u.IsFinished);
                UpdateSubProcessCompleted(domain.Urls.Count, finalCompleted);
                UpdateUrlCompletionFigures();
                return;
            }

            while (_threadManager.HasRunningThreads())
            {
                var completed = domain.Urls.Count(u => u.IsFinished);
                UpdateSubProcessCompleted(domain.Urls.Count, completed);
                NThread.Sleep(1000);
            }

            UpdateUrlCompletionFigures();
        }

        /// <summary>
        /// Tests one URL's path and query against the rules for the '*' agent. RobotsNoindex is
        /// only set to true here and is left alone for indexable paths.
        /// </summary>
        private void CheckRobotAccess(Url url, IRobotsParser robots)
        {
            try
            {
                url.RobotsFileAllowed = robots.IsPathAllowed("*", url.Uri.PathAndQuery);

                var isPathIndexable = robots.IsPathIndexable("*", url.Uri.PathAndQuery);
                url.RobotsFileIndexable = isPathIndexable;

                if (!isPathIndexable)
                    url.RobotsNoindex = true;
            }
            catch
            {
            }
            finally
            {
                url.IsFinished = true;
            }
        }

        /// <summary>
        /// Fetches PageSpeed and mobile-friendly data per URL and needs a Google API key. The pool
        /// is held to at most 3 workers, each item may take five minutes, and the final wait allows
        /// three minutes before aborting. URLs not answering 200 are passed over, while URLs never
        /// fetched are still sent.
        /// </summary>
        private void CheckGooglePageSpeed()
        {
            if (!IsCancelled)
            {
                if (_settings.UrlCheckMobilePageSpeed || _settings.UrlCheckDesktopPageSpeed || _settings.CheckMobileFriendly)
                {
                    // This option only works if Google API Key is available
                    if (string.IsNullOrEmpty(_settings.GoogleApiKey))
                        return;

                    UpdateProcessCompleted("Google PageSpeed Insights Data");
                    UpdateDomainStatusMessage("Fetching Google PageSpeed Data");

                    ResetUrls();

                    var originalThreads = _threadManager.MaxThreads;
                    if (originalThreads > 3)
                        _threadManager.ResetMaxThreads(3);

                    var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
                    for (var i = 0; i < urls.Count; i++)
                    {
                        var url = urls[i];

                        if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                        if (url.HttpStatus.HasValue)
                            if (url.HttpStatus.Value != HttpStatusCode.OK)
                            {
                                url.IsFinished = true;
                                continue;
                            }

                        if (_settings.MaximumUrlsPerDomain > 0)
                        {
                            if (url.Skipped)
                            {
                                url.IsFinished = true;
                                continue;
                            }
                            lock (_processCountLocker)
                            {
                                if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                                {
                                    url.IsFinished = true;
                                    url.Skipped = true;
                                    continue;
                                }

                                if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                                    url.ParentDomain.ProcessedUrlCount++;
                            }
                        }

                        var localUrl = url;
                        // Very strict timeouts on Google PageSpeed Downloads so bumped up Timespan
                        var firstRun = i == 0;
                        // Only the item at index 0 is sent with buildTitles set; if that URL is
                        // passed over, no item gets it.
                        _threadManager.DoWork(() =>
                        {
                            FetchPageSpeed(localUrl, firstRun);
                        }, 300000);
                    }

                    UpdateUrlCompletionFigures(180000);
                    UpdateDomainStatusMessage("Google PageSpeed Insights Data Finished");

                    _threadManager.ResetMaxThreads(originalThreads);
                }
            }
        }

        /// <summary>
        /// Fetches the requested strategies for one URL, building the client per call. A missing
        /// desktop or mobile result is stored as an empty PageSpeedData, so those fields are set
        /// whenever that strategy was requested and the call did not throw.
        /// </summary>
        private void FetchPageSpeed(Url url, bool buildTitles)
        {
            try
            {
                if (IsCancelled)
                    return;

                UpdateUrlStatusMessage("Checking Page Speed: " + url.Uri);

                var pageSpeedClient = new PageSpeedClient(_settings.GoogleApiKey, _settings.GooglePageSpeedStrategy, _settings.GooglePageSpeedLanguage)
                {
                    Locale = SupportedLanguages.English,
                    PrettyPrint = true,
                    Url = url.Uri.ToString()
                };

                if (_settings.UrlCheckDesktopPageSpeed)
                {
                    var pageStats = pageSpeedClient.GetPageSpeedDesktopData(url, buildTitles);
                    url.PageSpeedDesktopUrl = pageSpeedClient.DesktopUrl;
                    url.DesktopPageStats = pageStats ?? new PageSpeedData();
                }

                if (_settings.UrlCheckMobilePageSpeed)
                {
                    var pageStats = pageSpeedClient.GetPageSpeedMobileData(url, buildTitles);
                    url.PageSpeedMobileUrl = pageSpeedClient.MobileUrl;
                    url.MobilePageStats = pageStats ?? new PageSpeedData();
                }

                if (_settings.CheckMobileFriendly)
                {
                    pageSpeedClient.GetMobileReadyData(url);
                    url.MobileReadyUrl = pageSpeedClient.MobileFriendlyUrl;
                }
            }
            catch
            {
            }
            finally
            {
                url.IsFinished = true;
            }
        }

        /// <summary>
        /// Checks domains against the malware service in batches of 500 with one worker. After each
        /// full batch is queued, the calling thread sleeps 10 seconds: 1,200 domains give batches
        /// of 500, 500 and 200, with two sleeps. count is cumulative and only feeds the status
        /// text.
        /// </summary>
        private void CheckGoogleMalware()
        {
            if (IsCancelled || !_settings.CheckMalware || string.IsNullOrEmpty(_settings.SafeBrowsingApi)) return;

            UpdateProcessCompleted("Google Malware Check");
            UpdateDomainStatusMessage("Fetching Google Malware Data");

            ResetDomains();

            var originalThreads = _threadManager.MaxThreads;
            const int actualThreads = 1;
            _threadManager.ResetMaxThreads(actualThreads);

            var domains = new List<Domain>();

            var count = 0;
            foreach (var domain in _domains)
            {
                if (IsCancelled || IsSkipped) { domain.IsFinished = true; continue; }

                domains.Add(domain);
                count++;

                if (domains.Count % 500 == 0)
                {
                    // The batch list is cleared right after being queued, so the worker is given
                    // its own copy.
                    CheckMalwareForBatchOfDomains(domains.ToList(), count);
                    UpdateDomainStatusMessage($"Google Malware check completed {count} of {_domains.Count} - Sleeping for 10 seconds");
                    Thread.Sleep(10000);
                    domains.Clear();
                }
            }

            if (domains.Count > 0)
            {
                CheckMalwareForBatchOfDomains(domains.ToList(), count);
                domains.Clear();
            }

            UpdateDomainCompletionFigures();
            UpdateDomainStatusMessage("Google Malware Data Finished");
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Queues one batch as a single work item with a 60-second limit; errors from the malware
        /// client are swallowed.
        /// </summary>
        private void CheckMalwareForBatchOfDomains(List<Domain> domains, int count)
        {
            _threadManager.DoWork(() =>
            {
                try
                {
                    UpdateDomainStatusMessage($"Checking domains for malware - completed {count} of {_domains.Count}");
                    GoogleMalwareClient.HasMalware(domains, _settings.SafeBrowsingApi);
                }
                catch (Exception)
                {
                }
            }, 60000);
        }

        /// <summary>
        /// Collects Bing outbound link statistics per domain with one worker. sleep stays at -1,
        /// which fails the positive test, so no pause is added between domains.
        /// </summary>
        private void CheckBingOutbound()
        {
            if (IsCancelled || !_settings.BingOutLinkStats) return;

            UpdateProcessCompleted("Bing Outbound Link Stats");
            UpdateDomainStatusMessage("Fetching Bing Data");

            ResetDomains();

            var originalThreads = _settings.Threads;
            const int actualThreads = 1;
            var sleep = -1;
            _threadManager.ResetMaxThreads(actualThreads);

            var bingClient = new BingClient();

            var notFirst = false;

            foreach (var domain in _domains)
            {
                if (IsCancelled || IsSkipped) { domain.IsFinished = true; continue; }

                var localDomain = domain;
                _threadManager.DoWork(() =>
                {
                    if (notFirst && sleep > 0)
                        Wait(sleep);
                    notFirst = true;
                    UpdateDomainStatusMessage("Checking Domain: " + localDomain.Uri);
                    CheckingBingLinkStats(bingClient, localDomain, 0);
                }, 60000);
            }

            UpdateDomainCompletionFigures();
            UpdateDomainStatusMessage("Bing Outbound Link Stats Finished");
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Stores a domain's outbound link and indexed page counts and, when both are positive,
        /// their ratio to four places: 1,200 links over 300 pages gives 4.0000. Retries follow the
        /// same rule as the duplicate content check: only with search proxies, and until tries
        /// equals ProxyReties.
        /// </summary>
        private void CheckingBingLinkStats(BingClient bingClient, Domain domain, int tries = 0)
        {
            try
            {
                Proxy proxy = null;
                if (_settings.ProxiesBingAndGoogle)
                    proxy = _proxyManager.GetNextProxy();

                domain.BingOutboundLinks = bingClient.LinkFromDomain(domain, proxy);
                domain.BingIndexedPages = bingClient.IndexedPages(domain, proxy);

                if (domain.BingOutboundLinks > 0 && domain.BingIndexedPages > 0)
                {
                    var perPage = ((decimal)domain.BingOutboundLinks.Value / domain.BingIndexedPages.Value);
                    domain.BingOutboundLinksPerPage = Math.Round(perPage, 4);
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch
            {
                if (_settings.ProxiesBingAndGoogle)
                {
                    if (_settings.ProxyReties != 0 && tries != _settings.ProxyReties)
                        CheckingBingLinkStats(bingClient, domain, tries + 1);
                }
            }
            finally
            {
                domain.IsFinished = true;
            }
        }

        /// <summary>
        /// Fetches SEMRush domain rank one domain at a time, with 100 ms after each request.
        /// </summary>
        private void SemRushData()
        {
            if (IsCancelled || !_settings.SEMRush || string.IsNullOrEmpty(_settings.SEMRushApiKey))
                return;

            var semRushClient = new SEMRushClient(_settings.SEMRushApiKey, _settings.SEMRushDatabase);

            UpdateProcessCompleted("SEMRush Domain Rank");
            UpdateDomainStatusMessage("SEMRush Domain Rank Data");

            ResetDomains();

            var originalThreads = _threadManager.MaxThreads;
            if (originalThreads > 1)
                _threadManager.ResetMaxThreads(1);

            foreach (var domain in _domains)
            {
                if (IsCancelled || IsSkipped || !_semRushSuccess) { domain.IsFinished = true; continue; }

                var localDomain = domain;
                _threadManager.DoWork(() =>
                {
                    try
                    {
                        UpdateDomainStatusMessage("Checking Domain: " + localDomain.Uri);

                        _semRushSuccess = semRushClient.GetRank(localDomain);
                        Thread.Sleep(100);

                    }
                    catch
                    {
                    }
                    finally
                    {
                        localDomain.IsFinished = true;
                    }
                }, 60000);
            }

            UpdateDomainCompletionFigures();
            UpdateDomainStatusMessage("SEMRush Domain Rank Finished");
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Fetches the Pinterest count for a domain, retrying by recursion while tries is below
        /// ProxyReties: ProxyReties 2 allows three attempts, and 0 allows one. This retry does not
        /// depend on proxy settings.
        /// </summary>
        private void FetchPinterest(Domain domain, int tries = 0)
        {
            try
            {
                _socialMetricsClient.Pinterest(domain);
            }
            catch
            {
                if(tries < _settings.ProxyReties)
                    FetchPinterest(domain, tries + 1);
            }
        }

        /// <summary>
        /// URL counterpart with the same retry count.
        /// </summary>
        private void FetchPinterest(Url url, int tries = 0)
        {
            try
            {
                _socialMetricsClient.Pinterest(url);
            }
            catch
            {
                if (tries < _settings.ProxyReties)
                    FetchPinterest(url, tries + 1);
            }
        }

        /// <summary>
        /// Picks the Moz source: without both access id and secret key the free service is used,
        /// otherwise the batched API.
        /// </summary>
        private void CheckMozscape()
        {
            if (IsCancelled || (!_settings.DomainCheckMozscape && !_settings.UrlCheckMozscape))
                return;

            if (string.IsNullOrEmpty(_settings.MozAccessId) || string.IsNullOrEmpty(_settings.MozSecretKey))
            {
                MozscapeFreeMetrics();
                return;
            }

            MozscapeMetrics();
        }

        /// <summary>
        /// Hands all domains, then all URLs, to the free service in one call each. There is no
        /// per-domain cap on this path, and a cancel or skip between the two calls stops the URL
        /// part.
        /// </summary>
        private void MozscapeFreeMetrics()
        {
            var mozFreeService = new MozFreeService(_licenseHelper.License.SerialNumber, _licenseHelper.License.MachineId);

            if (_settings.DomainCheckMozscape)
            {
                ResetDomains();

                UpdateProcessCompleted("Mozscape Domain Data");
                UpdateDomainStatusMessage("Fetching Mozscape Domain Data");

                var domainCount = _domains.Count;
                UpdateDomainStatusMessage($"Fetching Mozscape Data for {domainCount} Domains");
                mozFreeService.AddDomains(_domains.ToList());
            }

            if (IsCancelled || IsSkipped)
                return;

            if (_settings.UrlCheckMozscape)
            {
                UpdateProcessCompleted("Mozscape URL Data");
                ResetUrls();

                UpdateUrlStatusMessage("Fetching Mozscape URL Data");

                var urls = _domains.SelectMany(domain => domain.Urls).ToList();

                var urlCount = urls.Count;
                UpdateUrlStatusMessage($"Fetching Mozscape Data for {urlCount} URLs");
                mozFreeService.AddUrls(urls);
            }
        }

        /// <summary>
        /// Fetches Moz metrics through the API, domain data first and then URL data. A paid account
        /// sends 50 items per call with no pause; otherwise each call carries 10 items and each
        /// batch takes at least 10 seconds from its start. An authentication or service-unavailable
        /// error triggers a five-minute wait and one more try. An error after that stops the
        /// batches and writes the message onto every domain or URL.
        /// </summary>
        private void MozscapeMetrics()
        {
            var amountSent = 10;
            var pauseAfter = 10;
            string message;
            // The account check decides the rate, and any non-paid account is treated as Pro.
            bool isPaid = Client.Create(_settings.MozAccessId, _settings.MozSecretKey).IsPaidAccount(out message);

            if (isPaid)
                _settings.MozRate = MozRate.Paid;
            else
                _settings.MozRate = MozRate.Pro;

            if (_settings.MozRate == MozRate.Paid)
            {
                amountSent = 50;
                pauseAfter = 0;
            }

            try
            {
                if (_settings.DomainCheckMozscape)
                {
                    ResetDomains();

                    UpdateProcessCompleted("Mozscape Domain Data");
                    UpdateDomainStatusMessage("Fetching Mozscape Domain Data");

                    var domainCount = _domains.Count;
                    UpdateDomainStatusMessage($"Fetching Mozscape Data for {domainCount} Domains");
                    var domains = new List<Domain>();

                    foreach (var domain in _domains)
                    {
                        // Flags are set as items are gathered, before their batch is sent, so
                        // progress counts gathered domains.
                        domain.IsFinished = true;

                        if (IsCancelled || IsSkipped) continue;

                        domains.Add(domain);
                        var count = domains.Count;
                        if (count % amountSent == 0)
                        {
                            // Only drives the message: 95 domains in batches of 10 show "85
                            // Domains Remaining" after the first call.
                            domainCount -= amountSent;
                            UpdateDomainStatusMessage($"Fetching Mozscape Data - {domainCount} Domains Remaining");

                            // Taken before the call, so the call's own time counts toward the
                            // 10-second spacing.
                            var now = DateTime.UtcNow;
                            GetMozscapeMetrics(domains, out _mozscapeError);
                            if (!string.IsNullOrEmpty(_mozscapeError))
                            {
                                // These two messages are treated as temporary: the thread sleeps
                                // 300 one-second steps and sends the batch once more.
                                if (_mozscapeError.IndexOf("Your authentication failed.", StringComparison.OrdinalIgnoreCase) > -1
                                    || _mozscapeError.IndexOf("service unavailable", StringComparison.OrdinalIgnoreCase) > -1)
                                {
                                    UpdateDomainStatusMessage("Mozscape Connection Error - Pausing for 5 minutes");
                                    var wait = 300;     // 300 seconds = 5 minutes
                                    for (var i = 0; i < wait; i++)
                                    {
                                        Thread.Sleep(1000);
                                    }
                                    _mozscapeError = null;
                                    UpdateDomainStatusMessage($"Fetching Mozscape Data - {domainCount} Domains Remaining");
                                    GetMozscapeMetrics(domains, out _mozscapeError);
                                }
                            }

                            domains.Clear();

                            if (!string.IsNullOrEmpty(_mozscapeError))
                            {
                                _mozscapeErrored = true;
                                break;
                            }

                            if (_settings.MozRate != MozRate.Paid)
                            {
                                // Busy-waits in 50 ms steps until pauseAfter seconds have passed
                                // since the batch started, so a 3-second call is followed by about
                                // 7 seconds of waiting.
                                while (true)
                                {
                                    var diff = DateTime.UtcNow - now;
                                    if (diff.TotalSeconds >= pauseAfter) break;
                                    NThread.Sleep(50);
                                }
                            }

                            UpdateDomainCompletionPercentage();
                        }
                        if (_mozscapeErrored)
                            break;
                    }

                    UpdateDomainCompletionPercentage();

                    if (_mozscapeErrored)
                    {
                        domains.Clear();
                        foreach (var domain in _domains)
                        {
                            domain.IsFinished = true;
                            domain.MozError = _mozscapeError;
                        }
                    }
                    else
                    {
                        // Sends the last partial batch: 95 domains leave 5 after nine full
                        // batches.
                        if (domains.Count > 0)
                            GetMozscapeMetrics(domains, out _mozscapeError);

                        if (!string.IsNullOrEmpty(_mozscapeError))
                        {
                            foreach (var domain in _domains)
                            {
                                domain.IsFinished = true;
                                domain.MozError = _mozscapeError;
                            }
                        }
                    }
                    ResetDomains();
                }
            }
            catch
            {
            }

            // Error state is cleared before the URL phase, so a domain failure does not stop URL
            // fetching.
            _mozscapeError = string.Empty;
            _mozscapeErrored = false;

            if (IsCancelled || IsSkipped)
                return;

            // A non-paid account waits another 10 seconds between the domain and URL phases.
            if (_settings.MozRate != MozRate.Paid)
                NThread.Sleep(pauseAfter * 1000);

            var urls = new List<Url>();
            try
            {
                if (_settings.UrlCheckMozscape)
                {
                    UpdateProcessCompleted("Mozscape URL Data");
                    ResetUrls();

                    UpdateUrlStatusMessage("Fetching Mozscape URL Data");

                    urls = _domains.SelectMany(domain => domain.Urls).ToList();

                    var urlCount = urls.Count;
                    UpdateUrlStatusMessage($"Fetching Mozscape Data for {urlCount} URLs");
                    var processUrls = new List<Url>();

                    foreach (var url in urls)
                    {
                        url.IsFinished = true;

                        if (IsCancelled || IsSkipped) continue;

                        if (_settings.MaximumUrlsPerDomain > 0)
                        {
                            if (url.Skipped)
                            {
                                url.IsFinished = true;
                                continue;
                            }
                            lock (_processCountLocker)
                            {
                                if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                                {
                                    url.IsFinished = true;
                                    url.Skipped = true;
                                    continue;
                                }

                                if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                                    url.ParentDomain.ProcessedUrlCount++;
                            }
                        }

                        processUrls.Add(url);
                        var count = processUrls.Count;
                        if (count % amountSent == 0)
                        {
                            urlCount -= amountSent;
                            UpdateUrlStatusMessage($"Fetching Mozscape Data - {urlCount} URLs Remaining");

                            var now = DateTime.UtcNow;
                            GetMozscapeMetrics(processUrls, out _mozscapeError);

                            if (!string.IsNullOrEmpty(_mozscapeError))
                            {
                                if (_mozscapeError.IndexOf("Your authentication failed.", StringComparison.OrdinalIgnoreCase) > -1
                                    || _mozscapeError.IndexOf("service unavailable", StringComparison.OrdinalIgnoreCase) > -1)
                                {
                                    UpdateUrlStatusMessage("Mozscape Connection Error - Pausing for 5 minutes");
                                    const int wait = 300;     // 300 seconds = 5 minutes
                                    for (var i = 0; i < wait; i++)
                                    {
                                        Thread.Sleep(1000);
                                    }
                                    _mozscapeError = null;
                                    UpdateUrlStatusMessage($"Fetching Mozscape Data - {urlCount} URLs Remaining");
                                    GetMozscapeMetrics(processUrls, out _mozscapeError);
                                }
                            }

                            processUrls.Clear();

                            if (!string.IsNullOrEmpty(_mozscapeError))
                            {
                                _mozscapeErrored = true;
                                break;
                            }

                            if (_settings.MozRate != MozRate.Paid)
                            {
                                while (true)
                                {
                                    var diff = DateTime.UtcNow - now;
                                    if (diff.TotalSeconds >= pauseAfter) break;
                                    NThread.Sleep(50);
                                }
                            }

                            UpdateUrlCompletionPercentage();

                            if (_mozscapeErrored)
                                break;
                        }
                    }

                    UpdateUrlCompletionPercentage();

                    if (_mozscapeErrored)
                    {
                        processUrls.Clear();
                        foreach (var url in urls)
                        {
                            url.IsFinished = true;
                            url.MozError = _mozscapeError;
                        }
                    }
                    else
                    {
                        if (processUrls.Count > 0)
                            GetMozscapeMetrics(processUrls, out _mozscapeError);

                        if (!string.IsNullOrEmpty(_mozscapeError))
                        {
                            foreach (var url in urls)
                            {
                                url.IsFinished = true;
                                url.MozError = _mozscapeError;
                            }
                        }
                    }

                    ResetUrls();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills Moz metrics onto a batch of URLs, sending host plus path and query without the
        /// scheme. Results are matched to URLs by position, the i-th metric to the i-th URL.
        /// Authorities are rounded to whole numbers (37.6 becomes 38) and rank values to two
        /// places. error comes back non-empty only when the API reported one; after a mapped result
        /// or a caught exception it is empty.
        /// </summary>
        private void GetMozscapeMetrics(List<Url> urls, out string error)
        {
            if (IsCancelled)
            {
                error = string.Empty;
                return;
            }

            var urlsToCheck = new List<string>(urls.Count);
            urlsToCheck.AddRange(urls.Select(url => url.Uri).Select(uri => { return uri.Host + uri.PathAndQuery; }));

            try
            {
                IEnumerable<UrlMetrics.UrlMetric> urlMetricCollection;
                // Paid, ProIncreased and Pro get either the basic column set or all columns, and
                // any other rate gets a reduced set.
                if (_settings.MozRate == MozRate.Paid || _settings.MozRate == MozRate.ProIncreased || _settings.MozRate == MozRate.Pro)
                {
                    if (_settings.MozscapeBasic)
                        urlMetricCollection = Client.Create(_settings.MozAccessId, _settings.MozSecretKey)
                            .UrlMetrics()
                            .With()
                            .ExternalLinks()
                            .Links()
                            .MozRank()
                            .MozTrust()
                            .SubdomainMozRank()
                            .DomainAuthority()
                            .PageAuthority()
                            .Url()
                            .Fetch(urlsToCheck, out error);
                    else
                        urlMetricCollection = Client.Create(_settings.MozAccessId, _settings.MozSecretKey)
                            .UrlMetrics()
                            .With()
                            .All()
                            .Url()
                            .Fetch(urlsToCheck, out error);
                }
                else
                {
                    urlMetricCollection = Client.Create(_settings.MozAccessId, _settings.MozSecretKey)
                        .UrlMetrics()
                        .With()
                        .ExternalLinks()
                        .Links()
                        .MozRank()
                        .SubdomainMozRank()
                        .DomainAuthority()
                        .PageAuthority()
                        .Url()
                        .Fetch(urlsToCheck, out error);
                }

                if (urlMetricCollection == null || !string.IsNullOrEmpty(error))
                    return;

                var urlMetrics = urlMetricCollection as UrlMetrics.UrlMetric[] ?? urlMetricCollection.ToArray();

                for (var i = 0; i < urlMetrics.Length; i++)
                {
                    var url = urls[i];
                    var urlMetric = urlMetrics[i];

                    url.PageAuthority = Math.Round((decimal)urlMetric.PageAuthority, 0);
                    url.DomainAuthority = Math.Round((decimal)urlMetric.DomainAuthority, 0);
                    url.ExternalEquityLinks = urlMetric.ExternalLinks;
                    url.MozRank = Math.Round((decimal)urlMetric.MozRank.Points, 2);
                    url.Links = urlMetric.Links;
                    url.SubdomainMozRank = Math.Round((decimal)urlMetric.SubdomainMozRank.Points, 2);
                    if (!_settings.MozscapeBasic)
                    {
                        url.MozTrust = Math.Round((decimal)urlMetric.MozTrust.Points, 2);
                        url.SubdomainExternalLinks = urlMetric.SubdomainExternalLinks;
                        url.RootDomainExternalLinks = urlMetric.RootDomainExternalLinks;
                        url.JuicePassingLinks = urlMetric.JuicePassingLinks;
                        url.SubdomainsLinking = urlMetric.SubdomainsLinking;
                        url.RootDomainsLinking = urlMetric.RootDomainsLinking;
                        url.SubdomainSubdomainsLinking = urlMetric.SubdomainSubdomainsLinking;
                        url.RootDomainRootDomainsLinking = urlMetric.RootDomainRootDomainsLinking;
                        url.RootDomainMozRank = Math.Round((decimal)urlMetric.RootDomainMozRank.Points, 2);
                        url.SubdomainMozTrust = Math.Round((decimal)urlMetric.SubdomainMozTrust.Points, 2);
                        url.RootDomainMozTrust = Math.Round((decimal)urlMetric.RootDomainMozTrust.Points, 2);
                        url.ExternalMozRank = Math.Round((decimal)urlMetric.ExternalMozRank.Points, 2);
                        url.SubdomainExternalDomainLinkingJuice = Math.Round((decimal)urlMetric.SubdomainExternalDomainLinkingJuice.Points, 2);
                        url.RootDomainExternalDomainJuice = Math.Round((decimal)urlMetric.RootDomainExternalDomainJuice.Points, 2);
                        url.SubdomainDomainJuice = Math.Round((decimal)urlMetric.SubdomainDomainJuice.Points, 2);
                        url.RootDomainDomainJuice = Math.Round((decimal)urlMetric.RootDomainDomainJuice.Points, 2);
                        url.LinksToSubdomain = urlMetric.LinksToSubdomain;
                        url.LinksToRootDomain = urlMetric.LinksToRootDomain;
                        url.RootDomainsLinkingToSubdomain = urlMetric.RootDomainsLinkingToSubdomain;
                        url.SpamScore = urlMetric.SpamScore;
                    }
                    url.IsFinished = true;
                }
            }
            catch
            {
            }
            UpdateUrlCompletionPercentage();
            error = string.Empty;
        }

        private void GetMozscapeMetrics(List<Domain> domains, out string error)
        {
            if (IsCancelled)
            {
                error = string.Empty;
                return;
            }

            var urlsToCheck = domains.Select(d => d.Uri.Host + '/').ToList();

            try
            {
                IEnumerable<UrlMetrics.UrlMetric> urlMetricCollection;
                if (_settings.MozRate == MozRate.Paid || _settings.MozRate == MozRate.ProIncreased || _settings.MozRate == MozRate.Pro)
                {
                    if (_settings.MozscapeBasic)
                        urlMetricCollection = Client.Create(_settings.MozAccessId, _settings.MozSecretKey)
                            .UrlMetrics()
                            .With()
                            .ExternalLinks()
                            .Links()
                            .MozRank()
                            .SubdomainMozRank()
                            .DomainAuthority()
                            .PageAuthority()
                            .Url()
                            .Fetch(urlsToCheck, out error);
                    else
                        urlMetricCollection = Client.Create(_settings.MozAccessId, _settings.MozSecretKey)
                            .UrlMetrics()
                            .With()
                            .All()
                            .Url()
                            .Fetch(urlsToCheck, out error);
                }
                else
                {
                    urlMetricCollection = Client.Create(_settings.MozAccessId, _settings.MozSecretKey)
                        .UrlMetrics()
                        .With()
                        .ExternalLinks()
                        .Links()
                        .MozRank()
                        .SubdomainMozRank()
                        .DomainAuthority()
                        .PageAuthority()
                        .Url()
                        .Fetch(urlsToCheck, out error);
                }

                if (urlMetricCollection == null || !string.IsNullOrEmpty(error))
                    return;

                var urlMetrics = urlMetricCollection as UrlMetrics.UrlMetric[] ?? urlMetricCollection.ToArray();

                for (var i = 0; i < urlMetrics.Length; i++)
                {
                    var domain = domains[i];
                    var urlMetric = urlMetrics[i];

                    domain.DomainAuthority = Math.Round((decimal)urlMetric.DomainAuthority, 0);
                    domain.PageAuthority = Math.Round((decimal)urlMetric.PageAuthority, 0);
                    domain.ExternalEquityLinks = urlMetric.ExternalLinks;
                    domain.Links = urlMetric.Links;
                    domain.MozRank = Math.Round((decimal)urlMetric.MozRank.Points, 2);
                    domain.SubdomainMozRank = Math.Round((decimal)urlMetric.SubdomainMozRank.Points, 2);
                    if (!_settings.MozscapeBasic)
                    {
                        domain.MozTrust = Math.Round((decimal)urlMetric.MozTrust.Points, 2);
                        domain.SpamScore = urlMetric.SpamScore;
                        domain.SubdomainExternalLinks = urlMetric.SubdomainExternalLinks;
                        domain.RootDomainExternalLinks = urlMetric.RootDomainExternalLinks;
                        domain.JuicePassingLinks = urlMetric.JuicePassingLinks;
                        domain.SubdomainsLinking = urlMetric.SubdomainsLinking;
                        domain.RootDomainsLinking = urlMetric.RootDomainsLinking;
                        domain.SubdomainSubdomainsLinking = urlMetric.SubdomainSubdomainsLinking;
                        domain.RootDomainRootDomainsLinking = urlMetric.RootDomainRootDomainsLinking;
                        domain.RootDomainMozRank = Math.Round((decimal)urlMetric.RootDomainMozRank.Points, 2);
                        domain.SubdomainMozTrust = Math.Round((decimal)urlMetric.SubdomainMozTrust.Points, 2);
                        domain.RootDomainMozTrust = Math.Round((decimal)urlMetric.RootDomainMozTrust.Points, 2);
                        domain.ExternalMozRank = Math.Round((decimal)urlMetric.ExternalMozRank.Points, 2);
                        domain.SubdomainExternalDomainLinkingJuice = Math.Round((decimal)urlMetric.SubdomainExternalDomainLinkingJuice.Points, 2);
                        domain.RootDomainExternalDomainJuice = Math.Round((decimal)urlMetric.RootDomainExternalDomainJuice.Points, 2);
                        domain.SubdomainDomainJuice = Math.Round((decimal)urlMetric.SubdomainDomainJuice.Points, 2);
                        domain.RootDomainDomainJuice = Math.Round((decimal)urlMetric.RootDomainDomainJuice.Points, 2);
                        domain.LinksToSubdomain = urlMetric.LinksToSubdomain;
                        domain.LinksToRootDomain = urlMetric.LinksToRootDomain;
                        domain.RootDomainsLinkingToSubdomain = urlMetric.RootDomainsLinkingToSubdomain;
                    }
                    domain.IsFinished = true;
                }
            }
            catch
            {
            }

            UpdateDomainCompletionPercentage();
            error = string.Empty;
        }

        /// <summary>
        /// With neither domain nor URL option set, the Majestic step makes no requests and reports
        /// no step start.
        /// </summary>
        private void CheckMajesticSeo()
        {
            if (IsCancelled || IsSkipped) return;
            MajesticSeoMetrics();
        }

        /// <summary>
        /// Fetches Majestic metrics, 100 items per call. Without an access token, everything goes
        /// to the free service in one call per list; with one, domains and then URLs are batched to
        /// the API. A domain-phase error stops its batches, copies the message onto every domain
        /// and skips the URL phase. At the end, any error is written to every domain and URL before
        /// the flags are cleared.
        /// </summary>
        private void MajesticSeoMetrics()
        {
            var amountSent = 100;
            var free = string.IsNullOrEmpty(_settings.MajesticSeoAccessToken);
            if (free)
                _majesticFreeService = new MajesticFreeService(_licenseHelper.License.SerialNumber, _licenseHelper.License.MachineId);

            if (_settings.DomainCheckMajesticSeo)
            {
                UpdateProcessCompleted("Majestic Domain Data");
                ResetDomains();

                UpdateDomainStatusMessage("Fetching Majestic Domain Data");

                var domainCount = _domains.Count;
                UpdateDomainStatusMessage($"Fetching Majestic Data for {domainCount} Domains");

                if (free)
                {
                    _majesticFreeService.AddDomains(_domains.ToList());
                }
                else
                {
                    var domains = new List<Domain>();

                    foreach (var domain in _domains)
                    {
                        domain.IsFinished = true;

                        if (IsCancelled || IsSkipped) continue;

                        domains.Add(domain);
                        var count = domains.Count;
                        // Batches go out at each multiple of 100 gathered, so 250 domains give
                        // calls of 100, 100 and a final 50.
                        if (count % amountSent == 0)
                        {
                            domainCount -= amountSent;
                            UpdateDomainStatusMessage($"Fetching Majestic Data: {domainCount} Domains Remaining");

                            GetMajesticSeoMetric(domains);
                            domains.Clear();
                            UpdateDomainCompletionPercentage();
                        }
                        if (_majesticErrored)
                            break;
                    }

                    if (_majesticErrored)
                    {
                        domains.Clear();
                        foreach (var domain in _domains)
                        {
                            domain.IsFinished = true;
                            domain.MajesticSeoStatus = _majesticError;
                        }
                    }
                    else
                    {
                        UpdateDomainCompletionPercentage();
                        if (domains.Count > 0)
                            GetMajesticSeoMetric(domains);
                    }

                    UpdateDomainCompletionPercentage();
                }
            }

            if (_settings.UrlCheckMajesticSeo && !_majesticErrored)
            {
                UpdateProcessCompleted("Majestic URL Data");
                ResetUrls();

                UpdateUrlStatusMessage("Fetching Majestic URL Data");

                var urls = _domains.SelectMany(domain => domain.Urls).ToList();

                var urlCount = urls.Count;
                UpdateUrlStatusMessage($"Fetching Majestic Data for {urlCount} URLs");
                if (free)
                {
                    _majesticFreeService.AddUrls(urls);
                }
                else
                {
                    var processUrls = new List<Url>();

                    foreach (var url in urls)
                    {
                        url.IsFinished = true;

                        if (IsCancelled || IsSkipped) continue;

                        processUrls.Add(url);
                        var count = processUrls.Count;
                        if (count % amountSent == 0)
                        {
                            urlCount -= amountSent;
                            UpdateUrlStatusMessage($"Fetching Majestic Data: {urlCount} URL's Remaining");

                            GetMajesticSeoUrlMetrics(processUrls);
                            processUrls.Clear();
                            UpdateUrlCompletionPercentage();
                        }
                    }

                    // After a URL-phase error, the leftover partial batch is dropped instead of
                    // sent.
                    if (_majesticErrored)
                    {
                        processUrls.Clear();
                    }

                    UpdateUrlCompletionPercentage();

                    if (processUrls.Count > 0)
                        GetMajesticSeoUrlMetrics(processUrls);

                    UpdateUrlCompletionPercentage();
                }
            }

            WriteMajesticUrlErrors();

            _majesticErrored = false;
            _majesticError = null;
        }

        /// <summary>
        /// Copies the Majestic error onto every domain and URL so the export shows why values are
        /// absent; it does nothing when no error occurred.
        /// </summary>
        private void WriteMajesticUrlErrors()
        {
            if (!_majesticErrored) return;
            foreach (var domain in _domains)
            {
                domain.IsFinished = true;
                domain.MajesticSeoStatus = _majesticError;
                foreach (var url in domain.Urls)
                {
                    url.IsFinished = true;
                    url.MajesticSeoStatus = _majesticError;
                }
            }
        }

        /// <summary>
        /// Sends one GetIndexItemInfo request for a batch of domain hosts, named item0 to itemN-1,
        /// with the count in items. Result rows are matched to domains by position. A row with
        /// Status "Found" fills the core flow and link figures, the wider set when MajesticSeoBasic
        /// is off, and up to three topical trust flow pairs when requested. A failed response or an
        /// exception sets the shared error message and flag instead of throwing.
        /// </summary>
        private void GetMajesticSeoMetric(List<Domain> domains)
        {
            if (IsCancelled) return;
            try
            {
                var majestic = new APIService("YOUR_MAJESTIC_APP_API_KEY", "http://enterprise.majesticseo.com/api_command");
                var parms = new Dictionary<string, string>();
                parms.Add("datasource", "fresh");
                parms.Add("UseTrustClassification", "1");

                for (var i = 0; i < domains.Count; i++)
                {
                    var domain = domains[i];
                    parms.Add("item" + i, domain.Uri.Host);
                }

                parms.Add("items", domains.Count.ToString());
                MajesticSeo.Response response = majestic.ExecuteOpenAppRequest("GetIndexItemInfo", parms, _settings.MajesticSeoAccessToken);

                if (response.IsOK())
                {
                    List<Dictionary<string, string>> list = response.GetTableForName("Results").GetTableRows();
                    for (int i = 0; i < list.Count; i++)
                    {
                        Dictionary<string, string> dictionary = list[i];
                        var domain = domains[i];
                        domain.IsFinished = true;

                        string item = dictionary["Item"];
                        string status = dictionary["Status"];
                        domain.MajesticSeoStatus = status;

                        if (status == "Found")
                        {
                            domain.CitationFlow = dictionary["CitationFlow"].ToInt();
                            domain.TrustFlow = dictionary["TrustFlow"].ToInt();
                            domain.ExtBackLinks = dictionary["ExtBackLinks"].ToInt();
                            domain.RefDomains = dictionary["RefDomains"].ToInt();

                            if (!_settings.MajesticSeoBasic)
                            {
                                domain.TrustMetric = dictionary["TrustMetric"].ToInt();
                                domain.IndexedURLs = dictionary["IndexedURLs"].ToInt();
                                domain.RefIPs = dictionary["RefIPs"].ToInt();
                                domain.RefSubNets = dictionary["RefSubNets"].ToInt();
                                domain.RefDomainsEDU = dictionary["RefDomainsEDU"].ToInt();
                                domain.ExtBackLinksEDU = dictionary["ExtBackLinksEDU"].ToInt();
                                domain.RefDomainsGOV = dictionary["RefDomainsGOV"].ToInt();
                                domain.ExtBackLinksGOV = dictionary["ExtBackLinksGOV"].ToInt();
                                domain.RefDomainsEDUExact = dictionary["RefDomainsEDU_Exact"].ToInt();
                                domain.ExtBackLinksEDUExact = dictionary["ExtBackLinksEDU_Exact"].ToInt();
                                domain.RefDomainsGOVExact = dictionary["RefDomainsGOV_Exact"].ToInt();
                                domain.ExtBackLinksGOVExact = dictionary["ExtBackLinksGOV_Exact"].ToInt();
                                domain.OutDomainsExternal = dictionary["OutDomainsExternal"].ToInt();
                                domain.OutLinksExternal = dictionary["OutLinksExternal"].ToInt();
                                domain.OutLinksInternal = dictionary["OutLinksInternal"].ToInt();
                            }

                            if (_settings.MajesticSeoTopicalTrustFlow)
                            {
                                if (dictionary["TopicalTrustFlow_Topic_0"] != null)
                                    domain.TopicalTrustFlowTopic0 = dictionary["TopicalTrustFlow_Topic_0"].ToString();

                                if (dictionary["TopicalTrustFlow_Value_0"] != null)
                                    domain.TopicalTrustFlowValue0 = dictionary["TopicalTrustFlow_Value_0"].ToInt();

                                if (dictionary["TopicalTrustFlow_Topic_1"] != null)
                                    domain.TopicalTrustFlowTopic1 = dictionary["TopicalTrustFlow_Topic_1"].ToString();

                                if (dictionary["TopicalTrustFlow_Value_1"] != null)
                                    domain.TopicalTrustFlowValue1 = dictionary["TopicalTrustFlow_Value_1"].ToInt();

                                if (dictionary["TopicalTrustFlow_Topic_2"] != null)
                                    domain.TopicalTrustFlowTopic2 = dictionary["TopicalTrustFlow_Topic_2"].ToString();

                                if (dictionary["TopicalTrustFlow_Value_2"] != null)
                                    domain.TopicalTrustFlowValue2 = dictionary["TopicalTrustFlow_Value_2"].ToInt();
                            }
                        }
                    }
                }
                else
                {
                    _majesticError = response.GetErrorMessage();
                    // An error mentioning "insufficient" is reported as used-up API credits.
                    if (_majesticError.IndexOf("insufficient", StringComparison.OrdinalIgnoreCase) > -1)
                        _majesticError = "Majestic API credits run out.";
                    _majesticErrored = true;
                }
            }
            catch (Exception ex)
            {
                _majesticError = "Connection error - " + ex.ToString();
                _majesticErrored = true;
            }

        }

        /// <summary>
        /// URL counterpart: items are full URL strings with scheme, and IsFinished is left to the
        /// caller, which set it while gathering.
        /// </summary>
        private void GetMajesticSeoUrlMetrics(List<Url> urls)
        {
            try
            {
                if (IsCancelled) return;

                var majestic = new APIService("YOUR_MAJESTIC_APP_API_KEY", "http://enterprise.majesticseo.com/api_command");
                var parms = new Dictionary<string, string>();
                parms.Add("datasource", "fresh");
                parms.Add("UseTrustClassification", "1");

                for (var i = 0; i < urls.Count; i++)
                {
                    var url = urls[i];
                    parms.Add("item" + i, url.Uri.ToString());
                }

                parms.Add("items", urls.Count.ToString());
                MajesticSeo.Response response = majestic.ExecuteOpenAppRequest("GetIndexItemInfo", parms, _settings.MajesticSeoAccessToken);

                if (response.IsOK())
                {
                    List<Dictionary<string, string>> list = response.GetTableForName("Results").GetTableRows();
                    for (int i = 0; i < list.Count; i++)
                    {
                        Dictionary<string, string> dictionary = list[i];
                        var url = urls[i];

                        string item = dictionary["Item"];
                        string status = dictionary["Status"];
                        url.MajesticSeoStatus = status;

                        if (status == "Found")
                        {
                            url.CitationFlow = dictionary["CitationFlow"].ToInt();
                            url.TrustFlow = dictionary["TrustFlow"].ToInt();
                            url.ExtBackLinks = dictionary["ExtBackLinks"].ToInt();
                            url.RefDomains = dictionary["RefDomains"].ToInt();

                            if (!_settings.MajesticSeoBasic)
                            {
                                url.TrustMetric = dictionary["TrustMetric"].ToInt();
                                url.IndexedURLs = dictionary["IndexedURLs"].ToInt();
                                url.RefIPs = dictionary["RefIPs"].ToInt();
                                url.RefSubNets = dictionary["RefSubNets"].ToInt();
                                url.RefDomainsEDU = dictionary["RefDomainsEDU"].ToInt();
                                url.ExtBackLinksEDU = dictionary["ExtBackLinksEDU"].ToInt();
                                url.RefDomainsGOV = dictionary["RefDomainsGOV"].ToInt();
                                url.ExtBackLinksGOV = dictionary["ExtBackLinksGOV"].ToInt();
                                url.RefDomainsEDUExact = dictionary["RefDomainsEDU_Exact"].ToInt();
                                url.ExtBackLinksEDUExact = dictionary["ExtBackLinksEDU_Exact"].ToInt();
                                url.RefDomainsGOVExact = dictionary["RefDomainsGOV_Exact"].ToInt();
                                url.ExtBackLinksGOVExact = dictionary["ExtBackLinksGOV_Exact"].ToInt();
                                url.OutDomainsExternal = dictionary["OutDomainsExternal"].ToInt();
                                url.OutLinksExternal = dictionary["OutLinksExternal"].ToInt();
                                url.OutLinksInternal = dictionary["OutLinksInternal"].ToInt();
                            }

                            if (_settings.MajesticSeoTopicalTrustFlow)
                            {
                                if (dictionary["TopicalTrustFlow_Topic_0"] != null)
                                    url.TopicalTrustFlowTopic0 = dictionary["TopicalTrustFlow_Topic_0"].ToString();

                                if (dictionary["TopicalTrustFlow_Value_0"] != null)
                                    url.TopicalTrustFlowValue0 = dictionary["TopicalTrustFlow_Value_0"].ToInt();

                                if (dictionary["TopicalTrustFlow_Topic_1"] != null)
                                    url.TopicalTrustFlowTopic1 = dictionary["TopicalTrustFlow_Topic_1"].ToString();

                                if (dictionary["TopicalTrustFlow_Value_1"] != null)
                                    url.TopicalTrustFlowValue1 = dictionary["TopicalTrustFlow_Value_1"].ToInt();

                                if (dictionary["TopicalTrustFlow_Topic_2"] != null)
                                    url.TopicalTrustFlowTopic2 = dictionary["TopicalTrustFlow_Topic_2"].ToString();

                                if (dictionary["TopicalTrustFlow_Value_2"] != null)
                                    url.TopicalTrustFlowValue2 = dictionary["TopicalTrustFlow_Value_2"].ToInt();
                            }
                        }
                    }
                }
                else
                {
                    _majesticError = response.GetErrorMessage();
                    if (_majesticError.IndexOf("insufficient", StringComparison.OrdinalIgnoreCase) > -1)
                        _majesticError = "Majestic API credits run out.";
                    _majesticErrored = true;
                }
            }
            catch (Exception ex)
            {
                _majesticError = "Connection error: " + ex.ToString();
                _majesticErrored = true;
            }
        }

        /// <summary>
        /// Custom scraping is skipped once a cancel or skip is raised.
        /// </summary>
        private void CustomScrape(string html, CQ dom, Url url)
        {
            if (IsCancelled || IsSkipped) return;
            _customScraper.Find(html, dom, url);
        }

        /// <summary>
        /// Resolves each domain's IP, name servers and country on the pool, each item with 60
        /// seconds.
        /// </summary>
        private void CheckIpAddresses()
        {
            if (IsCancelled || !_settings.CheckIpAddress) return;

            UpdateProcessCompleted("IP Addresses");
            UpdateDomainStatusMessage("Fetching IP Addresses");

            foreach (var domain in _domains)
            {
                if (IsCancelled || IsSkipped) { domain.IsFinished = true; continue; }

                var localDomain = domain;
                _threadManager.DoWork(() =>
                {
                    CheckIpAddress(localDomain);
                }, 60000);
            }

            UpdateDomainCompletionFigures();
        }

        /// <summary>
        /// Worker body; the finally marks the domain finished whatever the lookup did.
        /// </summary>
        private void CheckIpAddress(Domain domain)
        {
            try
            {
                if (IsCancelled) return;
                UpdateDomainStatusMessage("Fetching IP Address and Country: " + domain.Uri);

                FetchIpAddressAndCountry(domain);
                UpdateDomainStatusMessage("Fetched IP Address and Country: " + domain.Uri);
            }
            catch
            {
            }
            finally
            {
                domain.IsFinished = true;
            }
        }

        /// <summary>
        /// DNS resolver for the IP step: recursive queries over UDP to one fixed server, with
        /// caching, a timeout of 20 and no retries.
        /// </summary>
        private void SetupReverseDns()
        {
            _resolver = new Resolver
            {
                Recursion = true,
                UseCache = true,
                DnsServer = "8.8.8.8",
                TimeOut = 20,
                Retries = 0,
                TransportType = TransportType.Udp,
            };
        }

        private void FetchIpAddressAndCountry(Domain domain)
        {
            try
            {
                var query = _resolver.Query(domain.Host, QType.A, QClass.IN);

                if (query != null && query.RecordsA != null && query.RecordsA.Length > 0)
                {
                    var tempAddress = query.RecordsA[0].Address;
                    if (tempAddress != null)
                        domain.IpAddress = tempAddress.ToString();
                }

                query = _resolver.Query(domain.Host, QType.NS, QClass.IN);
                if (query != null && query.RecordsRR != null && query.RecordsRR.Length > 0)
                {
                    var nameserverOne = query.RecordsRR[0].RECORD.ToString();
                    domain.DnsNameServerOne = nameserverOne.Trim().TrimEnd('.');

                    if (query.RecordsRR.Length > 1)
                    {
                        var nameserverTwo = query.RecordsRR[1].RECORD.ToString();
                        domain.DnsNameServerTwo = nameserverTwo.Trim().TrimEnd('.');
                    }
                }

                if (string.IsNullOrEmpty(domain.IpAddress))
                {
                    domain.IpAddress = "Not Found";
                    domain.IpAddressCClass = "Not Found";
                }
                else
                {
                    var lastDotIndex = domain.IpAddress.LastIndexOf('.');
                    if (lastDotIndex > -1)
                        domain.IpAddressCClass = domain.IpAddress.Substring(0, lastDotIndex);

                    domain.Country = IpAddressToCountry.Country(domain.IpAddress);
                }
            }
            catch
            {
                if (string.IsNullOrEmpty(domain.IpAddress))
                    domain.IpAddress = "Failed";
                if (string.IsNullOrEmpty(domain.IpAddressCClass))
                    domain.IpAddressCClass = "Failed";
            }
        }

        /// <summary>
        /// Loads Google Analytics data in three phases, each a single work item with a 30-minute
        /// limit, while the calling thread polls a shared finished flag once a second. The first
        /// phase pages through all statistics, the second indexes the rows by Path keeping the
        /// first row per path, and the third matches each URL to a row and copies its figures.
        /// </summary>
        private void CheckAnalytics()
        {
            if (IsCancelled || !_settings.CheckAnalytics) return;

            _gac = new GoogleAnalyticsClient(_settings.AnalyticsEmailAccount, _settings.AnalyticsCertificateFilePath);

            UpdateProcessCompleted("Google Analytics Data");
            UpdateUrlStatusMessage("Fetching data from Google Analytics");

            var finished = false;

            UpdateSubProcessCompleted(1, 3);
            const int timeout = 1800000;
            var profile = _gac.GetProfile(_settings.AnalyticsAccountId, _settings.AnalyticsPropertyId, _settings.AnalyticsProfileId);
            var defaultPage = profile?.DefaultPage;
            var totalResultsReturned = 0;
            var results = new List<GaResult>();
            _threadManager.DoWork(() =>
            {
                try
                {
                    const int count = 10000;
                    // Pages hold 10,000 rows; start indexes run 1, 10000, 20000 and so on, and the
                    // loop ends at the first empty page or after 50,000 pages.
                    for (var page = 0; page < 50000; page++)
                    {
                        if (finished) break;
                        var startIndex = 1;
                        if (page > 0)
                            startIndex = page * count;

                        string errorMessage;
                        int tempTotalResultsReturned;
                        var threadResults = _gac.FetchAllStatistics(_licenseHelper.MachineId, startIndex, count,
                            _settings.AnalyticsProfileId, _settings.AnalyticsFromDate, _settings.AnalyticsToDate, 0, out errorMessage, out tempTotalResultsReturned,
                            _settings.AnalyticsSegment);
                        // The total from the last call that reported one is kept for the status
                        // text.
                        if (tempTotalResultsReturned > 0)
                            totalResultsReturned = tempTotalResultsReturned;
                        if (threadResults.Count == 0)
                        {
                            finished = true;
                            break;
                        }
                        results.AddRange(threadResults);
                        UpdateUrlStatusMessage(
                            $"Fetching data from Google Analytics - {results.Count} of {totalResultsReturned} URLs Fetched");
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    finished = true;
                }
            }, timeout);

            while (!finished)
            {
                Thread.Sleep(1000);
            }

            UpdateSubProcessCompleted(2, 3);

            UpdateUrlStatusMessage("Analysing Google Analytics Data");

            finished = false;
            var hash = new Dictionary<string, GaResult>();
            _threadManager.DoWork(() =>
            {
                try
                {
                    foreach (var result in results)
                    {
                        if (!hash.ContainsKey(result.Path))
                            hash.Add(result.Path, result);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    finished = true;
                }
            }, timeout);

            while (!finished)
            {
                Thread.Sleep(1000);
            }

            finished = false;

            UpdateUrlStatusMessage("Analysing Google Analytics Data");
            var tempHash = hash;
            _threadManager.DoWork(() =>
            {
                try
                {
                    var orderedAllUrls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
                    var count = 0;

                    foreach (var url in orderedAllUrls)
                    {
                        count++;
                        try
                        {
                            var uri = url.Uri;
                            // uri.Query includes its leading '?', which is trimmed and added back
                            // so pathAndQuery has exactly one.
                            var path = uri.LocalPath;
                            var query = uri.Query;

                            var pathAndQuery = path;
                            if (!string.IsNullOrEmpty(query))
                                pathAndQuery += "?" + query.TrimStart('?');
                            var fetchUri = pathAndQuery;

                            GaResult result;
                            if (!tempHash.ContainsKey(fetchUri))
                            {
                                var found = false;
                                if (!string.IsNullOrEmpty(defaultPage) && string.IsNullOrEmpty(query))
                                {
                                    if (!path.EndsWith("/"))
                                        fetchUri = path + "/" + defaultPage;
                                    else
                                        fetchUri = path + defaultPage;

                                    found = tempHash.ContainsKey(fetchUri);

                                    if (!found)
                                    {
                                        if (!path.EndsWith("/"))
                                            fetchUri = uri.Host + path + "/" + defaultPage;
                                        else
                                            fetchUri = uri.Host + path + defaultPage;
                                        found = tempHash.ContainsKey(fetchUri);
                                    }
                                }
                                if (!found)
                                {
                                    fetchUri = uri.Host + pathAndQuery;

                                    if (!tempHash.ContainsKey(fetchUri))
                                    {
                                        fetchUri = "/" + uri.Host + pathAndQuery;
                                        if (!tempHash.ContainsKey(fetchUri))
                                        {
                                            fetchUri = "/" + uri.Host + pathAndQuery + "/";
                                            if (!tempHash.ContainsKey(fetchUri))
                                            {
                                                // A URL with no match gets the status "Not Found",
                                                // keeps no figures and is left unfinished.
                                                url.GoogleAnalyticsStatus = "Not Found";
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }

                            result = tempHash[fetchUri];
                            url.PageViews = result.PageViews;
                            url.Entrances = result.Entrances;
                            url.Exits = result.Exits;
                            url.Users = result.Users;
                            url.NewUsers = result.NewUsers;
                            url.Bounces = result.Bounces;
                            url.PageValue = result.PageValue;
                            url.UniquePageViews = result.UniquePageViews;
                            url.AvgTimeOnPage = result.AvgTimeOnPage;
                            url.Sessions = result.Sessions;
                            url.GoogleAnalyticsStatus = result.GoogleAnalyticsStatus;
                            url.IsFinished = true;
                            if (count % 100 == 0)
                                UpdateUrlStatusMessage("Fetched: " + url.Uri);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    finished = true;
                }
            }, timeout);

            while (!finished)
            {
                Thread.Sleep(1000);
            }

            hash.Clear();
            hash = null;

            UpdateUrlStatusMessage("Complete");
        }

        /// <summary>
        /// Fetches Google Search Analytics data per URL with four workers and no per-domain cap.
        /// </summary>
        private void CheckSearchAnalytics()
        {
            if (IsCancelled || !_settings.CheckSearchAnalytics) return;

            var originalThreads = _threadManager.MaxThreads;
            _threadManager.ResetMaxThreads(4);
            _gwt = new GoogleWebmasterTools(_settings.AnalyticsEmailAccount, _settings.AnalyticsCertificateFilePath);

            UpdateProcessCompleted("Google Search Analytics Data");
            UpdateUrlStatusMessage("Fetching data from Google Search Analytics");

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();

            foreach (var url in urls)
            {
                var localUrl = url;
                _threadManager.DoWork(() =>
                {
                    try
                    {
                        _gwt.Fetch(_licenseHelper.MachineId, localUrl, _settings.SearchAnalyticsSiteUrl, _settings.SearchAnalyticsFromDate, _settings.SearchAnalyticsToDate, _settings.SearchAnalyticsDevice, _settings.SearchAnalyticsCountry);

                        UpdateUrlStatusMessage("Fetched: " + localUrl.Uri);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        localUrl.IsFinished = true;
                    }
                }, 60000);
            }

            UpdateUrlCompletionFigures(60000);
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Fetches keyword volumes for all URLs, using CheckSearchAnalytics as its switch. The
        /// client runs as one work item with a 10-minute limit, while this thread polls every 10
        /// seconds for up to 100 rounds, moving progress 1% per round. A cancel sets the client's
        /// Cancel flag.
        /// </summary>
        private void FetchKeywordData()
        {
            if (IsCancelled || !_settings.CheckSearchAnalytics) return;

            UpdateProcessCompleted("Keyword Search Volume Data");
            UpdateUrlStatusMessage("Fetching data from GrepWords");

            var grepWordsClient = new GrepWordsClient(_licenseHelper.License.SerialNumber, _licenseHelper.License.MachineId);

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();

            var timeout = 600000;
            _threadManager.DoWork(() =>
            {
                grepWordsClient.Get(urls, _settings.SearchAnalyticsCountry);
            }, timeout);

            for (var i = 1; i < 101; i++)
            {
                if (grepWordsClient.Finished) break;
                if (IsCancelled)
                {
                    grepWordsClient.Cancel = true;
                    break;
                }
                UpdateSubProcessCompleted(100, i);
                Thread.Sleep(10000);
            }

            UpdateUrlCompletionFigures(60000);
        }

        /// <summary>
        /// Fetches Alexa data per domain with at most 5 workers, through a keyed API address built
        /// from AlexaKey.
        /// </summary>
        private void CheckAlexa()
        {
            if (IsCancelled || !_settings.CheckAlexa) return;

            var originalThreads = _threadManager.MaxThreads;

            if (originalThreads > MyAddrThreadCount)
                _threadManager.ResetMaxThreads(MyAddrThreadCount);

            UpdateProcessCompleted("Alexa Data");
            UpdateDomainStatusMessage("Starting");

            const string myaddrDomain = "https://alexa-rank.my-addr.com";
            var apiUrl = myaddrDomain + "/e_api/" + _settings.AlexaKey + "/";
            ResetDomains();

            foreach (var domain in _domains)
            {
                if (IsCancelled || IsSkipped) { domain.IsFinished = true; continue; }

                var localDomain = domain;
                _threadManager.DoWork(() =>
                {
                    Alexa(localDomain, apiUrl);
                }, 60000);
            }

            UpdateDomainCompletionFigures();
            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Splits the reply on '|', dropping empty parts. With at least four parts, part 0 is
        /// traffic, part 1 links and part 3 rank, so "a|b|c|d" gives traffic a, links b and rank d.
        /// Shorter replies give "no value", and an exception sets traffic to "error".
        /// </summary>
        private void Alexa(Domain domain, string apiUrl)
        {
            try
            {
                using (var client = new WebClient())
                {
                    UpdateDomainStatusMessage("Fetching Alexa Data: " + domain.Uri.Host);
                    var response = client.DownloadString(apiUrl + domain.Uri.Host);
                    if (string.IsNullOrEmpty(response))
                    {
                        domain.AlexaTraffic = "no response";
                        domain.AlexaRank = "no response";
                        domain.AlexaLinks = "no response";
                    }

                    var responseBits = response.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                    if (responseBits.Length > 3)
                    {
                        domain.AlexaTraffic = responseBits[0];
                        domain.AlexaRank = responseBits[3];
                        domain.AlexaLinks = responseBits[1];
                    }
                    else
                    {
                        domain.AlexaTraffic = "no value";
                        domain.AlexaRank = "no value";
                        domain.AlexaLinks = "no value";
                    }
                    UpdateDomainStatusMessage("Fetched Alexa Data: " + domain.Uri.Host);
                }
            }
            catch (Exception)
            {
                domain.AlexaTraffic = "error";
            }
            finally
            {
                domain.IsFinished = true;
            }
        }

        /// <summary>
        /// Fetches URL social metrics under the per-domain cap; the only source called is
        /// Pinterest, when PinterestShares is on.
        /// </summary>
        private void CheckUrlSocialMetrics()
        {
            if (IsCancelled || !_settings.UrlCheckSocialMetrics)
                return;

            UpdateProcessCompleted("URL Social Metrics");
            UpdateUrlStatusMessage("Starting");

            ResetUrls();

            try
            {
                var doFacebook = false;

                var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
                foreach (var url in urls)
                {
                    if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                    if (_settings.MaximumUrlsPerDomain > 0)
                    {
                        if (url.Skipped)
                        {
                            url.IsFinished = true;
                            continue;
                        }
                        lock (_processCountLocker)
                        {
                            if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                            {
                                url.IsFinished = true;
                                url.Skipped = true;
                                continue;
                            }

                            if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                                url.ParentDomain.ProcessedUrlCount++;
                        }
                    }

                    var loadUrl = url;
                    _threadManager.DoWork(() =>
                    {
                        UrlSocialMetrics(loadUrl, doFacebook);
                    }, 60000);
                }
            }
            catch (Exception)
            {
            }

            UpdateUrlCompletionFigures(60000);
        }

        /// <summary>
        /// Worker for one URL; the finally marks it finished even when no source is enabled.
        /// </summary>
        private void UrlSocialMetrics(Url url, bool doFacebook)
        {
            try
            {
                if (IsCancelled) return;

                UpdateUrlStatusMessage("Fetching Social Metrics: " + url.Uri);

                if (_settings.PinterestShares) FetchPinterest(url);
            }
            catch
            {
            }
            finally
            {
                url.IsFinished = true;
            }
        }

        /// <summary>
        /// Fetches domain social metrics on the pool, from Pinterest only.
        /// </summary>
        private void CheckDomainSocialMetrics()
        {
            if (IsCancelled || !_settings.DomainCheckSocialMetrics)
                return;

            UpdateProcessCompleted("Domain Social Metrics");
            UpdateDomainStatusMessage("Starting");

            ResetDomains();

            try
            {
                var doFacebook = false;

                foreach (var domain in _domains)
                {
                    if (IsCancelled || IsSkipped) { domain.IsFinished = true; continue; }

                    var loadDomain = domain;
                    _threadManager.DoWork(() =>
                    {
                        DomainSocialMetrics(loadDomain, doFacebook);
                    }, 60000);
                }
            }
            catch (Exception)
            {
            }

            UpdateDomainCompletionFigures();
        }

        /// <summary>
        /// Domain counterpart of the URL worker, marking the domain finished in its finally.
        /// </summary>
        private void DomainSocialMetrics(Domain domain, bool doFacebook)
        {
            try
            {
                if (IsCancelled) return;

                UpdateDomainStatusMessage("Fetching Social Metrics: " + domain.Uri);

                if (_settings.PinterestShares) FetchPinterest(domain);
            }
            catch
            {
            }
            finally
            {
                domain.IsFinished = true;
            }
        }

        /// <summary>
        /// Runs Whois lookups per domain with at most 5 workers. Without a Whois key, the step
        /// still counts in overall progress but only reports the error.
        /// </summary>
        private void CheckWhoisData()
        {
            if (IsCancelled || (!_settings.CheckWhois && !_settings.CheckWhoisEmails)) return;

            UpdateProcessCompleted("Whois Data");

            if (string.IsNullOrEmpty(_settings.WhoisKey))
            {
                UpdateDomainStatusMessage("Error: No Whois Key Available");
                return;
            }
            ResetDomains();
            UpdateDomainStatusMessage("Fetching Whois Data");

            var originalThreads = _threadManager.MaxThreads;
            if (originalThreads > MyAddrThreadCount)
                _threadManager.ResetMaxThreads(MyAddrThreadCount);

            foreach (var domain in _domains)
            {
                if (IsCancelled || IsSkipped) { domain.IsFinished = true; continue; }

                var localDomain = domain;
                _threadManager.DoWork(() =>
                {
                    CheckWhois(localDomain);
                }, 60000);
            }

            UpdateDomainCompletionFigures();

            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Worker body; lookup errors are swallowed, and the domain is marked finished either way.
        /// </summary>
        private void CheckWhois(Domain domain)
        {
            try
            {
                if (IsCancelled) return;
                UpdateDomainStatusMessage("Fetching Whois Data: " + domain.Uri);

                _whois.Lookup(domain);
                UpdateDomainStatusMessage("Fetched Whois Data: " + domain.Uri);
            }
            catch
            {
            }
            finally
            {
                domain.IsFinished = true;
            }
        }

        /// <summary>
        /// Domain history needs both the option and the history proxies setting. The shared web
        /// scraper's timeout is raised to 60,000 for the step and put back afterwards, with at most
        /// 5 workers.
        /// </summary>
        private void CheckDomainHistory()
        {
            if (IsCancelled || !_settings.CheckDomainHistory || !_settings.ProxiesDropHistory) return;

            var originalThreads = _threadManager.MaxThreads;
            if (originalThreads > 5)
                _threadManager.ResetMaxThreads(5);

            ResetDomains();
            var originalTimeout = _webScraper.Timeout;
            _webScraper.Timeout = 60000;

            UpdateProcessCompleted("Domain History Data");
            UpdateDomainStatusMessage("Starting");
            foreach (var domain in _domains)
            {
                if (IsCancelled || IsSkipped) { domain.IsFinished = true; continue; }

                var localDomain = domain;
                _threadManager.DoWork(() =>
                {
                    DomainHistory(localDomain);
                }, 60000);
            }

            UpdateDomainCompletionFigures();

            _threadManager.ResetMaxThreads(originalThreads);
            _webScraper.Timeout = originalTimeout;
        }

        /// <summary>
        /// Only roots whose stored Tld is .com, .net, .org, .info, .biz or .us, with the dot, are
        /// looked up. The reply's first div holds bold counts: the first is the number of changes
        /// and the second the number of drops, so bold values "12" and "3" give 12 changes and 3
        /// drops. A rate-limit reply mentioning "5 requests", or an error, goes to
        /// RetryDropHistory.
        /// </summary>
        private void DomainHistory(Domain domain, int tries = 0)
        {
            try
            {
                if (IsCancelled) return;

                const string historyApiUrl = "https://whoisrequest.com/includes/scripts/get_quick_history.php?str=";
                switch (domain.Tld)
                {
                    case ".com":
                    case ".net":
                    case ".org":
                    case ".info":
                    case ".biz":
                    case ".us":
                        break;
                    default:
                        domain.IsFinished = true;
                        return;
                }

                var checkUrl = historyApiUrl + domain.RootDomain;
                UpdateDomainStatusMessage("Fetching Domain History: " + domain.RootDomain);
                Proxy proxy = null;
                if (_settings.ProxiesDropHistory)
                    proxy = _proxyManager.GetNextProxy();

                PageResponse response = _webScraper.Get(checkUrl, false, proxy, false, 1024000, "text/html");

                if (string.IsNullOrEmpty(response.Content) || response.ContentType.IndexOf("html", StringComparison.OrdinalIgnoreCase) == -1)
                    return;

                UpdateDomainStatusMessage("Fetched Domain History: " + domain.RootDomain);
                if (response.Content.IndexOf("5 requests", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    RetryDropHistory(domain, tries);
                    return;
                }

                var content = CQ.Create(response.Content);

                if (content == null)
                {
                    RetryDropHistory(domain, tries);
                    return;
                }

                var stats = content.Select("div").First().Select("b");

                if (stats.Length >= 1)
                {
                    // A value that is not a number parses as 0.
                    int.TryParse(stats[0].InnerText.Trim(), out var changes);
                    domain.HistoryChanges = changes;
                }

                // Changes default to 0 when the reply has no bold value, while drops stay unset.
                if (!domain.HistoryChanges.HasValue)
                    domain.HistoryChanges = 0;

                if (stats.Length >= 2)
                {
                    int.TryParse(stats[1].InnerText.Trim(), out var drops);
                    domain.HistoryDrops = drops;
                }
            }
            catch (Exception)
            {
                RetryDropHistory(domain, tries);
            }
            finally
            {
                domain.IsFinished = true;
            }
        }

        /// <summary>
        /// Retries history lookups by recursion while tries differs from ProxyReties, as in the
        /// other proxy retries, so ProxyReties 2 allows three attempts in all.
        /// </summary>
        private void RetryDropHistory(Domain domain, int tries)
        {
            if (_settings.ProxiesDropHistory)
            {
                if (_settings.ProxyReties != 0 && tries != _settings.ProxyReties)
                    DomainHistory(domain, tries + 1);
            }
            else
            {
                UpdateDomainStatusMessage("Error Fetching Domain History: " + domain.RootDomain);
            }
        }

        /// <summary>
        /// Fetches Wayback Machine counts per domain with at most 5 workers.
        /// </summary>
        private void CheckArchiveData()
        {
            if (IsCancelled || !_settings.CheckArchiveHistory) return;

            var originalThreads = _threadManager.MaxThreads;
            if (originalThreads > 5)
                _threadManager.ResetMaxThreads(5);

            UpdateProcessCompleted("Wayback Machine Data");
            ResetDomains();
            UpdateDomainStatusMessage("Fetching Wayback Machine Data");

            foreach (var domain in _domains)
            {
                if (IsCancelled || IsSkipped) { domain.IsFinished = true; continue; }

                var localDomain = domain;
                _threadManager.DoWork(() =>
                {
                    ArchiveCount(localDomain);
                }, 60000);
            }

            UpdateDomainCompletionFigures();

            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Reads the sparkline JSON for the homepage. first_ts and last_ts are cut to their first
        /// eight digits as year-month-day, so "20100102030405" becomes "2010-01-02". The per-year
        /// arrays are summed: years {"2010":[1,2],"2011":[3]} give an ArchiveEntires of 6.
        /// </summary>
        private void ArchiveCount(Domain domain)
        {
            try
            {
                if (IsCancelled) return;

                // The homepage address is URL-encoded into the query string.
                var checkUrl = "https://web.archive.org/__wb/sparkline?url=" + HttpUtility.UrlEncode(domain.Uri.ToString()) + "&output=json";

                UpdateDomainStatusMessage("Checking Wayback Machine Data: " + domain.Uri);
                Proxy proxy = null;
                if (_settings.ProxiesWaybackMachine)
                    proxy = _proxyManager.GetNextProxy();

                PageResponse response = _webScraper.Get(checkUrl, false, proxy, false, 1024000, "application/json");

                if (string.IsNullOrEmpty(response.Content))
                {
                    UpdateDomainStatusMessage("Finished Wayback Machine Data: " + domain.Uri);
                    return;
                }

                dynamic jsonObj = JsonConvert.DeserializeObject(response.Content);

                var firstTimestamp = (string)jsonObj.first_ts.ToString();

                domain.ArchiveFrom = firstTimestamp.Substring(0, 4)
                                    + "-" + firstTimestamp.Substring(4, 2)
                                    + "-" + firstTimestamp.Substring(6, 2);

                var lastTimestamp = (string)jsonObj.last_ts.ToString();

                domain.ArchiveTo = lastTimestamp.Substring(0, 4)
                                    + "-" + lastTimestamp.Substring(4, 2)
                                    + "-" + lastTimestamp.Substring(6, 2);

                var years = (IList<JToken>)jsonObj.years;
                var archiveEntires = 0;

                foreach (var result in years)
                {
                    foreach (var item in result.Last)
                    {
                        archiveEntires += (int)item;
                    }
                }

                domain.ArchiveEntires = archiveEntires;
            }
            catch
            {
                UpdateDomainStatusMessage("Error Fetching Wayback Machine Data: " + domain.Uri);
            }
            finally
            {
                domain.IsFinished = true;
            }
        }

        /// <summary>
        /// Runs Copyscape checks on the calling thread, one URL at a time with 500 ms between them,
        /// under the per-domain cap.
        /// </summary>
        private void CheckCopyscapeUrls()
        {
            if (IsCancelled || !_settings.CheckCopyscape) return;

            UpdateProcessCompleted("Copyscape Data");
            UpdateUrlStatusMessage("Starting");

            ResetUrls();

            var copyscapeClient = new CopyscapeClient(_settings.CopyscapeUsername, _settings.CopyscapeApiKey);

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
            foreach (var url in urls)
            {
                if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                if (_settings.MaximumUrlsPerDomain > 0)
                {
                    if (url.Skipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }
                    lock (_processCountLocker)
                    {
                        if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                        {
                            url.IsFinished = true;
                            url.Skipped = true;
                            continue;
                        }

                        if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                            url.ParentDomain.ProcessedUrlCount++;
                    }
                }

                try
                {
                    copyscapeClient.Check(url);
                    UpdateUrlStatusMessage("Checking: " + url.Uri.ToString());
                }
                catch
                {
                }
                finally
                {
                    url.IsFinished = true;
                }

                Thread.Sleep(500);
            }

            UpdateUrlCompletionFigures(60000);
        }

        /// <summary>
        /// Ahrefs needs an access token. Domains and then URLs run on at most 20 workers, and the
        /// original limit is restored after both.
        /// </summary>
        private void CheckAhrefs()
        {
            if (IsCancelled || string.IsNullOrEmpty(_settings.AhrefsAccessToken)) return;

            var originalThreads = _threadManager.MaxThreads;
            if (originalThreads > 20)
                _threadManager.ResetMaxThreads(20);

            var ahrefsClient = new AhrefsClient(_settings.AhrefsAccessToken);

            CheckAhrefsDomains(ahrefsClient);

            CheckAhrefsUrls(ahrefsClient);

            _threadManager.ResetMaxThreads(originalThreads);
        }

        /// <summary>
        /// Fetches rank and metrics per domain; the finally marks each domain finished even when a
        /// call throws.
        /// </summary>
        private void CheckAhrefsDomains(AhrefsClient ahrefsClient)
        {
            if (IsCancelled || !_settings.CheckAhrefsDomain) return;

            ResetDomains();
            UpdateProcessCompleted("Domain Ahrefs Data");
            UpdateDomainStatusMessage("Starting");

            foreach (var domain in _domains)
            {
                if (IsCancelled || IsSkipped) { domain.IsFinished = true; continue; }

                var localDomain = domain;
                _threadManager.DoWork(() =>
                {
                    try
                    {
                        UpdateDomainStatusMessage("Fetching Metrics: " + localDomain.Host);
                        ahrefsClient.AhrefsRank(localDomain, _settings.AhrefsScheme, _settings.AhrefsMode);
                        ahrefsClient.Metrics(localDomain, _settings.AhrefsScheme, _settings.AhrefsMode);
                    }
                    finally
                    {
                        localDomain.IsFinished = true;
                    }
                }, 60000);
            }

            UpdateDomainStatusMessage("Finishing remaining Domains");
            UpdateDomainCompletionFigures();
        }

        /// <summary>
        /// Fetches rank and metrics per URL under the per-domain cap, with a 60-second final wait.
        /// </summary>
        private void CheckAhrefsUrls(AhrefsClient ahrefsClient)
        {
            if (IsCancelled || !_settings.CheckAhrefsUrl) return;

            ResetUrls();
            UpdateProcessCompleted("URL Ahrefs Data");
            UpdateUrlStatusMessage("Starting");

            var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
            foreach (var url in urls)
            {
                if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                if (_settings.MaximumUrlsPerDomain > 0)
                {
                    if (url.Skipped)
                    {
                        url.IsFinished = true;
                        continue;
                    }
                    lock (_processCountLocker)
                    {
                        if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                        {
                            url.IsFinished = true;
                            url.Skipped = true;
                            continue;
                        }

                        if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                            url.ParentDomain.ProcessedUrlCount++;
                    }
                }

                var localUrl = url;
                _threadManager.DoWork(() =>
                {
                    try
                    {
                        UpdateUrlStatusMessage("Fetching Metrics: " + localUrl.Uri);
                        ahrefsClient.AhrefsRank(localUrl);
                        ahrefsClient.Metrics(localUrl);
                    }
                    finally
                    {
                        localUrl.IsFinished = true;
                    }
                }, 60000);
            }

            UpdateUrlStatusMessage("Finishing remaining URLs");
            UpdateUrlCompletionFigures(60000);
        }

        /// <summary>
        /// Takes screenshots of each 200 HTML URL into a folder named after the save file plus
        /// "-captures". Work runs on at most 3 workers, or 5 for a server license on a Windows
        /// server edition when the pool was above 5. Each item may take four minutes, the final
        /// wait allows four minutes, and phantomjs processes are killed in the finally.
        /// </summary>
        private void ScreenCaptures()
        {
            if (IsCancelled || !_settings.ScreenCapture) return;

            var originalThreads = _threadManager.MaxThreads;

            if (originalThreads > 3)
                _threadManager.ResetMaxThreads(3);

            // Under Mono only the 3-worker limit applies.
            if (!Utilities.Utilities.IsMonoRuntime())
            {
                if (_licenseType == LicenseType.Server && WinOperatingSystem.IsServer() && originalThreads > 5)
                    _threadManager.ResetMaxThreads(5);
            }
            UpdateProcessCompleted("Screen Captures");
            UpdateUrlStatusMessage("Initializing...");

            var reportFileDirectory = "not set";
            var reportFileName = "not set";
            var imageFolder = "not set";

            try
            {
                ResetUrls();

                reportFileDirectory = Path.GetDirectoryName(_settings.SaveFilePath);
                reportFileName = Path.GetFileNameWithoutExtension(_settings.SaveFilePath);
                imageFolder = Path.Combine(reportFileDirectory, reportFileName + "-captures");

                if (!Directory.Exists(imageFolder))
                {
                    Directory.CreateDirectory(imageFolder);
                }

                var captureService = new CaptureService();

                UpdateUrlStatusMessage("Capturing URL Data");

                var urls = _domains.SelectMany(domain => domain.Urls).OrderBy(u => u.Id).ToList();
                foreach (var url in urls)
                {
                    if (IsCancelled || IsSkipped) { url.IsFinished = true; continue; }

                    if (_settings.MaximumUrlsPerDomain > 0)
                    {
                        if (url.Skipped)
                        {
                            url.IsFinished = true;
                            continue;
                        }
                        lock (_processCountLocker)
                        {
                            if (url.ParentDomain.ProcessedUrlCount >= _settings.MaximumUrlsPerDomain)
                            {
                                url.IsFinished = true;
                                url.Skipped = true;
                                continue;
                            }

                            if (url.ParentDomain.ProcessedUrlCount < _settings.MaximumUrlsPerDomain)
                                url.ParentDomain.ProcessedUrlCount++;
                        }
                    }

                    // URLs with a non-200 status, a non-HTML content type or a known file
                    // extension get no capture.
                    if (url.HttpStatus.HasValue)
                        if (url.HttpStatus.Value != HttpStatusCode.OK)
                        {
                            url.IsFinished = true;
                            continue;
                        }

                    if (!string.IsNullOrEmpty(url.ContentType) && url.ContentType.IndexOf("html", StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        url.IsFinished = true;
                        continue;
                    }

                    if (IsKnownNonHtmlExtension(url))
                    {
                        url.IsFinished = true;
                        continue;
                    }

                    var localUrl = url;
                    _threadManager.DoWork(() =>
                    {
                        // A URL that was never fetched is checked here first. 200, 301, 302 and
                        // 405 go on to capture, anything else is dropped, and a 200 that is not
                        // HTML is dropped as well.
                        if (!localUrl.HttpStatus.HasValue)
                        {
                            string location;
                            string contentType;
                            var code = SiteScraperCsQuery.CheckStatus(localUrl.Uri, null, _settings.ResponseTimeout, out location, out contentType, _settings.UserAgent);
                            localUrl.ContentType = contentType;
                            localUrl.HttpStatus = code;
                            switch (code)
                            {
                                case HttpStatusCode.OK:
                                case HttpStatusCode.MovedPermanently:
                                case HttpStatusCode.Found:
                                case HttpStatusCode.MethodNotAllowed:
                                    break;
                                default:
                                    localUrl.IsFinished = true;
                                    return;
                            }

                            if (code == HttpStatusCode.OK && !string.IsNullOrEmpty(contentType) && contentType.IndexOf("html", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                localUrl.IsFinished = true;
                                return;
                            }
                        }

                        var safeUrlFilePath = "not set";
                        var folder = "not set";
                        var saveFilePath = "not set";

                        try
                        {
                            safeUrlFilePath = localUrl.Uri.ToString().Replace("https://", string.Empty).Replace("http://", string.Empty).Replace("/", "_").Replace("?", "_").Replace(".", "_");

                            //Invalid File Name Chars
                            safeUrlFilePath = Path.GetInvalidFileNameChars().Aggregate(safeUrlFilePath, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_")).TrimEnd('_');
                            safeUrlFilePath = Path.GetInvalidPathChars().Aggregate(safeUrlFilePath, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_")).TrimEnd('_');

                            folder = imageFolder;
                            // Optional subfolders per domain and per URL nest under the captures
                            // folder.
                            if (_settings.ScreenCaptureDirectoryPerDomain)
                            {
                                var folderReplace = localUrl.Domain.Replace(".", "_");
                                folderReplace = Path.GetInvalidFileNameChars().Aggregate(folderReplace, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_"));
                                folderReplace = Path.GetInvalidPathChars().Aggregate(folderReplace, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_"));
                                folder = Path.Combine(imageFolder, folderReplace.TrimEnd('_'));

                                if (!Directory.Exists(folder))
                                {
                                    Directory.CreateDirectory(folder);
                                }
                            }

                            if (_settings.ScreenCaptureDirectoryPerUrl)
                            {
                                folder = Path.Combine(folder, safeUrlFilePath).TrimEnd('_');
                                if (!Directory.Exists(folder))
                                {
                                    Directory.CreateDirectory(folder);
                                }
                            }

                            localUrl.ScreenCapturePath = folder;

                            var message = $"Capturing Image: {safeUrlFilePath}.png";
                            UpdateUrlStatusMessage(message);
                            // FILENAME is replaced per resolution: 1366 by 768 gives a name ending
                            // "_1366_768.png", and entire-page mode gives "_1366_full.png" with
                            // height 0.
                            saveFilePath = $"{Path.Combine(folder, safeUrlFilePath + "_FILENAME.png")}";

                            foreach (var screenCaptureResolution in _settings.ScreenCaptureResolutions)
                            {
                                if (!screenCaptureResolution.Active)
                                    continue;

                                var resolution = screenCaptureResolution;
                                if (_settings.ScreenCaptureEntirePage)
                                {
                                    captureService.TakeScreenShot(localUrl.Uri.AbsoluteUri,
                                        saveFilePath.Replace("FILENAME", $"{resolution.Width}_full"),
                                        resolution.Width, 0, _settings.ScreenCaptureRenderTimeout);

                                    continue;
                                }

                                captureService.TakeScreenShot(localUrl.Uri.AbsoluteUri,
                                    saveFilePath.Replace("FILENAME", $"{resolution.Width}_{resolution.Height}"),
                                    resolution.Width, resolution.Height, _settings.ScreenCaptureRenderTimeout);
                            }
                        }
                        catch (Exception ex)
                        {
                            var addlErrorData = new Dictionary<string, string>
                            {
                                {"SaveFilePath", _settings.SaveFilePath},
                                {"safeUrlFilePath", safeUrlFilePath},
                                {"folder", folder},
                                {"saveFilePath", saveFilePath}
                            };

                            // Capture errors are reported with the paths involved, and the URL
                            // still counts as finished.
                            ErrorReportingClient.SendError(ex, _license, null, addlErrorData);
                        }
                        finally
                        {
                            localUrl.IsFinished = true;
                        }
                    }, 240000);
                }
                UpdateUrlCompletionFigures(240000);
            }
            catch (Exception ex)
            {
                var addlErrorData = new Dictionary<string, string>
                {
                    {"SaveFilePath", _settings.SaveFilePath },
                    {"reportFileName", reportFileName},
                    {"imageFolder", imageFolder}
                };

                ErrorReportingClient.SendError(ex, _license, null, addlErrorData);
            }
            finally
            {
                CleanUpPhantomJs();

                UpdateUrlStatusMessage("Screen Captures Finished");
                _threadManager.ResetMaxThreads(originalThreads);
            }
        }

        /// <summary>
        /// Force-closes every phantomjs process on the machine, not only ones this run started,
        /// using taskkill on Windows and killall under Mono, and waits for the command to exit. Any
        /// failure, such as no matching process or the tool being absent, is ignored.
        /// </summary>
        public static void CleanUpPhantomJs()
        {
            try
            {
                if (!Utilities.Utilities.IsMonoRuntime())
                {
                    using (var process = new Process
                    {
                        EnableRaisingEvents = false,
                        StartInfo =
                        {
                            FileName = "taskkill",
                            Arguments = "/F /IM phantomjs.exe",
                            CreateNoWindow = true,
                            UseShellExecute = false,
                            WindowStyle = ProcessWindowStyle.Hidden
                        }
                    })
                    {
                        process.Start();
                        process.WaitForExit();
                    }
                }
                else
                {
                    using (var process = new Process
                    {
                        EnableRaisingEvents = false,
                        StartInfo =
                        {
                            FileName = "killall",
                            Arguments = " phantomjs",
                            CreateNoWindow = true,
                            UseShellExecute = false,
                            WindowStyle = ProcessWindowStyle.Hidden
                        }
                    })
                    {
                        process.Start();
                        process.WaitForExit();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Hashes the text as UTF-16 with the shared HMACMD5, whose parameterless constructor picks
        /// a random key. Equal texts therefore give equal 32-character lowercase hex hashes within
        /// one process, but values differ between program runs. Access is serialised because a hash
        /// object keeps internal state while computing. Returns an empty string on failure.
        /// </summary>
        private string GetMd5HashFromHtml(string html)
        {
            try
            {
                var textBytes = Encoding.Unicode.GetBytes(html);
                byte[] hashedBytes;
                lock (Md5Hasher)
                    hashedBytes = Md5Hasher.ComputeHash(textBytes);

                var sb = new StringBuilder();
                for (var i = 0; i < hashedBytes.Length; i++)
                    sb.Append(hashedBytes[i].ToString("x2"));

                return sb.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
