/*
 * Returns the runtime type handle of decimal, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class DomainTokenResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(decimal).TypeHandle;
        }
    }
}
