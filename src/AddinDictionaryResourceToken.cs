/*
 * Returns the runtime type handle of AutoUpdateService, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class AddinDictionaryResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Utilities.AutoUpdateService).TypeHandle;
        }
    }
}
