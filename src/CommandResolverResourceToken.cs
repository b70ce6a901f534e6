/*
 * Returns the runtime type handle of PageSpeedData, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class CommandResolverResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.PageSpeed.PageSpeedData).TypeHandle;
        }
    }
}
