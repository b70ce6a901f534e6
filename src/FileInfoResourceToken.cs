/*
 * Holds a static byte array field, null until set, and an empty method.
 */
using System.Reflection.Emit;
namespace AltaRio.Core
{
    internal sealed class FileInfoResourceToken
    {
        internal static byte[] dataPosition;
        private static void TestReference()
        {
        }
    }
}
