/*
 * Reads audit fields out of dynamic JSON properties and posts a mobile-friendliness request for
 * the client's URL. Each getter looks a key up in the property's Value and returns an empty string
 * or zero when that key is missing. The request method changes the processing URL only when the
 * call fails.
 */
using HtmlAgilityPack;
using Newtonsoft.Json;
using System.IO;
using System.Net;

namespace AltaRio.Core.PageSpeed
{
    internal partial class PageSpeedClient
    {
        private string GetScoreDisplayMode(dynamic result)
        {
            dynamic resultValue = result.Value;
            dynamic scoreDisplayMode = resultValue["scoreDisplayMode"];

            return scoreDisplayMode == null ? string.Empty : scoreDisplayMode.ToObject<string>();
        }

        public static string GetId(dynamic result)
        {
            dynamic resultValue = result.Value;
            dynamic id = resultValue["id"];

            if (id == null) return string.Empty;
            return id.ToObject<string>();
        }

        public static string GetTitle(dynamic result)
        {
            dynamic resultValue = result.Value;

            dynamic title = resultValue["title"];
            if (title == null) return string.Empty;

            return title.ToObject<string>();
        }

        private decimal GetScore(dynamic result)
        {
            dynamic resultValue = result.Value;
            dynamic score = resultValue["score"];

            if (score == null) return 0;

            // Scores are scaled to a percentage, so 0.87 becomes 87.
            return score.ToObject<decimal>() * 100;
        }

        internal void GetMobileFriendlyData(Url processingUrl)
        {
            try
            {
                // The API key is concatenated straight onto the endpoint string.
                string requestUrl = _googleMobileFriendlyApiUrl + _apiKey;

                using (var client = new WebClient())
                {
                    // The JSON body is built by concatenation from _url, not from processingUrl.
                    var data = "{\"url\":\"" + _url + "\" }";
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var jsonRawResult = client.UploadString(requestUrl, data);

                    dynamic mobileFriendlyResult = JsonConvert.DeserializeObject(jsonRawResult);
                }

                // On success the method leaves here, before the failure flag can be set.
                return;
            }
            catch (WebException ex)
            {
                // Only protocol errors carry an HTTP response, so only they record a status code;
                // timeouts and other failures just reach the flag below.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    HttpWebResponse errorResponse = (HttpWebResponse)ex.Response;

                    processingUrl.HttpStatus = errorResponse.StatusCode;

                    using (StreamReader sr = new StreamReader(errorResponse.GetResponseStream()))
                    {
                        sr.ReadToEnd();
                    }
                }
            }
            catch
            {
                // Do nothing.
            }

            // Reached after any caught exception.
            processingUrl.MobileReadyPageSpeedFailed = true;
        }
    }
}
