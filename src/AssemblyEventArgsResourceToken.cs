/*
 * Returns the runtime type handle of LicenseType, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class AssemblyEventArgsResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Licensing.LicenseType).TypeHandle;
        }
    }
}
