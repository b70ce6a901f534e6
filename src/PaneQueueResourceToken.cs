/*
 * Returns the runtime type handle of int, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class PaneQueueResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(int).TypeHandle;
        }
    }
}
