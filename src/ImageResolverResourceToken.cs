/*
 * Returns the runtime type handle of Properties.Resources, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class ImageResolverResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Properties.Resources).TypeHandle;
        }
    }
}
