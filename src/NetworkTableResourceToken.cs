/*
 * Holds a static CsQuery CQ field, null until set, and an empty method.
 */
using CsQuery;
namespace AltaRio.Core
{
    internal sealed class NetworkTableResourceToken
    {
        internal static CQ dataPosition;
        private static void TestReference()
        {
        }
    }
}
