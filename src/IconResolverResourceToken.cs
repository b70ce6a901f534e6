/*
 * Holds a static IPEndPoint field, null until set, and an empty method.
 */
using System.Net;
namespace AltaRio.Core
{
    internal sealed class IconResolverResourceToken
    {
        internal static IPEndPoint dataPosition;
        private static void TestReference()
        {
        }
    }
}
