/*
 * Line kinds for robots parsing, with Unknown as the last member.
 */
namespace AltaRio.Core.Robots
{
    namespace Enums
    {
        internal enum LineType
        {
            Comment,
            UserAgent,
            Sitemap,
            AccessRule,
            CrawlDelayRule,
            Unknown
        }
    }
}
