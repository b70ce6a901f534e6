/*
 * Holds a static ConcurrentBag of Domain, null until assigned, and an empty method.
 */
namespace AltaRio.Core
{
    internal sealed class BookmarkOptionsResourceToken
    {
        internal static System.Collections.Concurrent.ConcurrentBag<Domain> dataPosition;
        private static void TestReference()
        {
        }
    }
}
