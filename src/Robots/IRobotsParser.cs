/*
 * Per-user-agent queries: whether a path is allowed or indexable, and crawl delay as long.
 */
namespace AltaRio.Core.Robots
{
    namespace Interfaces
    {
        internal interface IRobotsParser
        {
            bool IsPathAllowed(string userAgent, string path);
            bool IsPathIndexable(string userAgent, string path);

            long CrawlDelay(string userAgent);
        }
    }
}
