/*
 * Returns the runtime type handle of SocialMetricsClient, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class NodeInvokerResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Scrapers.SocialMetricsClient).TypeHandle;
        }
    }
}
