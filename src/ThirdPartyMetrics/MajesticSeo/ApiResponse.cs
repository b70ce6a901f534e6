/*
 * Data shapes for a Majestic SEO API response: a response code, an index type and a list of items.
 * Each item carries trust and citation flow, backlink and referring-domain counts, and a status.
 */
using System.Collections.Generic;

namespace AltaRio.Core.ThirdPartyMetrics.MajesticSeo
{
    public class SimpleApiResponse
    {
        public string ResponseCode { get; set; }
        public string IndexType { get; set; }
        public List<SimpleApiItem> Data { get; set; }
    }

    public class SimpleApiItem
    {
        public int TrustFlow { get; set; }
        public string ItemType { get; set; }
        public long ExtBackLinks { get; set; }
        public string Item { get; set; }
        public string Status { get; set; }
        public int CitationFlow { get; set; }
        public long RefDomains { get; set; }
    }
}
