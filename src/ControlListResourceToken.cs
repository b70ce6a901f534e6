/*
 * Holds a static ICredentials field, null until set, and an empty method.
 */
using System.Net;
namespace AltaRio.Core
{
    internal sealed class ControlListResourceToken
    {
        internal static System.Net.ICredentials dataPosition;
        private static void TestReference()
        {
        }
    }
}
