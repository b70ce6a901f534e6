using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using AltaRio.Apis.Core.Entities;
using AltaRio.Apis.Core.Requests;
using AltaRio.Apis.Core.Responses;
using System;

namespace AltaRio.Core.ThirdPartyMetrics
{
    /// <summary>
    /// Collects the keywords of a set of pages, fetches metrics for each distinct keyword once, and
    /// copies the results back onto every page that uses that keyword. One instance handles one Get
    /// call at a time, because the keyword map is rebuilt per call.
    /// </summary>
    public class GrepWordsClient
    {
        private const string FetchApiEndPoint = "https://auth.metrics-service.example/GrepWords/Fetch";

        private Dictionary<string, KeywordResult> _keywordsChecker;

        private readonly string _serialNumber;

        private readonly string _machineId;

        /// <summary>
        /// Polled between batches and between pages; setting it makes Get return early, leaving
        /// Finished false and any remaining pages without metrics.
        /// </summary>
        public bool Cancel { get; set; }

        public bool Finished { get; set; }

        public GrepWordsClient(string serialNumber, string machineId)
        {
            _serialNumber = serialNumber;
            _machineId = machineId;
        }

        /// <summary>
        /// Unknown or null country codes fall to the default branch, so a typo silently yields
        /// United States figures rather than an error.
        /// </summary>
        public void Get(List<Url> urls, string location)
        {
            string loc = string.Empty;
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
                    // The spelling and underscores of these names are what the service receives as
                    // the location, so they should not be normalised.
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
                default:
                    loc = "United_States";
                    break;
            }

            // Keys are the trimmed keywords; a null value means the keyword was queued but the
            // service has not answered for it yet.
            _keywordsChecker = new Dictionary<string, KeywordResult>();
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

