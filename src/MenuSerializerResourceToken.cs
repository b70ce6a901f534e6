/*
 * Holds a static List of Domain field, null until set, and an empty method.
 */
using System.Collections.Generic;
namespace AltaRio.Core
{
    internal sealed class MenuSerializerResourceToken
    {
        internal static List<Domain> dataPosition;
        private static void TestReference()
        {
        }
    }
}
