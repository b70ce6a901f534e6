/*
 * Decides how suspicious each backlink on a crawled page is, and separately rates a domain's
 * trust. ScoreLink follows a fixed order. Whitelist, blacklist, rel nofollow, robots nofollow, an
 * internal host and more than 500 external links each set a final score and return. Otherwise the
 * site type sets a base score and reason, LinkLocation may lower or raise it, and a commercial
 * anchor escalates it one step. DomainTrust buckets a domain by PageRank and TrustFlow, then may
 * downgrade it to None using TrustFlow against CitationFlow.
 */
using System;
using AltaRio.Core.FileBuilder;

namespace AltaRio.Core.LinkAnaylzer
{
    public class LinkRanker
    {
        private enum Trust
        {
            Low,
            Normal,
            High,
        }

        /// <summary>
        /// Fallback reason written at the end of ScoreLink whenever no other reason was built.
        /// </summary>
        internal static readonly string ReviewMessage = "Check as no unnatural link signals were found";

        /// <summary>
        /// Scores every link of one page in place. urlBeingChecked is the host compared with the
        /// page host in the internal-link test.
        /// </summary>
        public static void ScoreLinks(Url url, string urlBeingChecked)
        {
            if (url.LinksFound.Count == 0) return;

            foreach (var link in url.LinksFound)
            {
                ScoreLink(url, link, urlBeingChecked);
            }
        }

