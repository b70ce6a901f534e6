/*
 * Holds a static Encoding field, null until set, and an empty method.
 */
using System.Text;
namespace AltaRio.Core
{
    internal sealed class MenuItemTreeResourceToken
    {
        internal static Encoding dataPosition;
        private static void TestReference()
        {
        }
    }
}
