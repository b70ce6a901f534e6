/*
 * Holds a static HtmlNode field, null until set, and an empty method.
 */
using HtmlAgilityPack;
namespace AltaRio.Core
{
    internal sealed class DiskSerializerResourceToken
    {
        internal static HtmlNode dataPosition;
        private static void TestReference()
        {
        }
    }
}
