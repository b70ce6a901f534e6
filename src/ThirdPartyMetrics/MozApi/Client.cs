using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AltaRio.Core.ThirdPartyMetrics.MozApi.LinkMetrics;
using AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics;

namespace AltaRio.Core.ThirdPartyMetrics.MozApi
{
    public class Client : ILinkMetricsCall, IApiCall, IUrlMetricsColumnsAndFetch, IUrlMetricColumns, IUrlMetricsFetch, IUrlMetricsCall
    {
        private static readonly string BetaApiUrl = "http://lsapi-beta.seomoz.com/linkscape/{0}/{1}?{2}{3}";

        private static readonly string NewApiUrl = "https://lsapi.seomoz.com/linkscape/{0}/{1}?{2}{3}";

        private static readonly string RequiredParametersFormat = "AccessID={0}&Expires={1}&Signature={2}";

        //Moz Time limit
        private const int SignatureExpiryMinutes = 5;

        private readonly Columns _columns;

        private ApiCallType _apiCallType;

        /// <summary>
        /// The credentials belong to each instance, so every Client signs with its own id and key.
        /// </summary>
        private string _accessId;

        private string _secretKey;

        public Client(string accessId, string secretKey)
        {
            _accessId = accessId;
            _secretKey = secretKey;
            _apiCallType = ApiCallType.Url;
            _columns = new Columns();
        }
        /// <summary>
        /// The host is chosen from the local clock, so the same build hits a different endpoint
        /// depending on the machine's date.
        /// </summary>
        private string GetApiUrl() {
            DateTime DateSwitchoverBetaToNewApiUrl = new DateTime(2018, 05, 05);
            if (DateTime.Now < DateSwitchoverBetaToNewApiUrl) {
                return BetaApiUrl;
            }
            return NewApiUrl;
        }
        /// <summary>
        /// Unlike the public constructor, this factory rejects null credentials.
        /// </summary>
        public static IApiCall Create(string accessId, string secretKey)
        {
            if (accessId == null) throw new ArgumentNullException("accessId");
            if (secretKey == null) throw new ArgumentNullException("secretKey");
            return new Client(accessId, secretKey);
        }

        #region Link Metrics

        IList<ILinkMetric> ILinkMetricsCall.Fetch()
        {
            throw new NotSupportedException();
        }

        public ILinkMetrics LinkMetrics()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Url Metrics

        public IUrlMetricsCall UrlMetrics()
        {
            _apiCallType = ApiCallType.Url;
            return this;
        }

        public IUrlMetricColumns With()
        {
            return this;
        }

        public UrlMetric Fetch(string url)
        {
            if (url == null) throw new ArgumentNullException("url");
            var json = GetJson(url).Json;
            return DeserializeUrlMetrics<UrlMetric>(json);
        }

        public bool IsPaidAccount(out string error)
        {
            return IsPaidAccountWithAnchorText(out error);
        }

