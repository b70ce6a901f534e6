/*
 * Holds a static string-to-string Dictionary field, null until assigned, and an empty private
 * method.
 */
using System.Collections.Generic;
namespace AltaRio.Core
{
    internal sealed class FunctionDictionaryResourceToken
    {
        internal static Dictionary<string, string> dataPosition;
        private static void TestReference()
        {
        }
    }
}
