/*
 * Queries the Copyscape web API with blocking WebClient GET requests and reads the XML replies
 * with XPath. Request URLs are built from format templates with URL-encoded credentials.
 * SubscriptionInfo reports the remaining account balance. Check runs a content search for a Url
 * and writes the match count and results link back onto that object. Network and XML parse
 * failures are not caught, so they reach the caller as exceptions rather than through the error
 * output.
 */
using System;
using System.Net;
using System.Xml;
using System.Web;
using AltaRio.Core.ThirdPartyMetrics;

namespace AltaRio.Core.ThirdPartyMetrics
{
    public class CopyscapeClient
    {
        private readonly string _username;
        private readonly string _apiKey;

        /// <summary>
        /// Placeholders in order: username, key, operation, query text.
        /// </summary>
        private static readonly string CopyscapeApiUrlCheck =
            "https://www.copyscape.com/api/?u={0}&k={1}&o={2}&q={3}";

        private static readonly string CopyscapeApiSubscriptionCheck =
            "https://www.copyscape.com/api/?u={0}&k={1}&o=balance&f=xml";

        /// <summary>
        /// HttpEncoder.Current is static, so creating any instance changes the encoder used by
        /// every HttpUtility caller in the process.
        /// </summary>
        public CopyscapeClient(string username, string apiKey)
        {
            _apiKey = apiKey;
            _username = username;

            // https://github.com/aspnet/AspNetWebStack/blob/c091b6a9cdc50a2beef6ebf2b3ae835acb6e5ed0/src/System.Web.Mvc/Html/Resources/ResourceHelpers.cs
            System.Web.Util.HttpEncoder.Current = System.Web.Util.HttpEncoder.Default;
        }

        /// <summary>
        /// Returns "0" and fills error when no remaining value is found; otherwise it returns a
        /// dollar sign before the balance, e.g. value 12.50 and total 250 give "$12.50 (250 URLs)".
        /// </summary>
        public string SubscriptionInfo(out string error)
        {
            error = string.Empty;

            using (WebClient client = new WebClient())
            {
                string requestUrl = string.Format(CopyscapeApiSubscriptionCheck,
                    HttpUtility.UrlEncode(_username), HttpUtility.UrlEncode(_apiKey));

                string responseXml = client.DownloadString(requestUrl);

                XmlDocument responseDocument = new XmlDocument();
                responseDocument.LoadXml(responseXml);

                // The "//" steps match these elements at any depth, not only as direct children.
                XmlNode subscriptionNode = responseDocument.DocumentElement?.SelectSingleNode("//remaining//value");

                if (subscriptionNode == null)
                {
                    subscriptionNode = responseDocument.DocumentElement?.SelectSingleNode("//response//error");

                    if (subscriptionNode != null)
                    {
                        error = subscriptionNode.InnerText;
                    } else
                    {
                        error = "No error message available.";
                    }


                    return "0";
                }
                else
                {
                    // If total is absent the count prints empty, e.g. "$12.50 ( URLs)".
                    XmlNode counterNode = responseDocument.DocumentElement.SelectSingleNode("//remaining//total");
                    return $"${subscriptionNode.InnerText} ({counterNode?.InnerText} URLs)";
                }
            }
        }

        /// <summary>
        /// Mutates url in place and returns nothing; a reply without the expected elements leaves
        /// its fields untouched.
        /// </summary>
        internal void Check(Url url)
        {
            using (WebClient client = new WebClient())
            {
                string requestUrl = string.Format(CopyscapeApiUrlCheck, HttpUtility.UrlEncode(_username),
                    HttpUtility.UrlEncode(_apiKey), HttpUtility.UrlEncode("csearch"),
                    HttpUtility.UrlEncode(url.Uri.ToString()));

                string responseXml = client.DownloadString(requestUrl);
                
                XmlDocument responseDocument = new XmlDocument();
                responseDocument.LoadXml(responseXml);

                XmlNode urlCountNode = responseDocument.DocumentElement?.SelectSingleNode("//response//count");

                if (urlCountNode == null)
                {
                    // On an API error the message text goes into CopyscapeUrl, so that field holds
                    // either a results link or an error message.
                    urlCountNode = responseDocument.DocumentElement?.SelectSingleNode("//response//error");

                    if (urlCountNode == null)
                    {
                        return;
                    }

                    url.CopyscapeUrl = urlCountNode.InnerText;
                    return;
                }

                int urlCount;
                // An unparsable count leaves urlCount at 0, which is treated as no matches.
                int.TryParse(urlCountNode.InnerText, out urlCount);

                // Zero matches leave both CopyscapeResults and CopyscapeUrl unset.
                if (urlCount == 0)
                {
                    return;
                }

                url.CopyscapeResults = urlCount;

                urlCountNode = responseDocument.DocumentElement.SelectSingleNode("//response//allviewurl");
                if (urlCountNode == null)
                {
                    return;
                }

                url.CopyscapeUrl = urlCountNode.InnerText;
            }
        }
    }
}
