/*
 * Queries the mobile usability analysis service for one page and copies the results onto the given
 * Url object. It builds a request address from the client's fields, downloads and parses the JSON,
 * then sets the score, pass flag, resource counts and five per-rule flags. Any failure is recorded
 * on the object rather than thrown.
 */
using System;
using System.Net;
using CsQuery.Utility;
using LumenWorks.Framework.IO.Csv;
using Newtonsoft.Json;

using HtmlAgilityPack;
using Google.Apis.Analytics.v3;
using Google;
using CsQuery;
using AltaRio.Core.ToolsAndSettings;
using AltaRio.Apis.Core;

namespace AltaRio.Core.PageSpeed {
    internal partial class PageSpeedClient {
        internal void GetMobileReadyData(Url processingUrl)
        {
            try {

                #region Mobile Ready API request

                // The page address is URL-encoded, and prettyprint is lowercased because
                // bool.ToString gives "True" or "False"; strategy, third-party filtering and
                // snapshots are fixed.
                string googleApiMobileReadyRequestUrl = this._googleMobileReadyApiUrl + "?url=" + System.Web.HttpUtility.UrlEncode(this._url) + "&prettyprint=" + this._prettyPrint.ToString().ToLower() + "&strategy=mobile" + "&filter_third_party_resources=" + "false" + "&snapshots=" + "false" + "&locale=" + this._locale + "&key=" + this._apiKey;

                using (var mobileReadyWebClient = new WebClient())
                {
                   
                    // The result is dynamic, so each member read below must match the response
                    // exactly; a missing member throws at runtime.
                    dynamic mobileReadyResultsDynamic = JsonConvert.DeserializeObject(mobileReadyWebClient.DownloadString(googleApiMobileReadyRequestUrl)); 

                    processingUrl.MobileReadyScore = mobileReadyResultsDynamic.ruleGroups.USABILITY.score;
                    
                    processingUrl.MobileReadyPass = mobileReadyResultsDynamic.ruleGroups.USABILITY.pass;

                    var formattedResults = mobileReadyResultsDynamic.formattedResults;

                    processingUrl.MobileReadyNumberRobotedResources = mobileReadyResultsDynamic.pageStats.numberRobotedResources;
                    processingUrl.MobileReadyNumberTransientFetchFailureResources = mobileReadyResultsDynamic.pageStats.numberTransientFetchFailureResources;

                    // A rule counts as passed only when its ruleImpact is 0; any other impact, for
                    // example 1.5, gives false.
                    processingUrl.MobileReadyConfigureViewport = (formattedResults.ruleResults.ConfigureViewport.ruleImpact == 0);
                    processingUrl.MobileReadyAvoidPlugins = (formattedResults.ruleResults.AvoidPlugins.ruleImpact == 0);
                    processingUrl.MobileReadySizeContentToViewport = (formattedResults.ruleResults.SizeContentToViewport.ruleImpact == 0);
                    processingUrl.MobileReadySizeTapTargetsAppropriately = (formattedResults.ruleResults.SizeTapTargetsAppropriately.ruleImpact == 0);
                    processingUrl.MobileReadyUseLegibleFontSizes = (formattedResults.ruleResults.UseLegibleFontSizes.ruleImpact == 0);
                }
                
                #endregion

            }
            catch(WebException ex) {

                // Only protocol errors carry a response with a status code; timeouts or
                // name-resolution failures leave HttpStatus unchanged.
                if (ex.Status == WebExceptionStatus.ProtocolError) {

                    processingUrl.HttpStatus = ((HttpWebResponse)ex.Response).StatusCode;
                }

                processingUrl.MobileReadyPageSpeedFailed = true;

            }
            catch {

                // Other exceptions, including missing JSON members, are flagged and not rethrown.
                processingUrl.MobileReadyPageSpeedFailed = true;
            }
        }
    }
}
