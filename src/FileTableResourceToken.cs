/*
 * Returns the runtime type handle of LicensingHelper, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class FileTableResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Licensing.LicensingHelper).TypeHandle;
        }
    }
}
