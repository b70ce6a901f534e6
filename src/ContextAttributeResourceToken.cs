/*
 * Returns the runtime type handle of IpAddressToCountry, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class ContextAttributeResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Lookups.IpAddressToCountry).TypeHandle;
        }
    }
}
