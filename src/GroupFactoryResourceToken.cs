/*
 * Holds a static field of the MajesticSeo DataTable type and an empty method.
 */
using AltaRio.Core.ThirdPartyMetrics.MajesticSeo;
namespace AltaRio.Core
{
    internal sealed class GroupFactoryResourceToken
    {
        internal static DataTable dataPosition;
        private static void TestReference()
        {
        }
    }
}
