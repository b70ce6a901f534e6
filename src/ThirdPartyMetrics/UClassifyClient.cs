/*
 * Classifies a web page through the uClassify ClassifyUrl endpoint and stores the results on a Url
 * object. Each public method passes a classifier and owner name to Get, which returns the parsed
 * JSON as a dynamic object, or null when the download or parse fails. Topic, Language and
 * Ageanalyzer rank the class names in the response's cls1 object by probability and store the top
 * ones. Sentiment, Mood and Tonality read two named probabilities and store them as percentages.
 * Test makes the same Topics request to check a key, without touching any Url properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using Newtonsoft.Json;

namespace AltaRio.Core.ThirdPartyMetrics
{
    public class UClassifyClient
    {
        /// <summary>
        /// Placeholders are filled by Get's string.Format call: {0} is the classifier, {1} the read
        /// key, {2} the URL-encoded page address and {3} the owner, so the owner comes first in the
        /// path even though it is the last argument.
        /// </summary>
        private static readonly string _apiUrl = "https://uclassify.com/browse/{3}/{0}/ClassifyUrl?readkey={1}&url={2}&output=json&version=1.01&removeHtml=1";

        /// <summary>
        /// Returns true only when the service answers with success set to true. A null result from
        /// Get (network, empty body or parse failure) produces a fixed connection message, a
        /// service failure produces its errorMessage, and any exception, including a bad address
        /// passed to the Url constructor, produces the exception message.
        /// </summary>
        public static bool Test(string apiKey, string url, out string error)
        {
            try
            {
                // Assigned first so the out parameter holds an empty string on the success path.
                error = string.Empty;
                var json = Get(apiKey, new Url(url), "Topics", "uClassify");
                if (json == null)
                {
                    error = "API Connection Error, check your API Token is correct.";
                    return false;
                }

                if (!json.success.Value)
                {
                    error = (string)json.errorMessage.Value;
                    return false;
                }

                return true;
            }
            catch (Exception exp)
            {
                error = exp.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes up to five topic names, highest probability first, into UClassifyTopic1 to
        /// UClassifyTopic5. Failures of every kind are written into UClassifyTopic1 as text. For
        /// example, cls1 of Science 0.6, Arts 0.3, Sports 0.1 sets Topic1 to Science, Topic2 to
        /// Arts and Topic3 to Sports, and leaves Topic4 and Topic5 as they were.
        /// </summary>
        public static void Topic(string apiKey, Url url)
        {
            try
            {
                var json = Get(apiKey, url, "Topics", "uClassify");
                if (json == null)
                {
                    url.UClassifyTopic1 = "API Connection Error";
                    return;
                }

                if (!json.success.Value)
                {
                    url.UClassifyTopic1 = (string)json.errorMessage.Value;
                    return;
                }

                var results = new Dictionary<string, float>();
                // Enumerating the dynamic JSON object gives one property per class, each with a
                // Name and a probability Value. If a name repeats, only its first value is kept.
                foreach (var cls in json.cls1)
                {
                    if (!results.ContainsKey(cls.Name))
                    {
                        // The value is written out and parsed back with the invariant culture, so
                        // the decimal point is read as '.' whatever culture the server runs under.
                        results.Add(cls.Name.ToString(), float.Parse(cls.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture));
                    }
                }

                // An empty cls1 leaves every topic property unchanged.
                if (results.Count == 0)
                {
                    return;
                }

                // Rank counter starting at 1. The fifth case returns, so any lower-ranked topics
                // are ignored.
                var resultsIndex = 1;
                foreach (var result in results.OrderByDescending(t => t.Value))
                {
                    switch (resultsIndex)
                    {
                        case 1:
                            url.UClassifyTopic1 = result.Key;
                            break;
                        case 2:
                            url.UClassifyTopic2 = result.Key;
                            break;
                        case 3:
                            url.UClassifyTopic3 = result.Key;
                            break;
                        case 4:
                            url.UClassifyTopic4 = result.Key;
                            break;
                        case 5:
                            url.UClassifyTopic5 = result.Key;
                            return;
                    }

                    resultsIndex++;
                }
            }
            catch (Exception exp)
            {
                url.UClassifyTopic1 = exp.Message;
            }
        }

        /// <summary>
        /// Stores only the single most probable language. Unlike Topic, a response with success
        /// false leaves UClassifyLanguage unchanged instead of recording the error message.
        /// </summary>
        public static void Language(string apiKey, Url url)
        {
            try
            {
                var json = Get(apiKey, url, "Text Language", "uClassify");
                if (json == null)
                {
                    url.UClassifyLanguage = "API Connection Error";
                    return;
                }

                if (!json.success.Value)
                {
                    return;
                }

                var results = new Dictionary<string, float>();
                foreach (var cls in json.cls1)
                {
                    if (!results.ContainsKey(cls.Name))
                    {
                        results.Add(cls.Name.ToString(), float.Parse(cls.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture));
                    }
                }

                if (results.Count == 0)
                {
                    return;
                }

                // The loop breaks after its first pass, so it only takes the highest-probability
                // entry from the sorted sequence.
                foreach (var result in results.OrderByDescending(t => t.Value))
                {
                    url.UClassifyLanguage = result.Key;
                    break;
                }
            }
            catch (Exception exp)
            {
                url.UClassifyLanguage = exp.Message;
            }
        }

        /// <summary>
        /// Stores the three most probable age-group names in UClassifyAge1 to UClassifyAge3. A
        /// response with success false changes nothing, while connection failures and exceptions
        /// are written to UClassifyAge1.
        /// </summary>
        public static void Ageanalyzer(string apiKey, Url url)
        {
            try
            {
                var json = Get(apiKey, url, "Ageanalyzer", "uClassify");
                if (json == null)
                {
                    url.UClassifyAge1 = "API Connection Error";
                    return;
                }

                if (!json.success.Value)
                {
                    return;
                }

                var results = new Dictionary<string, float>();
                foreach (var cls in json.cls1)
                {
                    if (!results.ContainsKey(cls.Name))
                    {
                        results.Add(cls.Name.ToString(), float.Parse(cls.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture));
                    }
                }

                if (results.Count == 0)
                {
                    return;
                }

                var resultsIndex = 1;
                foreach (var result in results.OrderByDescending(t => t.Value))
                {
                    switch (resultsIndex)
                    {
                        case 1:
                            url.UClassifyAge1 = result.Key;
                            break;
                        case 2:
                            url.UClassifyAge2 = result.Key;
                            break;
                        case 3:
                            url.UClassifyAge3 = result.Key;
                            return;
                    }

                    resultsIndex++;
                }
            }
            catch (Exception exp)
            {
                url.UClassifyAge1 = exp.Message;
            }
        }

        /// <summary>
        /// Does not check the success flag. Converts the negative and positive probabilities to
        /// percentages, so 0.734 becomes about 73.4. A missing field throws and the empty catch
        /// swallows the exception. If only the positive read fails, the negative value has already
        /// been stored.
        /// </summary>
        public static void Sentiment(string apiKey, Url url)
        {
            try
            {
                var json = Get(apiKey, url, "Sentiment", "uClassify");
                if (json == null)
                {
                    return;
                }

                url.UClassifyNegativeSentiment = (decimal)float.Parse(json.cls1.negative.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * 100;
                url.UClassifyPositiveSentiment = (decimal)float.Parse(json.cls1.positive.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * 100;
            }
            catch { }
        }

        public static void Mood(string apiKey, Url url)
        {
            try
            {
                // Same percentage conversion as Sentiment, but it uses a classifier published
                // under the prfekt owner instead of uClassify.
                var json = Get(apiKey, url, "Mood", "prfekt");
                if (json == null)
                {
                    return;
                }

                url.UClassifyMoodHappy = (decimal)float.Parse(json.cls1.happy.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * 100;
                url.UClassifyMoodUpset = (decimal)float.Parse(json.cls1.upset.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * 100;
            }
            catch { }
        }

        public static void Tonality(string apiKey, Url url)
        {
            try
            {
                // Also a prfekt classifier. The property names Personal and Corporate are
                // capitalised as the code reads them from cls1, and if a name does not match, the
                // lookup fails and the empty catch hides it.
                var json = Get(apiKey, url, "Tonality", "prfekt");
                if (json == null)
                {
                    return;
                }

                url.UClassifyTonalityPersonal = (decimal)float.Parse(json.cls1.Personal.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * 100;
                url.UClassifyTonalityCorporate = (decimal)float.Parse(json.cls1.Corporate.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture) * 100;
            }
            catch { }
        }

        /// <summary>
        /// Performs one blocking download per call with a new WebClient. An empty body or any
        /// exception gives null, which every caller treats as a connection failure. Otherwise the
        /// result is the JSON deserialized without a type, used through dynamic member access.
        /// </summary>
        private static dynamic Get(string apiKey, Url url, string classifier, string owner)
        {
            try
            {
                // Only the page address is URL-encoded, so its own query string stays inside the
                // url parameter instead of merging into the API query. The key and classifier
                // names are inserted as they are.
                var apiUrl = string.Format(_apiUrl, classifier, apiKey, HttpUtility.UrlEncode(url.Uri.ToString()), owner);
                using (var client = new WebClient())
                {
                    var json = client.DownloadString(apiUrl);
                    if (string.IsNullOrEmpty(json))
                    {
                        return null;
                    }

                    return JsonConvert.DeserializeObject(json);
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
