/*
 * Returns the runtime type handle of LicensingHelperOld, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class ActivityResolverResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Licensing.LicensingHelperOld).TypeHandle;
        }
    }
}
