/*
 * Holds a static List of string field, null until set, and an empty method.
 */
using System.Collections.Generic;
namespace AltaRio.Core
{
    internal sealed class EditorSetResourceToken
    {
        internal static List<string> dataPosition;
        private static void TestReference()
        {
        }
    }
}
