using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace AltaRio.Core.ThirdPartyMetrics
{
	public partial class AhrefsClient
	{
        private readonly string _accessToken;

        private const string TestUrl = "https://apiv2.ahrefs.com?token={0}&from=subscription_info&target=ahrefs.com&mode=domain&output=json";
        private const string MetricsUrl = "https://apiv2.ahrefs.com/?token={0}&target={1}&limit=1&from=metrics_extended&mode=exact&output=json";
        private const string RankUrl = "https://apiv2.ahrefs.com/?token={0}&target={1}&limit=1&from=ahrefs_rank&mode=exact&output=json";
        private const string RankDomain = "https://apiv2.ahrefs.com/?token={0}&target={1}&limit=1&from=domain_rating&mode={2}&output=json";
        private const string MetricsDomain = "https://apiv2.ahrefs.com/?token={0}&target={1}&limit=1&from=metrics_extended&mode={2}&output=json";

        private bool Error { get; set; }
        private string ErrorMessage { get; set; }

        public AhrefsClient(string accessToken)
		{
		    _accessToken = accessToken;
        }

        /// <summary>
        /// Returns false when the subscription query reports zero rows left or answers without an
        /// info object (the error form); a null response counts as a pass. The host argument is not
        /// used, so the quota check always targets the fixed domain in TestUrl.
        /// </summary>
        public bool Test(string host, out string error)
        {
            dynamic stats = Get(string.Format(TestUrl, _accessToken));

            error = string.Empty;
            if (stats != null && (stats.info == null || stats.info.rows_left == 0))
            {
                // The stats null check here repeats the outer condition. When no error text is
                // present, error stays empty even though the result is false.
                if (stats != null && stats.error != null)
                    error = (string) stats.error;

                return false;
            }

            return true;
        }

        public string SubscriptionInfo(out string error)
        {
            dynamic stats = Get(string.Format(TestUrl, _accessToken));

            error = string.Empty;
            if (stats != null && (stats.info == null || stats.info.rows_left == 0))
            {
                if (stats != null && stats.error != null)
                    error = (string)stats.error;

                return "0";
            }

            // Reached with a null stats when Get returns nothing, so the dynamic access throws
            // instead of returning "0".
            return (string) stats.info.rows_left;
        }
    }
}
