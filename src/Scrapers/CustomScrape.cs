/*
 * How a custom scrape locates content (None, Css, XPath, Regex) and which value it takes.
 */
using System;

namespace AltaRio.Core.Scrapers
{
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