            // Batches hold at most 5000 keywords. With 12000 distinct keywords, Fetch runs at 5000
            // and 10000 inside the loop and once more with the remaining 2000 below.
            var keywords = new List<string>(5000);
            foreach (var keyword in new List<string>(_keywordsChecker.Keys))
            {
                if (Cancel)
                {
                    return;
                }

                keywords.Add(keyword);
                // Fetch stores results back into _keywordsChecker, so the loop walks a copy of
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

            // Sends the leftover partial batch. When the keyword count is an exact multiple of
            // 5000, or there are no keywords, this posts an empty list.
            Fetch(keywords, loc);
            keywords.Clear();
            keywords = null;

            foreach (var url in urls)
            {
                if (Cancel)
                {
                    return;
                }

                // Lookups use the raw property value while the map holds trimmed keys, so a
                // keyword with surrounding spaces is never matched and keeps its previous metrics.
                // Entries still null, meaning the service returned nothing for them, are skipped
                // the same way.
                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordOne))
                {
                    if (_keywordsChecker.ContainsKey(url.SearchAnalyticsKeywordOne))
                    {
                        if (_keywordsChecker[url.SearchAnalyticsKeywordOne] != null)
                        {
                            url.SearchAnalyticsKeywordOneAms = _keywordsChecker[url.SearchAnalyticsKeywordOne].Ams;
                            url.SearchAnalyticsKeywordOneCmp = _keywordsChecker[url.SearchAnalyticsKeywordOne].Cmp;
                            url.SearchAnalyticsKeywordOneCpc = _keywordsChecker[url.SearchAnalyticsKeywordOne].Cpc;
                            url.SearchAnalyticsKeywordOneLocation = _keywordsChecker[url.SearchAnalyticsKeywordOne].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordTwo))
                {
                    if (_keywordsChecker.ContainsKey(url.SearchAnalyticsKeywordTwo))
                    {
                        if (_keywordsChecker[url.SearchAnalyticsKeywordTwo] != null)
                        {
                            url.SearchAnalyticsKeywordTwoAms = _keywordsChecker[url.SearchAnalyticsKeywordTwo].Ams;
                            url.SearchAnalyticsKeywordTwoCmp = _keywordsChecker[url.SearchAnalyticsKeywordTwo].Cmp;
                            url.SearchAnalyticsKeywordTwoCpc = _keywordsChecker[url.SearchAnalyticsKeywordTwo].Cpc;
                            url.SearchAnalyticsKeywordTwoLocation = _keywordsChecker[url.SearchAnalyticsKeywordTwo].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordThree))
                {
                    if (_keywordsChecker.ContainsKey(url.SearchAnalyticsKeywordThree))
                    {
                        if (_keywordsChecker[url.SearchAnalyticsKeywordThree] != null)
                        {
                            url.SearchAnalyticsKeywordThreeAms = _keywordsChecker[url.SearchAnalyticsKeywordThree].Ams;
                            url.SearchAnalyticsKeywordThreeCmp = _keywordsChecker[url.SearchAnalyticsKeywordThree].Cmp;
                            url.SearchAnalyticsKeywordThreeCpc = _keywordsChecker[url.SearchAnalyticsKeywordThree].Cpc;
                            url.SearchAnalyticsKeywordThreeLocation = _keywordsChecker[url.SearchAnalyticsKeywordThree].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordFour))
                {
                    if (_keywordsChecker.ContainsKey(url.SearchAnalyticsKeywordFour))
                    {
                        if (_keywordsChecker[url.SearchAnalyticsKeywordFour] != null)
                        {
                            url.SearchAnalyticsKeywordFourAms = _keywordsChecker[url.SearchAnalyticsKeywordFour].Ams;
                            url.SearchAnalyticsKeywordFourCmp = _keywordsChecker[url.SearchAnalyticsKeywordFour].Cmp;
                            url.SearchAnalyticsKeywordFourCpc = _keywordsChecker[url.SearchAnalyticsKeywordFour].Cpc;
                            url.SearchAnalyticsKeywordFourLocation = _keywordsChecker[url.SearchAnalyticsKeywordFour].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordFive))
                {
                    if (_keywordsChecker.ContainsKey(url.SearchAnalyticsKeywordFive))
                    {
                        if (_keywordsChecker[url.SearchAnalyticsKeywordFive] != null)
                        {
                            url.SearchAnalyticsKeywordFiveAms = _keywordsChecker[url.SearchAnalyticsKeywordFive].Ams;
                            url.SearchAnalyticsKeywordFiveCmp = _keywordsChecker[url.SearchAnalyticsKeywordFive].Cmp;
                            url.SearchAnalyticsKeywordFiveCpc = _keywordsChecker[url.SearchAnalyticsKeywordFive].Cpc;
                            url.SearchAnalyticsKeywordFiveLocation = _keywordsChecker[url.SearchAnalyticsKeywordFive].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordSix))
                {
                    if (_keywordsChecker.ContainsKey(url.SearchAnalyticsKeywordSix))
                    {
                        if (_keywordsChecker[url.SearchAnalyticsKeywordSix] != null)
                        {
                            url.SearchAnalyticsKeywordSixAms = _keywordsChecker[url.SearchAnalyticsKeywordSix].Ams;
                            url.SearchAnalyticsKeywordSixCmp = _keywordsChecker[url.SearchAnalyticsKeywordSix].Cmp;
                            url.SearchAnalyticsKeywordSixCpc = _keywordsChecker[url.SearchAnalyticsKeywordSix].Cpc;
                            url.SearchAnalyticsKeywordSixLocation = _keywordsChecker[url.SearchAnalyticsKeywordSix].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordSeven))
                {
                    if (_keywordsChecker.ContainsKey(url.SearchAnalyticsKeywordSeven))
                    {
                        if (_keywordsChecker[url.SearchAnalyticsKeywordSeven] != null)
                        {
                            url.SearchAnalyticsKeywordSevenAms = _keywordsChecker[url.SearchAnalyticsKeywordSeven].Ams;
                            url.SearchAnalyticsKeywordSevenCmp = _keywordsChecker[url.SearchAnalyticsKeywordSeven].Cmp;
                            url.SearchAnalyticsKeywordSevenCpc = _keywordsChecker[url.SearchAnalyticsKeywordSeven].Cpc;
                            url.SearchAnalyticsKeywordSevenLocation = _keywordsChecker[url.SearchAnalyticsKeywordSeven].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordEight))
                {
                    if (_keywordsChecker.ContainsKey(url.SearchAnalyticsKeywordEight))
                    {
                        if (_keywordsChecker[url.SearchAnalyticsKeywordEight] != null)
                        {
                            url.SearchAnalyticsKeywordEightAms = _keywordsChecker[url.SearchAnalyticsKeywordEight].Ams;
                            url.SearchAnalyticsKeywordEightCmp = _keywordsChecker[url.SearchAnalyticsKeywordEight].Cmp;
                            url.SearchAnalyticsKeywordEightCpc = _keywordsChecker[url.SearchAnalyticsKeywordEight].Cpc;
                            url.SearchAnalyticsKeywordEightLocation = _keywordsChecker[url.SearchAnalyticsKeywordEight].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordNine))
                {
                    if (_keywordsChecker.ContainsKey(url.SearchAnalyticsKeywordNine))
                    {
                        if (_keywordsChecker[url.SearchAnalyticsKeywordNine] != null)
                        {
                            url.SearchAnalyticsKeywordNineAms = _keywordsChecker[url.SearchAnalyticsKeywordNine].Ams;
                            url.SearchAnalyticsKeywordNineCmp = _keywordsChecker[url.SearchAnalyticsKeywordNine].Cmp;
                            url.SearchAnalyticsKeywordNineCpc = _keywordsChecker[url.SearchAnalyticsKeywordNine].Cpc;
                            url.SearchAnalyticsKeywordNineLocation = _keywordsChecker[url.SearchAnalyticsKeywordNine].Location;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(url.SearchAnalyticsKeywordTen))
                {
                    if (_keywordsChecker.ContainsKey(url.SearchAnalyticsKeywordTen))
                    {
                        if (_keywordsChecker[url.SearchAnalyticsKeywordTen] != null)
                        {
                            url.SearchAnalyticsKeywordTenAms = _keywordsChecker[url.SearchAnalyticsKeywordTen].Ams;
                            url.SearchAnalyticsKeywordTenCmp = _keywordsChecker[url.SearchAnalyticsKeywordTen].Cmp;
                            url.SearchAnalyticsKeywordTenCpc = _keywordsChecker[url.SearchAnalyticsKeywordTen].Cpc;
                            url.SearchAnalyticsKeywordTenLocation = _keywordsChecker[url.SearchAnalyticsKeywordTen].Location;
                        }
                    }
                }
            }

            // Set only when every page has been processed; cancellation and exceptions leave it
            // false.
            Finished = true;
        }

        /// <summary>
        /// Posts one batch and merges the answers into the keyword map. Network or HTTP failures
        /// propagate from UploadData to the caller of Get. Results are keyed by the keyword the
        /// service echoes back, so a differently cased or spaced echo adds a new entry instead of
        /// filling the queued one.
        /// </summary>
        private void Fetch(List<string> keywords, string location)
        {
            string jsonRequest = JsonConvert.SerializeObject(new GrepWordsRequest
            {
                Keywords = keywords,
                Location = location
            });

            var requestBytes = Encoding.UTF8.GetBytes(jsonRequest);
            GrepWordsResponse result;
            using (var client = new System.Net.WebClient())
            {
                // The serial and machine id identify the licence to the metrics service on every
                // request.
                client.Headers.Add("serial", _serialNumber);
                client.Headers.Add("machineId", _machineId);
                client.Headers.Add("content-type", "application/json");
                var responseBytes = client.UploadData(FetchApiEndPoint, "POST", requestBytes);
                result = JsonConvert.DeserializeObject<GrepWordsResponse>(Encoding.UTF8.GetString(responseBytes));
            }
            // A "null" body deserialises to null and is ignored; a body without Results would
            // still throw on the next line.
            if (result == null)
            {
                return;
            }

            foreach (var res in result.Results.Results)
            {
                _keywordsChecker[res.Keyword] = res;
            }
        }

        /// <summary>
        /// Ignores null or empty keywords, and keywords of five or more space-separated words.
        /// Duplicates after trimming are queued only once.
        /// </summary>
        private void AddKeyword(string keyword)
        {
            if (string.IsNullOrEmpty(keyword))
            {
                return;
            }

            var trimmedKeyword = keyword.Trim();

            if (trimmedKeyword.Split(new char[]
            {' '}, StringSplitOptions.RemoveEmptyEntries).Length < 5 &&
                !_keywordsChecker.ContainsKey(trimmedKeyword))
            {
                _keywordsChecker.Add(trimmedKeyword, null);
            }
        }
    }
}
