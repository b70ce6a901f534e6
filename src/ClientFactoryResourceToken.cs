/*
 * Holds a static string field, null until set, and an empty method.
 */
namespace AltaRio.Core
{
    internal sealed class ClientFactoryResourceToken
    {
        internal static string dataPosition;
        private static void TestReference()
        {
        }
    }
}
