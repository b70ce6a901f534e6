/*
 * Holds a static field of type Proxy and an empty private method.
 */
using AltaRio.Core.Proxies;
namespace AltaRio.Core
{
    internal sealed class DomainResourceToken
    {
        internal static Proxy dataPosition;
        private static void TestReference()
        {
        }
    }
}
