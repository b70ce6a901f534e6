/*
 * Returns the runtime type handle of System.MulticastDelegate, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class ConfigTreeResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(System.MulticastDelegate).TypeHandle;
        }
    }
}