        /// <summary>
        /// The early returns set precedence: a domain that is both whitelisted and blacklisted is
        /// scored Whitelist, and list membership wins over nofollow. Null list flags count as
        /// false.
        /// </summary>
        public static void ScoreLink(Url url, Link link, string urlBeingChecked)
        {
            var whitelist = url.ParentDomain.Whitelist ?? false;
            var blacklist = url.ParentDomain.Blacklist ?? false;
            var siteType = url.GetSiteType();
            
            if (whitelist)
            {
                link.ScoreReason = "This domain is in your whitelist";
                link.Score = LinkScore.Whitelist;
                return;
            }

            if (blacklist)
            {
                link.ScoreReason = "This domain is in your blacklist";
                link.Score = LinkScore.Blacklist;
                return;
            }

            if (link.NoFollow)
            {
                link.ScoreReason = "Rel nofollow";
                link.Score = LinkScore.Ignore;
                return;
            }

            if (url.RobotsNofollow ?? false)
            {
                link.ScoreReason = "Robots nofollow";
                link.Score = LinkScore.Ignore;
                return;
            }

            // Ignore internal linking
            // Happens with forum sites where users share links to their own pages
            // The host is the domain itself or one of its subdomains.
            if (url.Uri.Host == urlBeingChecked || url.Uri.Host.EndsWith("." + urlBeingChecked))
            {
                link.ScoreReason = "Internal link";
                link.Score = LinkScore.Ignore;
                return;
            }

            // More than 500 external links marks every link on the page Unnatural, before site
            // type, location or anchor are considered; exactly 500 passes.
            if (url.ExternalLinkCount > 500)
            {
                link.ScoreReason = "External link count greater 500";
                link.Score = LinkScore.Unnatural;
                return;
            }

            var commercialAnchor = link.AnchorTextType == AnchorTextTypeEnum.Commercial || link.AnchorTextType == AnchorTextTypeEnum.CommercialLongTail;

            switch (siteType)
            {
                // Article and Directory return here, so neither location nor anchor text can
                // change their Unnatural score.
                case Scrapers.SiteTypeEnum.Article:
                    link.ScoreReason = "Article directory link";
                    link.Score = LinkScore.Unnatural;
                    return;
                case Scrapers.SiteTypeEnum.Directory:
                    link.ScoreReason = "Link or web directory link";
                    link.Score = LinkScore.Unnatural;
                    return;
                // The next four site types set Suspect and fall through, so a Bio or Advert
                // location can still lower them to Low.
                case Scrapers.SiteTypeEnum.PressRelease:
                    link.ScoreReason = "Press Release site link";
                    link.Score = LinkScore.Suspect;
                    break;
                case Scrapers.SiteTypeEnum.Wiki:
                    link.ScoreReason = "Wiki site link";
                    link.Score = LinkScore.Suspect;
                    break;
                case Scrapers.SiteTypeEnum.Bookmarking:
                    link.ScoreReason = "Bookmarking site link";
                    link.Score = LinkScore.Suspect;
                    break;
                case Scrapers.SiteTypeEnum.Voucher:
                    link.ScoreReason = "Voucher site link";
                    link.Score = LinkScore.Suspect;
                    break;
                // Forum links settle anchor text here. A commercial anchor returns Unnatural at
                // once, other non-URL text gives Suspect, and a bare URL anchor gives Low with the
                // reason "Forum link".
                case Scrapers.SiteTypeEnum.Forum:
                    link.ScoreReason = "Forum link";

                    if (commercialAnchor)
                    {
                        link.ScoreReason = link.ScoreReason + " with " + FileBuilder.FileBuilder.Title(link.AnchorTextType.ToString()).ToLower() + " anchor text";
                        link.Score = LinkScore.Unnatural;
                        return;
                    }

                    if (link.AnchorTextType != AnchorTextTypeEnum.Url)
                    {
                        link.ScoreReason = link.ScoreReason + " with anchor text";
                        link.Score = LinkScore.Suspect;
                    }
                    else link.Score = LinkScore.Low;

                    break;
                default:
                    // Other site types start with no reason and Review; the location and anchor
                    // steps below may fill both in.
                    link.ScoreReason = string.Empty;
                    link.Score = LinkScore.Review;
                    break;
            }

            // Bio and Advert set Low even over an earlier Suspect. For example, a wiki link in a
            // bio ends as Low with the reason "Wiki site link in bio".
            if (link.LinkLocation == LinkLocationEnum.Bio || link.LinkLocation == LinkLocationEnum.Advert)
            {
                if (string.IsNullOrEmpty(link.ScoreReason))
                {
                    link.ScoreReason = "In " + link.LinkLocation.ToString().ToLower();
                }
                else
                {
                    link.ScoreReason = link.ScoreReason + " in " + link.LinkLocation.ToString().ToLower();
                }

                link.Score = LinkScore.Low;
            }
            else if (link.LinkLocation == LinkLocationEnum.Profile ||
                   link.LinkLocation == LinkLocationEnum.Footer ||
                   link.LinkLocation == LinkLocationEnum.Sidebar ||
                   link.LinkLocation == LinkLocationEnum.Comments ||
                   link.LinkLocation == LinkLocationEnum.Trackback ||
                   link.LinkLocation == LinkLocationEnum.Signature)
            {
                if (string.IsNullOrEmpty(link.ScoreReason))
                {
                    link.ScoreReason = "In " + link.LinkLocation.ToString().ToLower();
                }
                else
                {
                    link.ScoreReason = link.ScoreReason + " in " + link.LinkLocation.ToString().ToLower();
                }

                // These locations also raise Low to Suspect: a forum link with a URL anchor in a
                // signature becomes Suspect, "Forum link in signature".
                link.Score = LinkScore.Suspect;
            }

            // A commercial anchor moves the score one step: Suspect becomes Unnatural here, and
            // Low becomes Suspect below. The remaining case, Review from an unclassified site in a
            // neutral location, becomes Optimized, with a reason built from the title-cased,
            // lowercased anchor type followed by "anchor text".
            if (commercialAnchor && link.Score == LinkScore.Suspect)
            {
                link.ScoreReason = link.ScoreReason + " with " + FileBuilder.FileBuilder.Title(link.AnchorTextType.ToString()).ToLower() + " anchor text";
                link.Score = LinkScore.Unnatural;
                return;
            }
            
            if (commercialAnchor && link.Score == LinkScore.Low)
            {
                link.ScoreReason = link.ScoreReason + " with " + FileBuilder.FileBuilder.Title(link.AnchorTextType.ToString()).ToLower() + " anchor text";
                link.Score = LinkScore.Suspect;
            }
            else if (commercialAnchor)
            {
                if (string.IsNullOrEmpty(link.ScoreReason))
                {
                    link.ScoreReason = FileBuilder.FileBuilder.Title(link.AnchorTextType.ToString()).ToLower() + " anchor text";
                }
                else
                {
                    link.ScoreReason = link.ScoreReason + " with " + FileBuilder.FileBuilder.Title(link.AnchorTextType.ToString()).ToLower() + " anchor text";
                }
                link.Score = LinkScore.Optimized;
            }

            // Ensure the score reason is always filled in
            // Can be left blank via logic above
            // Or left blank as it doesn't fit into any category
            // Still review the link in this case
            if (link.Score == 0 || string.IsNullOrEmpty(link.ScoreReason))
            {
                // Score == 0 means whichever LinkScore member has value zero. The score is kept
                // and only the reason is replaced.
                link.ScoreReason = ReviewMessage;
            }
        }

