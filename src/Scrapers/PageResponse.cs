using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace AltaRio.Core.Scrapers
{
    /// <summary>
    /// One fetched page. Uri is where the request ended (for a 3xx, the Location target); Bytes and
    /// Encoding are never null, so callers can read them without a check.
    /// </summary>
    public class PageResponse
    {
        public PageResponse()
        {
            Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Bytes = new byte[0];
            Encoding = Encoding.UTF8;
        }

        public Uri Uri { get; set; }
        public HttpStatusCode HttpStatusCode { get; set; }
        public string ContentType { get; set; }
        public string Charset { get; set; }
        public Encoding Encoding { get; set; }
        public byte[] Bytes { get; set; }
        public string Content { get; set; }
        public string IpAddress { get; set; }
        public bool MaximumFileSizeExceeded { get; set; }
        public Dictionary<string, string> Headers { get; private set; }
    }
}
