/*
 * Looks up a domain's rating through a remote JSON API and stores either the rank or an error text
 * on the given Domain. The client-wide Error flag and ErrorMessage persist across calls, so once a
 * fatal reply is seen, later calls copy that message without sending a request.
 */
using System;
using System.Net;
using System.Web;
using Newtonsoft.Json;

namespace AltaRio.Core.ThirdPartyMetrics
{
    public partial class AhrefsClient
    {
        internal void AhrefsRank(Domain domain, string scheme, string mode)
        {
            if (Error)
            {
                domain.AhrefsError = ErrorMessage;
                return;
            }

            string target;

            // Any other scheme value, null included, sends only the host, for example
            // "example.com".
            if (scheme == "https")
            {
                target = "https://" + domain.Uri.Host;
            }
            else if (scheme == "http")
            {
                target = "http://" + domain.Uri.Host;
            }
            else
            {
                target = domain.Uri.Host;
            }

            var result = Get(string.Format(RankDomain, _accessToken, HttpUtility.UrlEncode(target), mode));

            if (result?.domain?.domain_rating == null)
            {
                if (result?.error != null)
                {
                    domain.AhrefsError = result.error;

                    // Only these three replies set the shared flag; any other error marks just
                    // this domain.
                    if (domain.AhrefsError == "no credit" || domain.AhrefsError == "invalid token" || domain.AhrefsError == "internal error")
                    {
                        ErrorMessage = result.error;
                        Error = true;
                        return;
                    }
                }
                else
                {
                    domain.AhrefsError = "No results returned";
                }
                return;
            }

            domain.AhrefsRank = result?.domain.domain_rating ?? 0;
        }

        /// <summary>
        /// Downloads the reply as text and parses it into an untyped JSON value that callers read
        /// by member name.
        /// </summary>
        private static dynamic Get(string url)
        {
            using (var wc = new WebClient())
            {
                return JsonConvert.DeserializeObject(wc.DownloadString(url));
            }
        }
    }
}
