/*
 * Fetches one domain's link metrics from a remote metrics service and copies them onto the Domain
 * object. Metrics builds the target from the domain's host and the requested scheme, then sends it
 * through Get together with the stored access token and the mode. Errors in the response are
 * written to domain.AhrefsError. Two of them also set the client-wide Error and ErrorMessage,
 * which every later call on this client then reuses.
 */
using System;
using System.Dynamic;
using System.Web;
using Newtonsoft.Json;
using AltaRio.Apis.Core;

namespace AltaRio.Core.ThirdPartyMetrics
{
    public partial class AhrefsClient
    {
        internal void Metrics(Domain domain, string scheme, string mode)
        {
            // Once an earlier call has set Error, each later call skips the request and only
            // copies the stored message onto the domain.
            if (Error)
            {
                domain.AhrefsError = ErrorMessage;
                return;
            }

            string domainName;
            if (scheme == "https")
            {
                domainName = "https://" + domain.Uri.Host;
            }
            else if (scheme == "http")
            {
                domainName = "http://" + domain.Uri.Host;
            }
            else
            {
                domainName = domain.Uri.Host;
            }
            
            // The target is URL-encoded before it is placed into the MetricsDomain format string.
            var data = Get(string.Format(MetricsDomain, _accessToken, HttpUtility.UrlEncode(domainName), mode));

            // A null response or a response without metrics leaves every metric field on the
            // domain unchanged.
            if (data == null || data.metrics == null)
            {
                if (data != null && data.error != null)
                {
                    // "no credit" and "invalid token" stop all later calls on this client. Any
                    // other error is recorded only on this domain.
                    if (data.error == "no credit")
                    {
                        ErrorMessage = data.error;
                        domain.AhrefsError = ErrorMessage;
                        Error = true;
                        return;
                    }

                    if (data.error == "invalid token")
                    {
                        ErrorMessage = data.error;
                        domain.AhrefsError = ErrorMessage;
                        Error = true;
                        return;
                    }
                    
                    domain.AhrefsError = data.error;
                }
                return;
            }
            
            // Each response field is copied to one domain property, for example not_sitewide to
            // AhrefsNotSitewide.
            domain.AhrefsBacklinks = data.metrics.backlinks;
            domain.AhrefsRefPages = data.metrics.refpages;
            domain.AhrefsPages = data.metrics.pages;
            domain.AhrefsText = data.metrics.text;
            domain.AhrefsImage = data.metrics.image;
            domain.AhrefsSitewide = data.metrics.sitewide;
            domain.AhrefsNotSitewide = data.metrics.not_sitewide;
            domain.AhrefsNofollow = data.metrics.nofollow;
            domain.AhrefsDofollow = data.metrics.dofollow;
            domain.AhrefsRedirect = data.metrics.redirect;
            domain.AhrefsCanonical = data.metrics.canonical;
            domain.AhrefsGov = data.metrics.gov;
            domain.AhrefsEdu = data.metrics.edu;
            domain.AhrefsHtmlPages = data.metrics.html_pages;
            domain.AhrefsLinksInternal = data.metrics.links_internal;
            domain.AhrefsLinksExternal = data.metrics.links_external;
            domain.AhrefsRefDomains = data.metrics.refdomains;
            domain.AhrefsRefClassC = data.metrics.refclass_c;
            domain.AhrefsRefIps = data.metrics.refips;
            domain.AhrefsLinkRootDomains = data.metrics.linked_root_domains;
        }
    }
}