        /// <summary>
        /// Writes domain.Trust and domain.TrustScore. When the buckets in Trusted give None, it
        /// returns before TrustScore is computed, leaving that value unchanged.
        /// </summary>
        public static void DomainTrust(Domain domain, DataCollectorSettings settings)
        {
            domain.Trust = Trusted(domain);

            if (domain.Trust == LinkAnaylzer.DomainTrust.None)
            {
                return;
            }

            # region Calculate trust score

            decimal score = 0;

            // The ratio stays 0 when either flow is zero or less, which also keeps CitationFlow
            // zero out of the divisor.
            if (domain.CitationFlow > 0 && domain.TrustFlow > 0)
            {
                score = (decimal)domain.TrustFlow / domain.CitationFlow;
            }

            // A null PageRank makes the product null, which the ?? turns into 0. Math.Round rounds
            // half to even by default. For example, TF 20, CF 40 and PageRank 3 give 0.5 × 3 =
            // 1.5.
            var trustScore = score * domain.PageRank;
            domain.TrustScore = Math.Round(trustScore ?? 0, 1);

            long diff = domain.CitationFlow - domain.TrustFlow;

            decimal percentage = 1;

            // The gap is taken as a percentage of CitationFlow, and a gap above 40 percent sets
            // None. When CF ≤ TF the value stays at 1 and gets past this check.
            if (diff > 0)
            {
                // For example, CF 40 and TF 20 give diff 20 and 50 percent, so Trust becomes None;
                // CF 40 and TF 30 give 25 percent, which passes.
                percentage = (decimal)diff * 100 / domain.CitationFlow;
            }

            if (percentage > 40)
            {
                domain.Trust = LinkAnaylzer.DomainTrust.None;
                return;
            }

            // A zero score, from PageRank 0, -1 or null, or a zero flow, also sets None; the
            // rounded TrustScore is still stored.
            if (domain.TrustScore <= 0)
            {
                domain.Trust = LinkAnaylzer.DomainTrust.None;
            }

            # endregion
        }

        /// <summary>
        /// Each PageRank has two TrustFlow thresholds: above the upper one gives None, above the
        /// lower one gives Low, otherwise Normal. PageRank 6 never yields None. A null PageRank, or
        /// one with no case such as 3 or 5, gives Normal. For example, PageRank 2 with TrustFlow 35
        /// gives Low, and with 55 gives None.
        /// </summary>
        private static DomainTrust Trusted(Domain domain)
        {
            if (domain.PageRank != null)
            {
                switch (domain.PageRank)
                {
                    // PageRank -1 has the lowest thresholds: TrustFlow above 30 gives None, and
                    // above 10 gives Low.
                    case -1:
                        if (domain.TrustFlow > 30) return LinkAnaylzer.DomainTrust.None;

                        if (domain.TrustFlow > 10)
                        {
                            return LinkAnaylzer.DomainTrust.Low;
                        }
                        else return LinkAnaylzer.DomainTrust.Normal;

                    case 0:
                    case 1:
                        if (domain.TrustFlow > 50) return LinkAnaylzer.DomainTrust.None;

                        if (domain.TrustFlow > 20)
                        {
                            return LinkAnaylzer.DomainTrust.Low;
                        }
                        else return LinkAnaylzer.DomainTrust.Normal;

                    case 2:
                        if (domain.TrustFlow > 50) return LinkAnaylzer.DomainTrust.None;

                        if (domain.TrustFlow > 30)
                        {
                            return LinkAnaylzer.DomainTrust.Low;
                        }
                        else return LinkAnaylzer.DomainTrust.Normal;

                    case 4:
                        if (domain.TrustFlow > 60) return LinkAnaylzer.DomainTrust.None;

                        if (domain.TrustFlow > 40)
                        {
                            return LinkAnaylzer.DomainTrust.Low;
                        }
                        else return LinkAnaylzer.DomainTrust.Normal;

                    case 6:
                        if (domain.TrustFlow > 60) return LinkAnaylzer.DomainTrust.Low;
                        return LinkAnaylzer.DomainTrust.Normal;

                }
            }
            
            return LinkAnaylzer.DomainTrust.Normal;
        }
    }
}
