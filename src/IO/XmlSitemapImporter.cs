/*
 * Downloads an XML sitemap, gunzips it when the data starts with the gzip magic bytes, and gathers
 * page addresses from urlset entries into a shared bag. ExtractUrls drives a run: it loads the
 * document, and if the document holds a sitemapindex it loads and reads each listed sitemap;
 * otherwise it reads the document as a urlset. It then passes the collected list to Finished.
 * Cancel sets a lock-guarded flag that each step checks. Message and Finished must be assigned
 * first, because they are invoked without null checks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Xml;
using AltaRio.Core.Scrapers;

namespace AltaRio.Core.IO
{
    public class XmlSitemapImporter
    {
        private bool _cancel;
        private readonly object _locker = new object();
        /// <summary>
        /// Nothing in this class clears the bag, so a second ExtractUrls also reports the addresses
        /// gathered by earlier runs.
        /// </summary>
        private readonly ConcurrentBag<string> _urls;

        public Action<string> Message;

        public Action<List<string>> Finished;

        public XmlSitemapImporter()
        {
            _urls = new ConcurrentBag<string>();
        }

        /// <summary>
        /// Returns null only when already cancelled. A failed download throws WebException to the
        /// caller, and an empty response gives an empty document with no child nodes.
        /// </summary>
        private XmlDocument GetXmlDocument(string sitemapUrl)
        {
            lock (_locker)
            {
                if (_cancel)
                {
                    return null;
                }
            }

            var doc = new XmlDocument();
            // A null resolver keeps the loader from fetching external DTDs or entities that the
            // sitemap references.
            doc.XmlResolver = null;

            // The scraper is used here only to pick a user agent.
            var scraper = new WebScraper(10000);

            Message("Downloading " + sitemapUrl);

            var userAgent = scraper.RandomUserAgent();

            using (var webClient = new WebClient())
            {
                var uri = new Uri(sitemapUrl);

                webClient.Headers.Add("User-Agent", userAgent);
                webClient.Headers.Add("Referer", uri.Scheme + "://" + uri.Host + "/");

                var response = webClient.DownloadData(sitemapUrl);

                Message("Reading " + sitemapUrl);

                if (response != null && response.Length > 0)
                {
                    var isGZip = IsGZipHeader(response);

                    using (var fs = new MemoryStream(response))
                    {
                        if (isGZip)
                        {
                            Message("Unzipping " + sitemapUrl);
                            using (var stream = new GZipStream(fs, CompressionMode.Decompress))
                            {
                                doc.Load(stream);
                            }
                        }
                        else
                        {
                            doc.Load(fs);
                        }
                    }
                }
                else
                {
                    Message("XML Sitemap wasn't found or was empty.");
                }
            }

            return doc;
        }

        public void ExtractUrls(string sitemapUrl)
        {
            lock (_locker)
            {
                if (_cancel) return;
            }

            var doc = GetXmlDocument(sitemapUrl);

            // When the document is an index, ReadSiteMaps reads its child sitemaps itself, and the
            // index is not read again as a urlset.
            var siteMaps = ReadSiteMaps(doc, sitemapUrl);

            if (!siteMaps)
            {
                Read(doc, sitemapUrl);
            }

            // A cancel after the run has begun still reaches Finished with the addresses gathered
            // so far. A cancel before the run returns without calling Finished.
            Finished(_urls.ToList());
        }

        public void Cancel()
        {
            lock (_locker)
            {
                _cancel = true;
            }
        }

        /// <summary>
        /// Returns true when at least one sitemap element sits under a top-level sitemapindex. On
        /// cancel it returns false, and the cancel check in Read then stops that call.
        /// </summary>
        private bool ReadSiteMaps(XmlDocument doc, string sitemapUrl)
        {
            lock (_locker)
            {
                if (_cancel) return false;
            }

            Message("Importing " + sitemapUrl);

            var isSiteMaps = false;
            foreach (XmlNode node in doc.ChildNodes)
            {
                if (node.Name.ToLower() == "sitemapindex")
                {
                    lock (_locker)
                    {
                        if (_cancel) return false;
                    }

                    foreach (XmlNode childNode in node)
                    {
                        lock (_locker)
                        {
                            if (_cancel) return false;
                        }

                        if (childNode.Name.ToLower() != "sitemap") continue;

                        isSiteMaps = true;

                        foreach (XmlNode m in childNode.ChildNodes)
                        {
                            lock (_locker)
                            {
                                if (_cancel) return false;
                            }

                            if (m.Name.ToLower() != "loc") continue;

                            var url = m.InnerText;

                            if (string.IsNullOrEmpty(url)) continue;

                            // Only WebException is caught, so an unreachable child sitemap is
                            // reported and the rest still load. Other errors, such as malformed
                            // XML, end the whole run.
                            try
                            {
                                var innerDoc = GetXmlDocument(url);
                                Read(innerDoc, url);
                            }
                            catch (WebException ex)
                            {
                                Message("Could not read " + url + ": " + ex.Message);
                            }
                        }
                    }
                }
            }

            return isSiteMaps;
        }


        private void Read(XmlDocument doc, string sitemapUrl)
        {
            Message("Importing " + sitemapUrl);
            if (doc == null) return;

            foreach (XmlNode masterNode in doc.ChildNodes)
            {
                lock (_locker)
                {
                    if (_cancel) return;
                }

                if (masterNode.Name.ToLower() != "urlset") continue;

                // loc is looked up through the ns prefix in the urlset's own namespace, so loc
                // elements in any other namespace are not found.
                var manager = new XmlNamespaceManager(doc.NameTable);
                manager.AddNamespace("ns", masterNode.NamespaceURI);

                foreach (XmlNode node in masterNode.ChildNodes)
                {
                    lock (_locker)
                    {
                        if (_cancel) return;
                    }

                    var locNode = node.SelectSingleNode("ns:loc", manager);

                    var url = locNode != null ? locNode.InnerText : string.Empty;

                    // The Contains check keeps duplicates out across child sitemaps. It scans the
                    // bag, so each addition takes time in proportion to the addresses gathered so
                    // far.
                    if (string.IsNullOrEmpty(url) || _urls.Contains(url)) continue;

                    _urls.Add(url);

                    Message("Adding " + url);
                }
            }
        }

        public static bool IsGZipHeader(byte[] arr)
        {
            // Gzip data starts with the bytes 0x1F and 0x8B, which are 31 and 139.
            return arr.Length >= 2 && arr[0] == 31 && arr[1] == 139;
        }

        private static byte[] GetBytes(string str)
        {
            // Copies the string's UTF-16 code units as raw bytes, two per char, in the machine's
            // byte order.
            var bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Reads exactly signatureSize bytes from the stream's current position, looping because
        /// Read may return fewer. It gives false if the stream ends first, and otherwise compares
        /// the bytes with hyphenated hex text such as "1F-8B". The stream is left positioned after
        /// the signature.
        /// </summary>
        public static bool CheckSignature(Stream fs, int signatureSize, string expectedSignature)
        {
            if (fs.Length < signatureSize)
                return false;

            var signature = new byte[signatureSize];

            var bytesRequired = signatureSize;

            var index = 0;
            while (bytesRequired > 0)
            {
                var bytesRead = fs.Read(signature, index, bytesRequired);
                if (bytesRead == 0)
                    return false;
                bytesRequired -= bytesRead;
                index += bytesRead;
            }

            return BitConverter.ToString(signature) == expectedSignature;    //Returns True if Equal
        }
    }
}
