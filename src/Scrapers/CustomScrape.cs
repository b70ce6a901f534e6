using System;

namespace AltaRio.Core.Scrapers
{
    /// <summary>
    /// Number is not read by CustomScraper; the item's list position decides which value slot it
    /// fills.
    /// </summary>
    public class CustomScrapeItem
    {
        public int Number { get; set; }
        public CustomScrapeType ScrapeType { get; set; }
        public CustomScrapeValueType ScrapeValueType { get; set; }
        public string Lookup { get; set; }
        public string Attribute { get; set; }
    }

    /// <summary>
    /// Regex appears in both enums, once as the scrape method and once as the way a value is taken.
    /// </summary>
    public enum CustomScrapeType
    {
        None = 0,
        Css = 1,
        XPath = 2,
        Regex = 3
    }

    public enum CustomScrapeValueType
    {
        InnerText = 0,
        InnerHtml = 1,
        Attribute = 2,
        Regex = 3
    }
}
