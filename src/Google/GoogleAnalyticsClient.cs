using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;
using Google.Apis.Analytics.v3.Data;
using Newtonsoft.Json.Linq;

namespace AltaRio.Core.Google
{
    /// <summary>
    /// Reads page figures from the Google Analytics Core Reporting API (v3) and a view's settings
    /// from its Management API, signed in as the service account of the settings
    /// AnalyticsEmailAccount and AnalyticsCertificateFilePath.
    /// </summary>
    public class GoogleAnalyticsClient
    {
        private const string Scope = "https://www.googleapis.com/auth/analytics.readonly";
        private const string ApiUrl = "https://www.googleapis.com/analytics/v3/";

        /// <summary>The ten metrics asked for (the most one query may hold) and where each goes.</summary>
        private static readonly Dictionary<string, Action<GaResult, decimal?>> Metrics = new Dictionary<string, Action<GaResult, decimal?>>
        {
            { "ga:pageviews", (r, v) => r.PageViews = v },
            { "ga:entrances", (r, v) => r.Entrances = v },
            { "ga:exits", (r, v) => r.Exits = v },
            { "ga:users", (r, v) => r.Users = v },
            { "ga:newUsers", (r, v) => r.NewUsers = v },
            { "ga:bounces", (r, v) => r.Bounces = v },
            { "ga:pageValue", (r, v) => r.PageValue = v },
            { "ga:uniquePageviews", (r, v) => r.UniquePageViews = v },
            { "ga:avgTimeOnPage", (r, v) => r.AvgTimeOnPage = v },
            { "ga:sessions", (r, v) => r.Sessions = v }
        };

        private readonly Func<string> _accessToken;

        public GoogleAnalyticsClient(string emailAccount, string certificateFilePath)
            : this(GoogleApi.ServiceAccountToken(emailAccount, certificateFilePath, Scope))
        {
        }

        /// <summary>Starts behind the token step: accessToken gives the token to send.</summary>
        internal GoogleAnalyticsClient(Func<string> accessToken)
        {
            _accessToken = accessToken;
        }

        /// <summary>
        /// The view (profile) with its default page, or null when it cannot be read for any
        /// reason; this never throws, because DataCollector calls it outside any try.
        /// </summary>
        public Profile GetProfile(string accountId, string propertyId, string profileId)
        {
            try
            {
                var profile = GoogleApi.Send(string.Format("{0}management/accounts/{1}/webproperties/{2}/profiles/{3}", ApiUrl,
                    Uri.EscapeDataString(accountId), Uri.EscapeDataString(propertyId), Uri.EscapeDataString(profileId)), _accessToken());
                return new Profile { DefaultPage = (string)profile["defaultPage"] };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// One page of at most maxResults rows (ga:pagePath with the ten metrics), from the 1-based
        /// startIndex. machineId goes to Google as quotaUser, so each machine has its own quota.
        /// A reply of 429 or 5xx is asked again up to three times (retry counts the tries so far);
        /// any other failure gives no rows and its message in error.
        /// </summary>
        public List<GaResult> FetchAllStatistics(string machineId, int startIndex, int maxResults, string profileId, DateTime from, DateTime to, int retry, out string error, out int totalResults, GaSegments segment)
        {
            error = null;
            totalResults = 0;
            var results = new List<GaResult>();

            var url = string.Format("{0}data/ga?ids=ga:{1}&start-date={2:yyyy-MM-dd}&end-date={3:yyyy-MM-dd}&dimensions=ga:pagePath&metrics={4}&start-index={5}&max-results={6}",
                ApiUrl, HttpUtility.UrlEncode(profileId), from, to, string.Join(",", Metrics.Keys), startIndex, maxResults);
            // Only the built-in segments have ids; an unset segment (0) asks for all sessions.
            if (Enum.IsDefined(typeof(GaSegments), segment))
                url += "&segment=gaid::" + (int)segment;
            if (!string.IsNullOrEmpty(machineId))
                url += "&quotaUser=" + HttpUtility.UrlEncode(machineId);

            JObject reply;
            try
            {
                reply = GoogleApi.Send(url, _accessToken());
            }
            catch (Exception e)
            {
                var status = GoogleApi.Status(e);
                if ((status == 429 || status >= 500) && retry < 3)
                {
                    Thread.Sleep(1000 * (retry + 1));
                    return FetchAllStatistics(machineId, startIndex, maxResults, profileId, from, to, retry + 1, out error, out totalResults, segment);
                }
                error = e.Message;
                return results;
            }

            totalResults = (int?)reply["totalResults"] ?? 0;
            var columns = (reply["columnHeaders"] ?? new JArray()).Select(c => (string)c["name"]).ToList();
            foreach (var row in reply["rows"] ?? new JArray())
            {
                var result = new GaResult { GoogleAnalyticsStatus = "Found" };
                for (var i = 0; i < columns.Count; i++)
                {
                    var value = (string)row[i];
                    if (columns[i] == "ga:pagePath")
                        result.Path = value;
                    else if (Metrics.TryGetValue(columns[i], out var set) && decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                        set(result, number);
                }
                results.Add(result);
            }
            return results;
        }

        /// <summary>The segment's name as the report shows it; an unset segment is all visits.</summary>
        public static string GaSegmentText(GaSegments segment)
        {
            switch (segment)
            {
                case GaSegments.NewVisitors: return "New Visitors";
                case GaSegments.ReturningVisitors: return "Returning Visitors";
                case GaSegments.PaidSearchTraffic: return "Paid Search Traffic";
                case GaSegments.NonPaidSearchTraffic: return "Non-paid Search Traffic";
                case GaSegments.SearchTraffic: return "Search Traffic";
                case GaSegments.DirectTraffic: return "Direct Traffic";
                case GaSegments.ReferralTraffic: return "Referral Traffic";
                case GaSegments.VisitsWithConversions: return "Visits with Conversions";
                case GaSegments.VisitsWithTransactions: return "Visits with Transactions";
                case GaSegments.MobileAndTabletTraffic: return "Mobile and Tablet Traffic";
                case GaSegments.NonBounceVisits: return "Non-bounce Visits";
                case GaSegments.TabletTraffic: return "Tablet Traffic";
                case GaSegments.MobileTraffic: return "Mobile Traffic";
                default: return "All Visits";
            }
        }
    }
}
