/*
 * Holds a static MemoryStream field, null until set, and an empty method.
 */
using System.IO;
namespace AltaRio.Core
{
    internal sealed class ControlStackResourceToken
    {
        internal static MemoryStream dataPosition;
        private static void TestReference()
        {
        }
    }
}
