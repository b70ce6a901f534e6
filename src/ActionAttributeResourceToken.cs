/*
 * Holds a static Uri field, null until set, and an empty method.
 */
namespace AltaRio.Core
{
    internal sealed class ActionAttributeResourceToken
    {
        internal static System.Uri dataPosition;
        private static void TestReference()
        {
        }
    }
}
