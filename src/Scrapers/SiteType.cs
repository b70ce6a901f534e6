/*
 * Plain data holder that groups a site type, CMS name, location, expression and value, with no
 * behaviour of its own.
 */
namespace AltaRio.Core.Scrapers
{
    using System;

    public class SiteType
    {
        public SiteTypeEnum Type { get; set; }

        public string CmsName { get; set; }

        public Location Location { get; set; }

        public Expression Expression { get; set; }

        public string Value { get; set; }
    }
}
