/*
 * Extracts user-configured values from a crawled page and stores them on a Url in the
 * CustomScrapeValue1 to 10 fields. Find walks the configured items in order, and each item's
 * position selects its target field. An item's type sends it to a CSS lookup on the CsQuery
 * document, an XPath lookup on an HtmlAgilityPack parse made once per page, or a regex over the
 * raw HTML. Multiple results are joined with ";" and trimmed before being stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CsQuery;
using HtmlAgilityPack;

namespace AltaRio.Core.Scrapers
{
    /// <summary>
    /// One configured lookup. Lookup holds the CSS selector, XPath expression or regex pattern, and
    /// Attribute names the attribute read when ScrapeValueType is Attribute.
    /// </summary>
    public class CustomScrapeItem
    {
        public int Number { get; set; }
        public CustomScrapeType ScrapeType { get; set; }
        public CustomScrapeValueType ScrapeValueType { get; set; }
        public string Lookup { get; set; }
        public string Attribute { get; set; }
    }

    public class CustomScraper
    {
        private readonly List<CustomScrapeItem> _customScrapeItems;
        private readonly bool _containsXPath;

        public CustomScraper(List<CustomScrapeItem> customScrapeItems)
        {
            _customScrapeItems = customScrapeItems;
            // Records whether any item uses XPath, so the HtmlAgilityPack parse happens only when
            // needed. A null list (the settings' default) has none.
            foreach (var csi in (customScrapeItems ?? new List<CustomScrapeItem>()).Where(customScrapeItem => customScrapeItem.ScrapeType == CustomScrapeType.XPath))
            {
                _containsXPath = true;
                break;
            }
        }

        public void Find
            (string html, CQ dom, Url url)
        {
            // Empty HTML or an empty item list leaves the Url untouched.
            if (string.IsNullOrEmpty(html)) return;
            if (_customScrapeItems == null || _customScrapeItems.Count == 0)
                return;

            HtmlNode documentNode = null;

            if (_containsXPath)
            {
                var document = new HtmlAgilityPack.HtmlDocument();
                document.LoadHtml(html);
                documentNode = document.DocumentNode;
            }

            // Position i, not Number, decides the target field, so only the first ten items are
            // stored; AddValue ignores later indexes.
            for (var i = 0; i < _customScrapeItems.Count; i++)
            {
                try
                {
                    var scrapeItem = _customScrapeItems[i];
                    if (scrapeItem.ScrapeType == CustomScrapeType.None)
                        continue;

                    // no selector / regex
                    if (string.IsNullOrEmpty(scrapeItem.Lookup))
                    {
                        // An item that has a type but no lookup gets the text "No selector
                        // entered" in its field.
                        AddValue(url, i, "No selector entered");
                        continue;
                    }

                    switch (scrapeItem.ScrapeType)
                    {
                        case CustomScrapeType.Css:
                            FindByDom(dom, url, i);
                            break;
                        case CustomScrapeType.XPath:
                            FindByXPath(documentNode, url, i);
                            break;
                        case CustomScrapeType.Regex:
                            FindByRegex(html, url, i);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception in one item, such as an invalid regex pattern, is caught so the
                    // remaining items still run; that item's field keeps its prior value.
                    var message = ex.Message;
                }
            }

            if (_containsXPath && documentNode != null)
            {
                // Clears the parsed tree once every item has run.
                documentNode.RemoveAll();
                documentNode = null;
            }
        }

        // regex
        private void FindByRegex(string html, Url url, int index)
        {
            var scrapeItem = _customScrapeItems[index];

            var values = string.Empty;
            // The pattern is compiled on every call. Regex throws on an invalid pattern, and
            // Find's catch absorbs it.
            var regex = new Regex(scrapeItem.Lookup);
            var foundMatches = regex.Matches(html);
            // No match leaves the field unchanged. Otherwise the match values are joined: pattern
            // \d+ over "a1b22" gives "1;22".
            if (foundMatches.Count == 0)
                return;

            foreach (Match match in foundMatches)
            {
                values += match.Value + ";";
            }

            if (string.IsNullOrEmpty(values))
                return;

            AddValue(url, index, values.TrimEnd(';'));
        }


        private void FindByXPath(HtmlNode documentNode, Url url, int index)
        {
            if (documentNode == null)
                return;
           
            var scrapeItem = _customScrapeItems[index];

            // SelectNodes returns null when nothing matches, which leaves the field unchanged.
            var nodes = documentNode.SelectNodes(scrapeItem.Lookup);
            if (nodes == null)
                return;

            var values = string.Empty;

            foreach (var node in nodes)
            {
                // Like the CSS path, XPath values are joined with a ";" separator; the
                // Regex value type returns inner HTML with no regex applied.
                switch (scrapeItem.ScrapeValueType)
                {
                    case CustomScrapeValueType.InnerHtml:
                        values += node.InnerHtml + ";";
                        break;
                    case CustomScrapeValueType.InnerText:
                        values += node.InnerText + ";";
                        break;
                    case CustomScrapeValueType.Attribute:
                        // A node lacking the attribute adds nothing, while empty inner text still
                        // adds a separator, so empty segments can appear between values.
                        var attributeValue = node.Attributes[scrapeItem.Attribute];
                        if (attributeValue != null)
                        {
                            values += attributeValue.Value + ";";
                        }
                        break;
                    case CustomScrapeValueType.Regex:
                        values += node.InnerHtml + ";";
                        break;
                }
            }

            // If no node produced a value, the field is set to an empty string.
            AddValue(url, index, values.TrimEnd(';'));
        }

        private void FindByDom(CQ dom, Url url, int index)
        {
            var scrapeItem = _customScrapeItems[index];

            // Unless Select returns null, AddValue runs even when nothing matches, which sets the
            // field to an empty string.
            var nodes = dom.Select(scrapeItem.Lookup);
            if (nodes == null)
                return;

            var values = string.Empty;

            foreach (var node in nodes)
            {
                values += FindDomElement(scrapeItem, node);
            }

            AddValue(url, index, values.TrimEnd(';'));
        }

        private string FindDomElement(CustomScrapeItem customScrapeItem, IDomObject element)
        {
            var value = string.Empty;

            switch (customScrapeItem.ScrapeValueType)
            {
                case CustomScrapeValueType.InnerHtml:
                    value = element.InnerHTML;
                    break;
                case CustomScrapeValueType.InnerText:
                    value = element.InnerText;
                    break;
                case CustomScrapeValueType.Attribute:
                    if (!element.HasAttribute(customScrapeItem.Attribute))
                        return value;
                    value = element.Attributes[customScrapeItem.Attribute];
                    break;
            }

            // Empty values add no separator, so unlike the XPath path the CSS result has no empty
            // segments. The Regex value type matches no case here and contributes nothing.
            if (string.IsNullOrEmpty(value))
                return value;

            return value + ";";
        }

        private void AddValue(Url url, int index, string value)
        {
            // Trimming removes whitespace around the joined value: index 0 with "  a;b " sets
            // CustomScrapeValue1 to "a;b". Indexes above 9 match no case and are dropped.
            var trimmedValue = value.Trim();

            switch (index)
            {
                case 0:
                    url.CustomScrapeValue1 = trimmedValue;
                    break;
                case 1:
                    url.CustomScrapeValue2 = trimmedValue;
                    break;
                case 2:
                    url.CustomScrapeValue3 = trimmedValue;
                    break;
                case 3:
                    url.CustomScrapeValue4 = trimmedValue;
                    break;
                case 4:
                    url.CustomScrapeValue5 = trimmedValue;
                    break;
                case 5:
                    url.CustomScrapeValue6 = trimmedValue;
                    break;
                case 6:
                    url.CustomScrapeValue7 = trimmedValue;
                    break;
                case 7:
                    url.CustomScrapeValue8 = trimmedValue;
                    break;
                case 8:
                    url.CustomScrapeValue9 = trimmedValue;
                    break;
                case 9:
                    url.CustomScrapeValue10 = trimmedValue;
                    break;
            }
        }
    }
}
