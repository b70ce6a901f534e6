/*
 * Holds a static StringBuilder field, null until set, and an empty method.
 */
using System.Text;
namespace AltaRio.Core
{
    internal sealed class BuilderSiteResourceToken
    {
        internal static StringBuilder dataPosition;
        private static void TestReference()
        {
        }
    }
}
