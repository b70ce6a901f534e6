/*
 * Fetches link metrics for one Url and copies them onto it, or records why none came back. It
 * fills MetricsUrl with the access token and the URL-encoded address, calls Get, and reads the
 * dynamic result. A "no credit" or "invalid token" reply sets the shared Error flag and
 * ErrorMessage, so later calls on this client skip the request and reuse that message.
 */
using System;
using System.Web;
using System.Security.Cryptography;

using AltaRio.Core;

namespace AltaRio.Core.ThirdPartyMetrics
{
    public partial class AhrefsClient
    {
        internal void Metrics(Url url)
        {
            // Once the client is marked failed, no request is sent and each Url just gets the
            // stored message.
            if (Error) { url.AhrefsError = ErrorMessage; return; }
            var result = Get(string.Format(MetricsUrl, _accessToken, HttpUtility.UrlEncode(url.Uri.ToString())));
            if (result == null || result.metrics == null)
            {
                if (result?.error != null)
                {
                    // Only these two errors stop the whole client; any other error is stored on
                    // this Url alone.
                    if (result.error == "no credit" || result.error == "invalid token")
                    {
                        ErrorMessage = (string)result.error;
                        url.AhrefsError = ErrorMessage;
                        Error = true;
                        return;
                    }
                    url.AhrefsError = (string)result.error;
                    return;
                }
                // Reached when there is no result at all, or a result with neither metrics nor
                // error.
                url.AhrefsError = "No results returned";
                return;
            }

            // A missing or null field casts to a null int?, so absent counts stay null rather than
            // zero.
            url.AhrefsBacklinks      = (int?)result.metrics.backlinks;
            url.AhrefsRefPages       = (int?)result.metrics.refpages;
            url.AhrefsPages          = (int?)result.metrics.pages;
            url.AhrefsText           = (int?)result.metrics.text;
            url.AhrefsImage          = (int?)result.metrics.image;
            url.AhrefsSitewide       = (int?)result.metrics.sitewide;
            url.AhrefsNotSitewide    = (int?)result.metrics.not_sitewide;
            url.AhrefsNofollow       = (int?)result.metrics.nofollow;
            url.AhrefsDofollow       = (int?)result.metrics.dofollow;
            url.AhrefsRedirect       = (int?)result.metrics.redirect;
            url.AhrefsCanonical      = (int?)result.metrics.canonical;
            url.AhrefsGov            = (int?)result.metrics.gov;
            url.AhrefsEdu            = (int?)result.metrics.edu;
            url.AhrefsHtmlPages      = (int?)result.metrics.html_pages;
            url.AhrefsLinksInternal  = (int?)result.metrics.links_internal;
            url.AhrefsLinksExternal  = (int?)result.metrics.links_external;
            url.AhrefsRefDomains     = (int?)result.metrics.refdomains;
            url.AhrefsRefClassC      = (int?)result.metrics.refclass_c;
            url.AhrefsRefIps         = (int?)result.metrics.refips;
            url.AhrefsLinkRootDomains = (int?)result.metrics.linked_root_domains;
        }
    }
}
