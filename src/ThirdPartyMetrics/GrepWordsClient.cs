/*
 * Looks up keyword metrics for a list of Url records from a remote service and writes the results
 * back onto those records. Get gathers each Url's ten keyword properties into _keywordResults with
 * trimmed text as the key and null as a placeholder, then sends those keys to Fetch in batches of
 * up to 5000. Fetch posts each batch as JSON and stores every returned KeywordResult back into the
 * same dictionary. Get then copies each non-null result onto the matching Url properties. Get
 * polls Cancel between keywords and between Urls, and sets Finished only when it runs to the end.
 */
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using AltaRio.Apis.Core.Entities;
using AltaRio.Apis.Core.Requests;
using AltaRio.Apis.Core.Responses;
using System;

namespace AltaRio.Core.ThirdPartyMetrics
{
    public class GrepWordsClient
    {
        /// <summary>
        /// Every batch is POSTed to this one endpoint; there is no per-location or per-call
        /// endpoint.
        /// </summary>
        private const string FetchApiEndPoint = "https://auth.metrics-service.example/GrepWords/Fetch";

        /// <summary>
        /// Shared between Get, AddKeyword and Fetch for a single run: a key maps to null until a
        /// fetched result replaces it. Get builds a new instance on each call, so results never
        /// carry over between runs.
        /// </summary>
        private Dictionary<string, KeywordResult> _keywordResults;

        /// <summary>
        /// Sent unchanged as the "serial" header on every fetch request.
        /// </summary>
        private readonly string _serialNumber;

        /// <summary>
        /// Sent unchanged as the "machineId" header on every fetch request.
        /// </summary>
        private readonly string _machineId;

        /// <summary>
        /// Polled by Get before each keyword is batched, before the final fetch and before each Url
        /// is updated. It is not checked inside Fetch, so a request already in progress runs to
        /// completion first.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Set to true only at the very end of Get; a cancelled run returns early and leaves it
        /// unchanged.
        /// </summary>
        public bool Finished { get; set; }

        public GrepWordsClient(string serialNumber, string machineId)
        {
            _serialNumber = serialNumber;
            _machineId = machineId;
        }

