/*
 * Holds a static field of type Domain and an empty private method.
 */
namespace AltaRio.Core
{
    internal sealed class AspectTokenResourceToken
    {
        internal static Domain dataPosition;
        private static void TestReference()
        {
        }
    }
}
