/*
 * Returns the runtime type handle of AbstractLicenseValidator, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class BitmapHelperResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Licensing.AbstractLicenseValidator).TypeHandle;
        }
    }
}
