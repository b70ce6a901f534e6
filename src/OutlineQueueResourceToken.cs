/*
 * Returns the runtime type handle of float, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class OutlineQueueResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(float).TypeHandle;
        }
    }
}
