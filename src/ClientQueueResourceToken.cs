/*
 * Returns the runtime type handle of ReadabilityCheckerCsQuery, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class ClientQueueResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Scrapers.ReadabilityCheckerCsQuery).TypeHandle;
        }
    }
}
