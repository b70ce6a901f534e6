/*
 * Exposes read-only string settings: MK, MUrl, several URL format strings for sharing sites, and
 * AvailableWhoisTlds, Tlds and SiteTypes, each a single string.
 */
namespace AltaRio.Core
{
    public interface IStrings
    {
        string MK { get; }

        string MUrl { get; }

        string FacebookUrlFormat { get; }

        string TwitterUrlFormat { get; }

        string PinterestUrlFormat { get; }

        string LinkedInUrlFormat { get; }

        string GooglePlusUrlFormat { get; }

        string RedditUrlFormat { get; }

        string DeliciousUrlFormat { get; }

        string StumbleUrlFormat { get; }
        
        string AvailableWhoisTlds { get; }

        string Tlds { get; }

        string SiteTypes { get; }
    }
}
