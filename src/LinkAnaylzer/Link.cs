/*
 * Holds everything recorded about one hyperlink: its target and anchor, its rel and visibility
 * flags, its enum-valued status, type, location, redirect and anchor classification, its XPath,
 * and a score with the reason for it. It has no behaviour of its own.
 */
using System;

namespace AltaRio.Core.LinkAnaylzer
{
    public class Link
    {
        public Uri Uri { get; set; }
        public bool NoFollow { get; set; }
        public string AnchorText { get; set; }
        public string Href { get; set; }
        public bool Hidden { get; set; }
        public bool DeepLink { get; set; }
        public bool RelAuthor { get; set; }
        public bool RelMe { get; set; }

        public LinkStatusEnum Status { get; set; }
        public LinkTypeEnum LinkType { get; set; }
        public LinkLocationEnum LinkLocation { get; set; }
        public RedirectTypeEnum Redirect { get; set; }
        public string XPath { get; set; }
        public AnchorTextTypeEnum AnchorTextType { get; set; }

        public LinkScore Score { get; set; }
        public string ScoreReason { get; set; }
    }
}
