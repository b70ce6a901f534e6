using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json.Linq;

namespace AltaRio.Core.Google
{
    /// <summary>
    /// Reads a page's search queries from the Search Console API (searchAnalytics.query), signed
    /// in as the service account of the settings AnalyticsEmailAccount and
    /// AnalyticsCertificateFilePath (the account must be a user of the Search Console property).
    /// </summary>
    public class GoogleWebmasterTools
    {
        private const string Scope = "https://www.googleapis.com/auth/webmasters.readonly";
        private const string ApiUrl = "https://www.googleapis.com/webmasters/v3/sites/";
        private static readonly string[] Ordinals = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten" };

        private readonly Func<string> _accessToken;

        public GoogleWebmasterTools(string emailAccount, string certificateFilePath)
            : this(GoogleApi.ServiceAccountToken(emailAccount, certificateFilePath, Scope))
        {
        }

        /// <summary>Starts behind the token step: accessToken gives the token to send.</summary>
        internal GoogleWebmasterTools(Func<string> accessToken)
        {
            _accessToken = accessToken;
        }

        /// <summary>
        /// Fills the Url's SearchAnalytics figures from the queries that led to its page between
        /// the dates: the number of queries, their total clicks and impressions, their average CTR
        /// (in per cent) and position, and the ten queries with the most clicks. device "All" and
        /// country "all" (else an ISO 3166-1 alpha-3 code) filter nothing. machineId goes to Google
        /// as quotaUser. A failure throws.
        /// </summary>
        public void Fetch(string machineId, Url url, string siteUrl, DateTime from, DateTime to, string device, string country)
        {
            var filters = new JArray { Filter("page", url.Uri.AbsoluteUri) };
            if (!string.IsNullOrEmpty(device) && !device.Equals("All", StringComparison.OrdinalIgnoreCase))
                filters.Add(Filter("device", device.ToUpperInvariant()));
            if (!string.IsNullOrEmpty(country) && !country.Equals("all", StringComparison.OrdinalIgnoreCase))
                filters.Add(Filter("country", country.ToLowerInvariant()));

            var query = new JObject
            {
                ["startDate"] = from.ToString("yyyy-MM-dd"),
                ["endDate"] = to.ToString("yyyy-MM-dd"),
                ["dimensions"] = new JArray("query"),
                ["dimensionFilterGroups"] = new JArray(new JObject { ["filters"] = filters }),
                ["rowLimit"] = 25000
            };
            var address = ApiUrl + Uri.EscapeDataString(siteUrl) + "/searchAnalytics/query";
            if (!string.IsNullOrEmpty(machineId))
                address += "?quotaUser=" + HttpUtility.UrlEncode(machineId);

            var reply = GoogleApi.Send(address, _accessToken(), query.ToString());
            var rows = (reply["rows"] ?? new JArray())
                .OrderByDescending(r => (double)r["clicks"]).ThenByDescending(r => (double)r["impressions"]).ToList();

            url.SearchAnalyticsKeywordCount = rows.Count;
            if (rows.Count == 0)
                return;
            url.SearchAnalyticsClicks = rows.Sum(r => (double)r["clicks"]);
            url.SearchAnalyticsImpressions = rows.Sum(r => (double)r["impressions"]);
            url.SearchAnalyticsAverageCtr = rows.Average(r => (double)r["ctr"]) * 100;
            url.SearchAnalyticsAveragePosition = rows.Average(r => (double)r["position"]);

            // The keyword fields are named SearchAnalyticsKeyword{One..Ten} and that name followed
            // by Clicks, Impressions, Ctr and Position.
            for (var i = 0; i < rows.Count && i < Ordinals.Length; i++)
            {
                var name = "SearchAnalyticsKeyword" + Ordinals[i];
                var row = rows[i];
                Set(url, name, (string)row["keys"][0]);
                Set(url, name + "Clicks", (double?)row["clicks"]);
                Set(url, name + "Impressions", (double?)row["impressions"]);
                Set(url, name + "Ctr", (double?)row["ctr"] * 100);
                Set(url, name + "Position", (double?)row["position"]);
            }
        }

        private static JObject Filter(string dimension, string expression)
        {
            return new JObject { ["dimension"] = dimension, ["operator"] = "equals", ["expression"] = expression };
        }

        private static void Set(Url url, string property, object value)
        {
            typeof(Url).GetProperty(property).SetValue(url, value);
        }
    }
}
