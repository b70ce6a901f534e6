/*
 * Signs in to two sites of one provider with the same username and password through a single
 * WebScraper, and reads an API key from each site's checker page. For each site it requests the
 * login page, posts the credentials, loads the checker page, then captures the key from a link in
 * that page with a regular expression. It returns null when the login post or the checker page
 * comes back empty. If a key pattern is not found, it returns a response marked Failed that holds
 * any key found before that point.
 */
using System.Collections.Generic;
using AltaRio.Core.Proxies;
using AltaRio.Core.Scrapers;

namespace AltaRio.Core.ThirdPartyMetrics
{
    public class MyAddrClient
    {
        public MyAddrClient()
        {
        }

        /// <summary>
        /// Public entry point; it only forwards to Keys.
        /// </summary>
        public static MyAddrClientResponse GetKeys(string userName, string password)
        {
            return Keys(userName, password);
        }

        private static MyAddrClientResponse Keys(string userName, string password)
        {
            var keysResponse = new MyAddrClientResponse();

            // One scraper instance handles every request in sequence, so both sites are reached
            // through the same client object.
            var scraper = new WebScraper(10000, null);

            var credentials = new Dictionary<string, string>();
            credentials.Add("username", userName);
            credentials.Add("password", password);

            // The result of this request is replaced by the login post right after it; only the
            // post's content is checked.
            var response = scraper.Get("https://whois.my-addr.com/login.php", false, null, false, 1024000, "text/html");

            response = scraper.Post("https://whois.my-addr.com/login.php", null, credentials, true);

            if (string.IsNullOrEmpty(response.Content))
            {
                return null;
            }

            response = scraper.Get("https://whois.my-addr.com/api-checker.php", false, null, false, 1024000, "text/html");

            if (string.IsNullOrEmpty(response.Content))
            {
                return null;
            }

            // Captures the word characters between the API path and the next slash. A link with
            // nothing in that position still matches, which yields an empty key with Success true.
            var whoisKeyRegex = new System.Text.RegularExpressions.Regex("whois.my-addr.com/api_parsed_xml/(\\w*)/",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            var match = whoisKeyRegex.Match(response.Content);

            if (!match.Success)
            {
                // Returns at once without trying the second site, so AlexaKey stays null.
                keysResponse.Failed = true;
                return keysResponse;
            }
            keysResponse.WhoisKey = match.Groups[1].Value;

            // Alexa

            response = scraper.Get("https://alexa-rank.my-addr.com/login.php", false, null, false, 1024000, "text/html");

            // Reuses the same credentials dictionary for the second site's login.
            response = scraper.Post("https://alexa-rank.my-addr.com/login.php", null, credentials, true);

            if (string.IsNullOrEmpty(response.Content))
            {
                return null;
            }

            response = scraper.Get("https://alexa-rank.my-addr.com/api-checker.php", false, null, false, 1024000, "text/html");

            if (string.IsNullOrEmpty(response.Content))
            {
                return null;
            }
            
            var alexaKeyRegex = new System.Text.RegularExpressions.Regex("alexa-rank.my-addr.com/e_api/(\\w*)/",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            match = alexaKeyRegex.Match(response.Content);

            if (!match.Success)
            {
                // At this point WhoisKey is already filled in, so a Failed response can still
                // carry one valid key.
                keysResponse.Failed = true;
                return keysResponse;
            }
            keysResponse.AlexaKey = match.Groups[1].Value;

            return keysResponse;
        }
    }

    /// <summary>
    /// Result of GetKeys. Keys sets Failed, WhoisKey and AlexaKey; it never sets PageRankKey.
    /// </summary>
    public class MyAddrClientResponse
    {
        public bool Failed { get; set; }

        public string PageRankKey { get; set; }

        public string WhoisKey { get; set; }

        public string AlexaKey { get; set; }
    }
}