        /// <summary>
        /// This reports paid only when the first result's spam score is above zero. It sets All on
        /// the shared column flags, and those flags stay set for later calls.
        /// </summary>
        public bool IsPaidAccountWithSpamScore(out string error)
        {
            _apiCallType = ApiCallType.Url;
            _columns.All = true;
            const float MAXFREE_SPAMSCORE = 0;
            var response = Fetch(new List<string>() {"https://www.google.com"}, out error);
            if (string.IsNullOrEmpty(error) && response != null && response.Any() && response.ToArray()[0].SpamScore > MAXFREE_SPAMSCORE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This probes the anchor-text endpoint. A 401 status means the credentials are bad, and a
        /// 403 means the account is free. If the probe succeeds, a 23-domain batch is fetched; a
        /// "Too many" error on that batch is also treated as not paid.
        /// </summary>
        public bool IsPaidAccountWithAnchorText(out string error)
        {
            _apiCallType = ApiCallType.AnchorText;
            _columns.Url = true;
            var result = GetIsPaidJson();
            // The body is only parsed when the request failed and something came back. An HTML or
            // empty failure body skips straight to returning false.
            if (!result.Success && !result.IsHtml && !string.IsNullOrEmpty(result.Json))
            {
                var json = JObject.Parse(result.Json);
                error = (string)json["error_message"];
                var statusCode = (string)json["status"];
                
                if (statusCode == "401")
                {
                    error = "Your authentication failed";
                    return false;
                }
                if (statusCode == "403")
                {
                    return false; // Free user
                }
            }

            if (result.Success)
            {
                _apiCallType = ApiCallType.Url;
                var domainsToValidateAgainst = new List<string>
                {
                    "google.com",
                    "facebook.com",
                    "youtube.com",
                    "twitter.com",
                    "adobe.com",
                    "wikipedia.org",
                    "microsoft.com",
                    "maps.google.com",
                    "blogspot.com",
                    "apple.com",
                    "yahoo.com",
                    "en.wikipedia.org",
                    "linkedin.com",
                    "plus.google.com",
                    "wordpress.org",
                    "wordpress.com",
                    "godaddy.com",
                    "vimeo.com",
                    "mcc.godaddy.com",
                    "itunes.apple.com",
                    "w3.org",
                    "youtu.be",
                    "flickr.com"
                };
                Fetch(domainsToValidateAgainst, out error);
                // error is null after a successful batch fetch. The null check keeps StartsWith
                // from throwing.
                if (error != null && error.StartsWith("Too many"))
                {
                    return false;
                }
            }
            // Reaching here means error is cleared even when result.Success is false for an
            // unparsed failure.
            error = string.Empty;
            return result.Success;
        }

        /// <summary>
        /// This posts the URLs as one JSON array. On an HTML reply, an error reply or an unparsable
        /// reply, it returns one failed UrlMetric per input URL, so callers can still pair results
        /// with inputs by position.
        /// </summary>
        public IEnumerable<UrlMetric> Fetch(IList<string> urls, out string error)
        {
            // Both a null list and an empty list raise ArgumentNullException here.
            if (urls == null || urls.Count == 0) throw new ArgumentNullException("urls");

            var result = PostJson(urls);
            if (result.IsHtml)
            {
                error = "Moz response returned HTML!";
                var failedMetrics = new List<UrlMetric>();
                foreach (var url in urls)
                {
                    var failedMetric = new UrlMetric();
                    failedMetric.Failed = true;
                    failedMetric.Error = error;
                    failedMetrics.Add(failedMetric);

                }
                return failedMetrics;
            }
            if (!result.Success)
            {
                // A failure body that is not JSON, or is empty, is reported through its parse
                // error message.
                try
                {
                    var json = JObject.Parse(result.Json);
                    error = (string)json["error_message"];
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
                var failedMetrics = new List<UrlMetric>();
                foreach (var url in urls)
                {
                    var failedMetric = new UrlMetric();
                    failedMetric.Failed = true;
                    failedMetric.Error = error;
                    failedMetrics.Add(failedMetric);

                }
                return failedMetrics;
            }
            try
            {
                JArray metrics = null;
                try
                {
                    metrics = JArray.Parse(result.Json);
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    var failedMetrics = new List<UrlMetric>();
                    foreach (var url in urls)
                    {
                        var failedMetric = new UrlMetric();
                        failedMetric.Failed = true;
                        failedMetric.Error = error;
                        failedMetrics.Add(failedMetric);

                    }
                    return failedMetrics;
                }

                // Missing keys give a null token, and Convert turns a null into 0, so absent
                // columns come back as zero rather than failing.
                var urlMetrics =
                    metrics.Select(
                        u =>
                            new UrlMetric
                            {
                                Title = ((string)u["ut"]),
                                Url = ((string)u["uu"]),
                                ExternalLinks = Convert.ToInt64(u["ueid"]),
                                Links = Convert.ToInt64(u["uid"]),
                                MozRank = ConvertDouble("umrp", "umrr", u),
                                SubdomainMozRank = ConvertDouble("fmrp", "fmrr", u),
                                HttpStatusCode = Convert.ToInt32(u["us"]),
                                DomainAuthority = Convert.ToSingle(u["pda"]),
                                PageAuthority = Convert.ToSingle(u["upa"]),
                                Subdomain = ((string)u["ufq"]),
                                RootDomain = ((string)u["upl"]),
                                SubdomainExternalLinks = Convert.ToInt64(u["feid"]),
                                RootDomainExternalLinks = Convert.ToInt64(u["peid"]),
                                JuicePassingLinks = Convert.ToInt64(u["ujid"]),
                                SubdomainsLinking = Convert.ToInt64(u["uifq"]),
                                RootDomainsLinking = Convert.ToInt64(u["uipl"]),
                                SubdomainSubdomainsLinking = Convert.ToInt64(u["fid"]),
                                RootDomainRootDomainsLinking = Convert.ToInt64(u["pid"]),
                                RootDomainsLinkingToSubdomain = Convert.ToInt64(u["fipl"]),
                                LinksToRootDomain = Convert.ToInt64(u["puid"]),
                                LinksToSubdomain = Convert.ToInt64(u["fuid"]),
                                SpamScore = Convert.ToInt32(u["fspsc"]),
                                RootDomainDomainJuice = ConvertDouble("pjp", "pjr", u),
                                SubdomainDomainJuice = ConvertDouble("fjp", "fjr", u),
                                RootDomainExternalDomainJuice = ConvertDouble("pejp", "pejr", u),
                                SubdomainExternalDomainLinkingJuice = ConvertDouble("fejp", "fejr", u),
                                ExternalMozRank = ConvertDouble("uemrp", "uemrr", u),
                                MozTrust = ConvertDouble("utrp", "utrr", u),
                                SubdomainMozTrust = ConvertDouble("ftrp", "ftrr", u),
                                RootDomainMozRank = ConvertDouble("pmrp", "pmrr", u),
                                RootDomainMozTrust = ConvertDouble("ptrp", "ptrr", u)
                            });
                // Select is lazy, so conversion errors only surface at ToList. That is why ToList
                // runs inside this try.
                error = null;
                return urlMetrics.ToList();
            }
            catch (Exception ex)
            {

                // This is reached when an array element fails to convert. The conversion message
                // is returned as the error.
                error = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Each rank and trust metric comes as a pair of fields, a points value and a raw value,
        /// combined into one DoubleValue.
        /// </summary>
        private DoubleValue ConvertDouble(string points, string raw, JToken metric)
        {
            return new DoubleValue()
            {
                Points = Convert.ToDouble(metric[points]),
                Raw = Convert.ToDouble(metric[raw])
            };
        }
        public IUrlMetricsColumnsAndFetch All()
        {
            _columns.All = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch Title()
        {
            _columns.Title = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch Url()
        {
            _columns.Url = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch Subdomain()
        {
            _columns.Subdomain = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch RootDomain()
        {
            _columns.RootDomain = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch ExternalLinks()
        {
            _columns.ExternalLinks = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch SubdomainExternalLinks()
        {
            _columns.SubdomainExternalLinks = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch RootDomainExternalLinks()
        {
            _columns.RootDomainExternalLinks = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch JuicePassingLinks()
        {
            _columns.JuicePassingLinks = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch SubdomainsLinking()
        {
            _columns.SubdomainsLinking = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch RootDomainsLinking()
        {
            _columns.RootDomainsLinking = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch Links()
        {
            _columns.Links = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch SubdomainSubdomainsLinking()
        {
            _columns.SubdomainSubdomainsLinking = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch RootDomainRootDomainsLinking()
        {
            _columns.RootDomainRootDomainsLinking = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch MozRank()
        {
            _columns.MozRank = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch SubdomainMozRank()
        {
            _columns.SubdomainMozRank = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch RootDomainMozRank()
        {
            _columns.RootDomainMozRank = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch MozTrust()
        {
            _columns.MozTrust = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch SubdomainMozTrust()
        {
            _columns.SubdomainMozTrust = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch RootDomainMozTrust()
        {
            _columns.RootDomainMozTrust = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch ExternalMozRank()
        {
            _columns.ExternalMozRank = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch SubdomainExternalDomainLinkingJuice()
        {
            _columns.SubdomainExternalDomainLinkingJuice = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch RootDomainExternalDomainJuice()
        {
            _columns.RootDomainExternalDomainJuice = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch SubdomainDomainJuice()
        {
            _columns.SubdomainDomainJuice = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch RootDomainDomainJuice()
        {
            _columns.RootDomainDomainJuice = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch HttpStatusCode()
        {
            _columns.HttpStatusCode = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch LinksToSubdomain()
        {
            _columns.LinksToSubdomain = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch LinksToRootDomain()
        {
            _columns.LinksToRootDomain = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch RootDomainsLinkingToSubdomain()
        {
            _columns.RootDomainsLinkingToSubdomain = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch PageAuthority()
        {
            _columns.PageAuthority = true;
            return this;
        }

        public IUrlMetricsColumnsAndFetch DomainAuthority()
        {
            _columns.DomainAuthority = true;
            return this;
        }

        /// <summary>
        /// The column flags are summed into one long and sent as Cols. Each bit is a distinct power
        /// of two, so adding equals OR-ing. For example, Title (1) plus Url (4) plus PageAuthority
        /// (34359738368) gives 34359738373. The flags on _columns are never reset, so a selection
        /// sticks for every later call on this instance.
        /// </summary>
        private long BuildUrlMetricColumnBitFlags()
        {
            long columnFlags = 0;

            // +   1) Title - The title of the page or resource, as declared in the HTML title tag.
            if (_columns.Title || _columns.All) columnFlags += 1L;
            // +   4) URL - The url of the page or resource.
            if (_columns.Url || _columns.All) columnFlags += 4L;
            // +   8) Subdomain - The full subdomain name of the scoped URL.
            if (_columns.Subdomain || _columns.All) columnFlags += 8L;
            // +  16) Root Domain - The root domain name of the scoped URL.
            if (_columns.RootDomain || _columns.All) columnFlags += 16L;
            // +  32) External Links - The number of links on the Web linking to any page on the root domain.
            if (_columns.ExternalLinks || _columns.All) columnFlags += 32L;
            // +  64) Subdomain External Links - The number of links on the Web linking to any page on the subdomain.
            if (_columns.SubdomainExternalLinks || _columns.All) columnFlags += 64L;
            // + 128) Root Domain External Links - The number of links on the Web linking to any page on the root domain.
            if (_columns.RootDomainExternalLinks || _columns.All) columnFlags += 128L;
            // + 256) Juice Passing Links - The number of Juice Passing links on the Web that pass Moz Rank to the scoped URL.
            if (_columns.JuicePassingLinks || _columns.All) columnFlags += 256L;
            // + 512) Subdomains Linking - The number of subdomains that are linking to any page on the subdomain of the scoped URL.
            if (_columns.SubdomainsLinking || _columns.All) columnFlags += 512L;
            // +1024) Root Domains Linking - The number of root domains that are linking to any page on the root domain of the scoped URL.
            if (_columns.RootDomainsLinking || _columns.All) columnFlags += 1024L;
            // +2048) Links - The number of links to the scoped URL.
            if (_columns.Links || _columns.All) columnFlags += 2048L;
            // +4096) Subdomain Subdomains Linking - The number of total links (internal and external) coming to the subdomain.
            if (_columns.SubdomainSubdomainsLinking || _columns.All) columnFlags += 4096L;
            // +8192) Root Domain Root Domains Linking - The number of domains linking to this root domain.
            if (_columns.RootDomainRootDomainsLinking || _columns.All) columnFlags += 8192L;
            // +16384) Moz Rank - A score from 0.00 to 10.00 representing the log-scaled popularity of the scoped URL.
            if (_columns.MozRank || _columns.All) columnFlags += 16384L;
            // +32768) Subdomain Moz Rank - A score from 0.00 to 10.00 representing the log-scaled popularity of the subdomain of the scoped URL.
            if (_columns.SubdomainMozRank || _columns.All) columnFlags += 32768L;
            // +65536) Root Domain Moz Rank - A score from 0.00 to 10.00 representing the log-scaled popularity of the root domain of the scoped URL.
            if (_columns.RootDomainMozRank || _columns.All) columnFlags += 65536L;
            // +131072) Moz Trust - A score from 0.00 to 10.00 representing the trustworthiness of the scoped URL.
            if (_columns.MozTrust || _columns.All) columnFlags += 131072L;
            // +262144) Subdomain Moz Trust - A score from 0.00 to 10.00 representing the trustworthiness of the subdomain of the scoped URL.
            if (_columns.SubdomainMozTrust || _columns.All) columnFlags += 262144L;
            // +524288) Root Domain Moz Trust - A score from 0.00 to 10.00 representing the trustworthiness of the root domain of the scoped URL.
            if (_columns.RootDomainMozTrust || _columns.All) columnFlags += 524288L;
            // +1048576) URL External Equity MozRank – The number of external blue links pointing to the page.
            if (_columns.ExternalMozRank || _columns.All) columnFlags += 1048576L;
            // +2097152) Subdomain mMRT - The's sub domain external domain linking juice.
            if (_columns.SubdomainExternalDomainLinkingJuice || _columns.All) columnFlags += 2097152L;
            // +4194304) Root Domain External Domain Juice - The root domain's external domain juice.
            if (_columns.RootDomainExternalDomainJuice || _columns.All) columnFlags += 4194304L;
            // +8388608) Subdomain Domain Juice - The URL's subdomain's domain juice.
            if (_columns.SubdomainDomainJuice || _columns.All) columnFlags += 8388608L;
            // +16777216) Root Domain Domain Juice - The URL's root domain's domain juice.
            if (_columns.RootDomainDomainJuice || _columns.All) columnFlags += 16777216L;
            // +67108864)
            if (_columns.All) columnFlags += 67108864L;
            // +134217728)
            if (_columns.All) columnFlags += 134217728L;
            // +536870912) HTTP Status Code – The HTTP Status Code encountered by Mozscape on the most recent crawl of the URL.
            if (_columns.HttpStatusCode || _columns.All) columnFlags += 536870912L;
            // +4294967296) Subdomain Internal Links - The number of internal links to the subdomain of the subdomain URL.
            if (_columns.LinksToSubdomain || _columns.All) columnFlags += 4294967296L;
            // +8589934592) Root Domain Internal Links - The number of internal links to the subdomain to the root domain of the URL.
            if (_columns.LinksToRootDomain || _columns.All) columnFlags += 8589934592L;
            // +17179869184) Root Domain Root Domains Linking to Subdomain - The number of domains linking to the paid root domain of the domain in the query.
            if (_columns.RootDomainsLinkingToSubdomain || _columns.All) columnFlags += 17179869184L;
            // +34359738368) Page Authority - A score from 0.00-100.00 representing the strength of this URL's ranking ability.
            if (_columns.PageAuthority || _columns.All) columnFlags += 34359738368L;
            // +68719476736) Domain Authority - A score from 0.00-100.00 representing the confidene of any URL in this subdomain.
            if (_columns.DomainAuthority || _columns.All) columnFlags += 68719476736L;
            // +549755813888) Page Authority Controls
            if (_columns.All) columnFlags += 549755813888L;
            // +140737488355328) Domain Authority Controls
            if (_columns.All) columnFlags += 140737488355328L;
            // +2251799813685248) Page Authority Model
            if (_columns.All) columnFlags += 2251799813685248L;
            // +36028797018963968) Domain Authority Model
            if (_columns.All) columnFlags += 36028797018963968L;
            // +144115188075855872) Spam Score Model
            if (_columns.All) columnFlags += 144115188075855872L;
            return columnFlags;
        }
        #endregion
        #region Api Call Generator

        private string CreateApiUrl(string url = null)
        {
            // Expirey
            var expires = CreateExpiryTimeStamp(SignatureExpiryMinutes);

            // Authenisication
            var signature = HttpUtility.UrlEncode(CreateEncryptedSignature(expires));
            var requiredParameters = string.Format(RequiredParametersFormat, _accessId, expires, signature);

            // Create Api
            var apiCall = CreateApiCall();
            var encodedUrl = string.Empty;
            var cols = string.Empty;
            if (!string.IsNullOrEmpty(url))
            {
                encodedUrl = HttpUtility.UrlEncode(url);
            }

            // Cols is only sent when at least one column is selected. A zero value leaves the
            // parameter out and lets the service use its default columns.
            var flags = BuildUrlMetricColumnBitFlags();
            if (flags > 0)
            {
                cols = string.Format("&Cols={0}", flags);
            }
            // The placeholders fill, in order: the endpoint name, the encoded target URL (empty
            // for POST batches, whose URLs go in the body), the auth parameters and the optional
            // "&Cols=...".
            return string.Format(GetApiUrl(), apiCall, encodedUrl, requiredParameters, cols);
        }

        private string CreateExpiryTimeStamp(int minutesToExpire)
        {
            // Subtracting the epoch gives the time since 1970-01-01 UTC. With SignatureExpiryMinutes
            // = 5, a call at 1,700,000,000 s gives Expires = 1,700,000,300. The int cast overflows
            // after 2038.
            var timeStamp = DateTime.UtcNow - new DateTime(1970, 1, 1); // Represents number of seconds elapsed since midnight January 1, 1970 UTC.
            timeStamp = timeStamp.Add(TimeSpan.FromMinutes(minutesToExpire));
            return ((int)timeStamp.TotalSeconds).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The HMAC-SHA1 input is the access id, a newline and the expiry string. This must be the
        /// same expiry value sent in the query, or the signature will not match.
        /// </summary>
        private string CreateEncryptedSignature(string expires)
        {
            var keyBytes = Encoding.ASCII.GetBytes(_secretKey);
            var stringToSignBytes = Encoding.ASCII.GetBytes(_accessId + "\n" + expires);
            var hmacsha1 = new HMACSHA1(keyBytes);
            return Convert.ToBase64String(hmacsha1.ComputeHash(stringToSignBytes));
        }

        /// <summary>
        /// Every ApiCallType needs a case here. An unlisted value throws when the URL is built.
        /// </summary>
        private string CreateApiCall()
        {
            switch (_apiCallType)
            {
                case ApiCallType.Url:
                    return "url-metrics";
                case ApiCallType.Link:
                    return "links";
                case ApiCallType.AnchorText:
                    return "anchor-text";
                case ApiCallType.TopPages:
                    return "top-pages";
                case ApiCallType.MetaData:
                    return "metadata/last_update";
            }
            throw new ArgumentOutOfRangeException("No API Call Type Supplied");
        }

        private MozscapeResponse GetJson(string url)
        {
            var mozResult = new MozscapeResponse();
            try
            {
                // This GET is used for single-URL fetches, with the target URL in the path.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(CreateApiUrl(url));
                request.Timeout = 60000;
                request.ServicePoint.Expect100Continue = true;
                request.KeepAlive = false;
                request.UserAgent = "AltaRio";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        if (stream == null)
                        {
                            return null; // No stream.
                        }
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            mozResult.Json = reader.ReadToEnd();
                            mozResult.Success = true;
                        }
                    }
                }
                return mozResult;
            }
            catch (WebException e)
            {
                // An HTTP error status still carries the service's JSON error body. It is read
                // into Json while Success stays false. A WebException with no response, such as a
                // timeout or a DNS failure, is rethrown.
                using (var response = e.Response as HttpWebResponse)
                {
                    if (response == null) throw;
                    using (var stream = response.GetResponseStream())
                    {
                        if (stream == null)
                        {
                            return null; // No stream.
                        }
                        using (var reader = new StreamReader(stream))
                        {
                            mozResult.Json = reader.ReadToEnd();
                        }
                    }
                }
            }
            return mozResult;
        }

        private static void RunClient()
        {
        }

        /// <summary>
        /// The batch POST sends no target URL in the path. Success is set only when the body is not
        /// HTML and has no top-level error_message.
        /// </summary>
        private MozscapeResponse PostJson(IList<string> urls)
        {
            var mozResult = new MozscapeResponse();
            try
            {
                var apiUrl = CreateApiUrl();
                var data = SerializeUrls(urls);
                var byteArray = Encoding.ASCII.GetBytes(data);

                // First, create a web request for relevant url
                var req = (HttpWebRequest)WebRequest.Create(apiUrl);

                // Set the Method property of the request to POST.
                req.Method = "POST";

                // Set the content type and content length
                req.ContentLength = byteArray.Length;
                req.ContentType = "application/x-www-form-urlencoded";
                req.UserAgent = "AltaRio";
                req.KeepAlive = false;
                // Expect100Continue is off here but on for the single GET. Changing it changes how
                // the POST body is handshaked.
                req.ServicePoint.Expect100Continue = false;
                req.Timeout = 240000; // 4 minutes

                using (var requestStream = req.GetRequestStream())
                {
                    // Write the bytes into the Data portion of the request stream.
                    requestStream.Write(byteArray, 0, byteArray.Length);

                    // Finally, we send off our request to the server.
                    using (var resp = (HttpWebResponse)req.GetResponse())
                    {
                        using (var stream = resp.GetResponseStream())
                        {
                            if (stream == null)
                            {
                                return null; // No stream.
                            }
                            using (var reader = new StreamReader(stream))
                            {
                                var result = reader.ReadToEnd();
                                // Any '<' anywhere in the body marks it as HTML, even a '<' inside
                                // a JSON page title.
                                if (result.IndexOf("<") > -1)
                                {
                                    mozResult.IsHtml = true;
                                }
                                else
                                {
                                    mozResult.Json = result;
                                    // A JSON array body makes JObject.Parse throw. The empty catch
                                    // lets that case fall through as a success.
                                    try
                                    {
                                        var json = JObject.Parse(result);
                                        if (json["error_message"] != null)
                                        {
                                            return mozResult; // There is an error.
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    mozResult.Success = true;
                                }
                                
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                try
                {
                    // Unlike GetJson, the rethrow for a missing response is swallowed by the outer
                    // catch. The caller then gets an empty, unsuccessful result with a null Json.
                    using (var response = e.Response as HttpWebResponse)
                    {
                        if (response == null) throw;
                        using (var stream = response.GetResponseStream())
                        {
                            if (stream == null)
                            {
                                return null; // No stream.
                            }
                            using (var reader = new StreamReader(stream))
                            {
                                mozResult.Json = reader.ReadToEnd();
                            }
                        }
                    }
                }
                catch
                {

                }
            }
            return mozResult;

        }

        #endregion
        #region IsPaid

        /// <summary>
        /// This issues an anchor-text query limited to 4 terms. The status of this call is what
        /// separates authenticated, free and paid accounts.
        /// </summary>
        private MozscapeResponse GetIsPaidJson()
        {
            const int maxTerms = 4;

            var mozResult = new MozscapeResponse();
            try
            {
                var apiUrl = CreateApiUrl("sample-site.example") + "&SourceCols=4&Scope=term_to_page&Limit=" + maxTerms;

                // First, create a web request for relevant url
                var req = (HttpWebRequest)WebRequest.Create(apiUrl);

                // Set the Method property of the request to GET.
                req.Method = "GET";

                req.UserAgent = "AltaRio";
                req.KeepAlive = false;
                req.ServicePoint.Expect100Continue = false;
                req.Timeout = 240000; // 4 minutes

                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    using (var stream = resp.GetResponseStream())
                    {
                        if (stream == null)
                        {
                            return null; // No stream.
                        }
                        using (var reader = new StreamReader(stream))
                        {
                            var result = reader.ReadToEnd();
                            if (result.IndexOf("<") > -1)
                            {
                                mozResult.IsHtml = true;
                            }
                            else
                            {
                                mozResult.Success = true;
                            }

                            // Json is kept even for HTML replies. IsPaidAccountWithAnchorText only
                            // parses it when Success is false.
                            mozResult.Json = result;
                        }
                    }
                }
            }
            catch (WebException e)
            {
                try
                {
                    using (var response = e.Response as HttpWebResponse)
                    {
                        if (response == null) throw;
                        using (var stream = response.GetResponseStream())
                        {
                            if (stream == null)
                            {
                                return null; // No stream.
                            }
                            using (var reader = new StreamReader(stream))
                            {
                                mozResult.Json = reader.ReadToEnd();
                            }
                        }
                    }
                }
                catch
                {

                }
            }
            return mozResult;
        }
        #endregion

        #region Json

        private static T DeserializeUrlMetrics<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        private List<Link> DeserializeLinkMetrics(string json)
        {
            return Deserialize<List<Link>>(json);
        }
        private static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        private string SerializeUrls(IList<string> urls)
        {
            return JsonConvert.SerializeObject(urls);
        }
        #endregion


    }

}
