/*
 * Holds a static HttpWebRequest field, null until set, and an empty method.
 */
using System.Net;
namespace AltaRio.Core
{
    internal sealed class NetworkEditorResourceToken
    {
        internal static HttpWebRequest dataPosition;
        private static void TestReference()
        {
        }
    }
}
