/*
 * Holds a static ThreadStart field, null until set, and an empty method.
 */
using System.Threading;
namespace AltaRio.Core
{
    internal sealed class BuilderLoaderResourceToken
    {
        internal static ThreadStart dataPosition;
        private static void TestReference()
        {
        }
    }
}
