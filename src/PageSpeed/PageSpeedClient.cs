/*
 * Builds links to the public PageSpeed Insights and mobile-friendly test pages for one target URL,
 * and fetches PageSpeed API v5 results for it. The target URL, PrettyPrint, API base URL and
 * locale are mutable fields read when each request string is built, so set them before calling the
 * fetch methods. Each fetch method builds a query string, downloads and deserializes the JSON
 * dynamically, and passes it to GetData. On any exception it flags the supplied Url record and
 * returns null. The locale is stored in the form the API query expects and mapped back to a .NET
 * culture when read.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Web;
using System.Web.Util;
using System.Linq;

namespace AltaRio.Core.PageSpeed
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal partial class PageSpeedClient
    {
        #region Fields

        private readonly string _googleMobileReadyApiUrl = @"https://www.googleapis.com/pagespeedonline/v3beta1/mobileReady";
        private readonly string _googleMobileFriendlyApiUrl = @"https://searchconsole.googleapis.com/v1/urlTestingTools/mobileFriendlyTest:run?key=";

        private string _googlePageSpeedApiUrl = @"https://www.googleapis.com/pagespeedonline/v5/runPagespeed";
        private string _url = string.Empty;
        private bool _prettyPrint = true;
        private readonly string _apiKey = string.Empty;
        private readonly string _strategy;

        #endregion
        #region Public Properties

        internal string MobileUrl
        {
            get
            {
                // Setting the process-wide encoder to the default before UrlEncode means the
                // encoding does not depend on any custom encoder installed elsewhere. The
                // assignment affects every HttpUtility caller in the process.
                HttpEncoder.Current = HttpEncoder.Default;
                return @"http://developers.google.com/speed/pagespeed/insights/?url=" + HttpUtility.UrlEncode(_url) + "&mobile=true&tab=mobile";
            }
        }

        internal string DesktopUrl
        {
            get
            {
                HttpEncoder.Current = HttpEncoder.Default;
                return @"http://developers.google.com/speed/pagespeed/insights/?url=" + HttpUtility.UrlEncode(_url) + "&destop=true&tab=desktop";
            }
        }

        internal string MobileFriendlyUrl
        {
            get
            {
                HttpEncoder.Current = HttpEncoder.Default;
                return @"http://www.google.com/webmasters/tools/mobile-friendly/?url=" + HttpUtility.UrlEncode(_url);
            }
        }

        internal string GooglePageSpeedApiUrl
        {
            get
            {
                return _googlePageSpeedApiUrl;
            }
            set
            {
                _googlePageSpeedApiUrl = value;
            }
        }

        internal string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        internal bool PrettyPrint
        {
            get
            {
                return _prettyPrint;
            }
            set
            {
                _prettyPrint = value;
            }
        }

        /// <summary>
        /// Holds the API's locale form, with underscores and the codes fil and iw, for example
        /// pt_BR. The constructor stores its language argument here without converting it.
        /// </summary>
        private string _locale = "en";

        internal CultureInfo Locale
        {
            set
            {
                _locale = GetCultureFromString(value);
            }
            get
            {
                // Turns the stored API form back into a .NET culture name: pt_BR becomes pt-BR, iw
                // becomes he, and fil becomes fil-PH.
                return new CultureInfo(_locale.Replace("fil", "fil-PH").Replace("iw", "he").Replace('_', '-'));
            }
        }
        #endregion
        #region Constructor

        internal PageSpeedClient(string apiKey, string strategy, string language)
        {
            _apiKey = apiKey;
            _strategy = strategy;
            _locale = language;
        }
        #endregion
        #region Private Helpers

        /// <summary>
        /// Uses the culture's own name if SupportedLanguages lists it, otherwise its parent's name,
        /// then converts that to the API form. For example, he-IL with only he listed resolves to
        /// he and returns iw, while a listed en-US returns en_US. The invariant culture returns en
        /// straight away. Throws ArgumentException when neither name is listed.
        /// </summary>
        private string GetCultureFromString(CultureInfo culture)
        {
            if (culture.LCID == CultureInfo.InvariantCulture.LCID)
            {
                return "en";
            }

            var culturelanguage = String.Empty;
            if (SupportedLanguages.Contains(culture.Name))
            {
                culturelanguage = culture.Name;
            }

            else if (SupportedLanguages.Contains(culture.Parent.Name))
            {
                culturelanguage = culture.Parent.Name;
            }

            if (String.IsNullOrEmpty(culturelanguage))
            {
                throw new ArgumentException("Language not supported: " + culture.Name);
            }

            culturelanguage = culturelanguage.Replace("fil-PH", "fil");
            return culturelanguage.Replace("he", "iw").Replace('-', '_');
        }
        #endregion
        #region Public Methods

        internal PageSpeedData GetPageSpeedDesktopData(Url processingUrl, bool buildTitles)
        {
            try
            {
                // prettyprint gets the bool text in lowercase (True becomes true). Only the target
                // URL is encoded; the base URL, locale and key are appended as they are.
                string url = _googlePageSpeedApiUrl + "?url=" + HttpUtility.UrlEncode(_url) + "&prettyprint=" + _prettyPrint.ToString().ToLower() + "&strategy=desktop&locale=" + _locale + "&key=" + _apiKey;

                using (WebClient client = new WebClient())
                {
                    // Any exception from the download, the JSON parsing or GetData is caught below
                    // rather than reaching the caller.
                    dynamic response = JsonConvert.DeserializeObject(client.DownloadString(url));
                    return GetData(response, buildTitles);
                }
            }

            catch
            {
                //Fail silently for now
            }

            // Reached only after an exception was swallowed, so the caller receives null and the
            // Url record carries the desktop failure flag.
            processingUrl.DesktopPageSpeedFailed = true;
            return null;
        }

        internal PageSpeedData GetPageSpeedMobileData(Url processingUrl, bool buildTitles)
        {
            try
            {
                // Same request as the desktop method, except that strategy=mobile.
                string url = _googlePageSpeedApiUrl + "?url=" + HttpUtility.UrlEncode(_url) + "&prettyprint=" + _prettyPrint.ToString().ToLower() + "&strategy=mobile&locale=" + _locale + "&key=" + _apiKey;

                using (WebClient client = new WebClient())
                {
                    dynamic response = JsonConvert.DeserializeObject(client.DownloadString(url));
                    return GetData(response, buildTitles);
                }
            }

            catch
            {
                //Fail silently for now
            }

            // Only the mobile flag is set here, so a mobile failure leaves the desktop state on
            // the same Url unchanged.
            processingUrl.MobilePageSpeedFailed = true;
            return null;
        }
        #endregion
    }
}