        /// <summary>
        /// Runs in three phases: collect unique keywords, fetch them in batches, then copy metrics
        /// onto the Urls. Fetch failures surface as exceptions from this method. A cancelled run
        /// can leave some Urls updated and others not.
        /// </summary>
        public void Get(List<Url> urls, string location)
        {
            string loc = string.Empty;
            // Turns a three-letter country code into the location string sent with each batch. For
            // example, "GBR" becomes "United_Kingdom". A null location also reaches the default
            // branch, since a C# switch on a null string matches no case.
            switch (location)
            {
                case "ARG":
                    loc = "Argentina";
                    break;
                case "AUS":
                    loc = "Australia";
                    break;
                case "BRA":
                    loc = "Brazil";
                    break;
                case "BGR":
                    loc = "Bulgaria";
                    break;
                case "CAN":
                    loc = "Canada";
                    break;
                case "DNK":
                    loc = "Denmark";
                    break;
                case "FIN":
                    loc = "Finland";
                    break;
                case "FRA":
                    loc = "France";
                    break;
                case "DEU":
                    loc = "Germany";
                    break;
                case "GRC":
                    loc = "Greece";
                    break;
                case "HUN":
                    loc = "Hungary";
                    break;
                case "IND":
                    loc = "India";
                    break;
                case "IRL":
                    loc = "Ireland";
                    break;
                case "ISR":
                    loc = "Israel";
                    break;
                case "ITA":
                    loc = "Italy";
                    break;
                case "JPN":
                    loc = "Japan";
                    break;
                case "MEX":
                    loc = "Mexico";
                    break;
                case "NLD":
                    loc = "Netherlands";
                    break;
                case "NZL":
                    loc = "Newzealand";
                    break;
                case "NOR":
                    loc = "Norway";
                    break;
                case "POL":
                    loc = "Poland";
                    break;
                case "PRT":
                    loc = "Portugal";
                    break;
                case "ROU":
                    loc = "Romania";
                    break;
                case "RUS":
                    loc = "Russia";
                    break;
                case "ZAF":
                    loc = "South_Africa";
                    break;
                case "KOR":
                    loc = "South_Korea";
                    break;
                case "ESP":
                    loc = "Spain";
                    break;
                case "SWE":
                    loc = "Sweden";
                    break;
                case "TUR":
                    loc = "Turkey";
                    break;
                case "GBR":
                    loc = "United_Kingdom";
                    break;
                // Any code not listed, including an empty string, is queried as "United_States".
                default:
                    loc = "United_States";
                    break;
            }

            _keywordResults = new Dictionary<string, KeywordResult>();
            // Up to ten keywords per Url. AddKeyword trims them and drops empty, duplicate and
            // long ones, so a keyword shared by several Urls is queried only once.
            foreach (var url in urls)
            {
                AddKeyword(url.SearchAnalyticsKeywordOne);
                AddKeyword(url.SearchAnalyticsKeywordTwo);
                AddKeyword(url.SearchAnalyticsKeywordThree);
                AddKeyword(url.SearchAnalyticsKeywordFour);
                AddKeyword(url.SearchAnalyticsKeywordFive);
                AddKeyword(url.SearchAnalyticsKeywordSix);
                AddKeyword(url.SearchAnalyticsKeywordSeven);
                AddKeyword(url.SearchAnalyticsKeywordEight);
                AddKeyword(url.SearchAnalyticsKeywordNine);
                AddKeyword(url.SearchAnalyticsKeywordTen);
            }

            // The capacity matches the batch size, so the list never grows. For example, 12,000
            // keys give fetches at the 5,000th and 10,000th keyword, and a final fetch of the
            // remaining 2,000.
            var keywords = new List<string>(5000);
            foreach (var keyword in new List<string>(_keywordResults.Keys))
            {
                if (Cancel)
                {
                    return;
                }

                keywords.Add(keyword);
                // Fetch stores results back into _keywordResults, so the loop walks a copy of
                // its keys.
                if (keywords.Count % 5000 == 0)
                {
                    Fetch(keywords, loc);
                    keywords.Clear();
                }
            }

            if (Cancel)
            {
                return;
            }

            // Sends whatever is left after the last full batch. When the key count is an exact
            // multiple of 5000, or there are no keys at all, this call sends an empty list.
            Fetch(keywords, loc);
            keywords.Clear();
            // Releases the batch buffer before the Url update pass, since it is not needed again.
            keywords = null;

            // Writes the fetched metrics back onto each Url's Ams, Cmp, Cpc and Location
            // properties for all ten keyword slots.
            foreach (var url in urls)
            {
                if (Cancel)
                {
                    return;
                }

                // Lookups trim the property value, as the map holds trimmed keys. Entries still
                // null, meaning the service returned nothing for them, are skipped and keep their
                // previous metrics.
                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordOne))
                {
                    if (_keywordResults.ContainsKey(url.SearchAnalyticsKeywordOne.Trim()))
                    {
                        if (_keywordResults[url.SearchAnalyticsKeywordOne.Trim()] != null)
                        {
                            url.SearchAnalyticsKeywordOneAms = _keywordResults[url.SearchAnalyticsKeywordOne.Trim()].Ams;
                            url.SearchAnalyticsKeywordOneCmp = _keywordResults[url.SearchAnalyticsKeywordOne.Trim()].Cmp;
                            url.SearchAnalyticsKeywordOneCpc = _keywordResults[url.SearchAnalyticsKeywordOne.Trim()].Cpc;
                            url.SearchAnalyticsKeywordOneLocation = _keywordResults[url.SearchAnalyticsKeywordOne.Trim()].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordTwo))
                {
                    if (_keywordResults.ContainsKey(url.SearchAnalyticsKeywordTwo.Trim()))
                    {
                        if (_keywordResults[url.SearchAnalyticsKeywordTwo.Trim()] != null)
                        {
                            url.SearchAnalyticsKeywordTwoAms = _keywordResults[url.SearchAnalyticsKeywordTwo.Trim()].Ams;
                            url.SearchAnalyticsKeywordTwoCmp = _keywordResults[url.SearchAnalyticsKeywordTwo.Trim()].Cmp;
                            url.SearchAnalyticsKeywordTwoCpc = _keywordResults[url.SearchAnalyticsKeywordTwo.Trim()].Cpc;
                            url.SearchAnalyticsKeywordTwoLocation = _keywordResults[url.SearchAnalyticsKeywordTwo.Trim()].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordThree))
                {
                    if (_keywordResults.ContainsKey(url.SearchAnalyticsKeywordThree.Trim()))
                    {
                        if (_keywordResults[url.SearchAnalyticsKeywordThree.Trim()] != null)
                        {
                            url.SearchAnalyticsKeywordThreeAms = _keywordResults[url.SearchAnalyticsKeywordThree.Trim()].Ams;
                            url.SearchAnalyticsKeywordThreeCmp = _keywordResults[url.SearchAnalyticsKeywordThree.Trim()].Cmp;
                            url.SearchAnalyticsKeywordThreeCpc = _keywordResults[url.SearchAnalyticsKeywordThree.Trim()].Cpc;
                            url.SearchAnalyticsKeywordThreeLocation = _keywordResults[url.SearchAnalyticsKeywordThree.Trim()].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordFour))
                {
                    if (_keywordResults.ContainsKey(url.SearchAnalyticsKeywordFour.Trim()))
                    {
                        if (_keywordResults[url.SearchAnalyticsKeywordFour.Trim()] != null)
                        {
                            url.SearchAnalyticsKeywordFourAms = _keywordResults[url.SearchAnalyticsKeywordFour.Trim()].Ams;
                            url.SearchAnalyticsKeywordFourCmp = _keywordResults[url.SearchAnalyticsKeywordFour.Trim()].Cmp;
                            url.SearchAnalyticsKeywordFourCpc = _keywordResults[url.SearchAnalyticsKeywordFour.Trim()].Cpc;
                            url.SearchAnalyticsKeywordFourLocation = _keywordResults[url.SearchAnalyticsKeywordFour.Trim()].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordFive))
                {
                    if (_keywordResults.ContainsKey(url.SearchAnalyticsKeywordFive.Trim()))
                    {
                        if (_keywordResults[url.SearchAnalyticsKeywordFive.Trim()] != null)
                        {
                            url.SearchAnalyticsKeywordFiveAms = _keywordResults[url.SearchAnalyticsKeywordFive.Trim()].Ams;
                            url.SearchAnalyticsKeywordFiveCmp = _keywordResults[url.SearchAnalyticsKeywordFive.Trim()].Cmp;
                            url.SearchAnalyticsKeywordFiveCpc = _keywordResults[url.SearchAnalyticsKeywordFive.Trim()].Cpc;
                            url.SearchAnalyticsKeywordFiveLocation = _keywordResults[url.SearchAnalyticsKeywordFive.Trim()].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordSix))
                {
                    if (_keywordResults.ContainsKey(url.SearchAnalyticsKeywordSix.Trim()))
                    {
                        if (_keywordResults[url.SearchAnalyticsKeywordSix.Trim()] != null)
                        {
                            url.SearchAnalyticsKeywordSixAms = _keywordResults[url.SearchAnalyticsKeywordSix.Trim()].Ams;
                            url.SearchAnalyticsKeywordSixCmp = _keywordResults[url.SearchAnalyticsKeywordSix.Trim()].Cmp;
                            url.SearchAnalyticsKeywordSixCpc = _keywordResults[url.SearchAnalyticsKeywordSix.Trim()].Cpc;
                            url.SearchAnalyticsKeywordSixLocation = _keywordResults[url.SearchAnalyticsKeywordSix.Trim()].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordSeven))
                {
                    if (_keywordResults.ContainsKey(url.SearchAnalyticsKeywordSeven.Trim()))
                    {
                        if (_keywordResults[url.SearchAnalyticsKeywordSeven.Trim()] != null)
                        {
                            url.SearchAnalyticsKeywordSevenAms = _keywordResults[url.SearchAnalyticsKeywordSeven.Trim()].Ams;
                            url.SearchAnalyticsKeywordSevenCmp = _keywordResults[url.SearchAnalyticsKeywordSeven.Trim()].Cmp;
                            url.SearchAnalyticsKeywordSevenCpc = _keywordResults[url.SearchAnalyticsKeywordSeven.Trim()].Cpc;
                            url.SearchAnalyticsKeywordSevenLocation = _keywordResults[url.SearchAnalyticsKeywordSeven.Trim()].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordEight))
                {
                    if (_keywordResults.ContainsKey(url.SearchAnalyticsKeywordEight.Trim()))
                    {
                        if (_keywordResults[url.SearchAnalyticsKeywordEight.Trim()] != null)
                        {
                            url.SearchAnalyticsKeywordEightAms = _keywordResults[url.SearchAnalyticsKeywordEight.Trim()].Ams;
                            url.SearchAnalyticsKeywordEightCmp = _keywordResults[url.SearchAnalyticsKeywordEight.Trim()].Cmp;
                            url.SearchAnalyticsKeywordEightCpc = _keywordResults[url.SearchAnalyticsKeywordEight.Trim()].Cpc;
                            url.SearchAnalyticsKeywordEightLocation = _keywordResults[url.SearchAnalyticsKeywordEight.Trim()].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordNine))
                {
                    if (_keywordResults.ContainsKey(url.SearchAnalyticsKeywordNine.Trim()))
                    {
                        if (_keywordResults[url.SearchAnalyticsKeywordNine.Trim()] != null)
                        {
                            url.SearchAnalyticsKeywordNineAms = _keywordResults[url.SearchAnalyticsKeywordNine.Trim()].Ams;
                            url.SearchAnalyticsKeywordNineCmp = _keywordResults[url.SearchAnalyticsKeywordNine.Trim()].Cmp;
                            url.SearchAnalyticsKeywordNineCpc = _keywordResults[url.SearchAnalyticsKeywordNine.Trim()].Cpc;
                            url.SearchAnalyticsKeywordNineLocation = _keywordResults[url.SearchAnalyticsKeywordNine.Trim()].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordTen))
                {
                    if (_keywordResults.ContainsKey(url.SearchAnalyticsKeywordTen.Trim()))
                    {
                        if (_keywordResults[url.SearchAnalyticsKeywordTen.Trim()] != null)
                        {
                            url.SearchAnalyticsKeywordTenAms = _keywordResults[url.SearchAnalyticsKeywordTen.Trim()].Ams;
                            url.SearchAnalyticsKeywordTenCmp = _keywordResults[url.SearchAnalyticsKeywordTen.Trim()].Cmp;
                            url.SearchAnalyticsKeywordTenCpc = _keywordResults[url.SearchAnalyticsKeywordTen.Trim()].Cpc;
                            url.SearchAnalyticsKeywordTenLocation = _keywordResults[url.SearchAnalyticsKeywordTen.Trim()].Location;
                        }
                    }
                }
            }

            // Reached only when no Cancel check fired, so callers can tell a completed run from a
            // cancelled one.
            Finished = true;
        }

        /// <summary>
        /// Sends one batch and merges the reply into _keywordResults. WebClient.UploadData throws
        /// on transport or HTTP error status, and that exception propagates out through Get with no
        /// retry. A JSON body of null deserializes to null and is ignored, so those keywords keep
        /// their null placeholders.
        /// </summary>
        private void Fetch(List<string> keywords, string location)
        {
            string jsonRequest = JsonConvert.SerializeObject(new GrepWordsRequest
            {
                Keywords = keywords,
                Location = location
            });

            // The JSON body is sent as UTF-8 bytes, so non-ASCII keywords pass through intact.
            var requestBytes = Encoding.UTF8.GetBytes(jsonRequest);
            GrepWordsResponse result;
            // A new WebClient is created and disposed for each batch; no connection or header
            // state is kept between calls.
            using (var client = new System.Net.WebClient())
            {
                client.Headers.Add("serial", _serialNumber);
                client.Headers.Add("machineId", _machineId);
                client.Headers.Add("content-type", "application/json");
                // UploadData is synchronous, so this method blocks until the service replies.
                var responseBytes = client.UploadData(FetchApiEndPoint, "POST", requestBytes);
                result = JsonConvert.DeserializeObject<GrepWordsResponse>(Encoding.UTF8.GetString(responseBytes));
            }
            if (result == null)
            {
                return;
            }

            foreach (var res in result.Results.Results)
            {
                // The indexer assignment overwrites an existing placeholder. If the returned
                // keyword does not match any key sent, it adds a new entry, which no Url lookup
                // will then read.
                _keywordResults[res.Keyword] = res;
            }
        }

        /// <summary>
        /// Registers one keyword as a null placeholder for the next fetch. Null or empty values are
        /// ignored, and surrounding whitespace is removed so lookups in Get match.
        /// </summary>
        private void AddKeyword(string keyword)
        {
            if (string.IsNullOrEmpty(keyword))
            {
                return;
            }

            var trimmedKeyword = keyword.Trim();

            // Keeps only phrases of at most four space-separated words, with repeated spaces not
            // counted as words. For example, "red shoes" (2 words) is added, while "best running
            // shoes for men" (5 words) is skipped and its Url properties stay untouched. The
            // ContainsKey check avoids the exception Add would throw on a duplicate.
            if (trimmedKeyword.Split(new char[]
            {' '}, StringSplitOptions.RemoveEmptyEntries).Length < 5 &&
                !_keywordResults.ContainsKey(trimmedKeyword))
            {
                _keywordResults.Add(trimmedKeyword, null);
            }
        }
    }
}
