/*
 * Holds a static PageResponse field and an empty private method, with nothing else.
 */
using AltaRio.Core.Scrapers;
namespace AltaRio.Core
{
    internal sealed class PartitionCollectionResourceToken
    {
        internal static PageResponse dataPosition;
        private static void TestReference()
        {
        }
    }
}
