/*
 * Holds a static string-to-int Dictionary field, null until assigned, and an empty method.
 */
using System.Collections.Generic;
namespace AltaRio.Core
{
    internal sealed class PcitureSerializerResourceToken
    {
        internal static Dictionary<string, int> dataPosition;
        private static void TestReference()
        {
        }
    }
}
