/*
 * Returns the runtime type handle of LicensingResponse, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class DirectoryTypeResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Licensing.LicensingResponse).TypeHandle;
        }
    }
}
