/*
 * Holds a static Stream field, null until set, and an empty method.
 */
using System.IO;
namespace AltaRio.Core
{
    internal sealed class MenuAttributeResourceToken
    {
        internal static Stream dataPosition;
        private static void TestReference()
        {
        }
    }
}
