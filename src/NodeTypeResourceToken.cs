/*
 * Holds a static field of type Link and an empty private method.
 */
using AltaRio.Core.LinkAnaylzer;
namespace AltaRio.Core
{
    internal sealed class NodeTypeResourceToken
    {
        internal static Link dataPosition;
        private static void TestReference()
        {
        }
    }
}
