/*
 * Returns the runtime type handle of string, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class DockingPaneSetResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(string).TypeHandle;
        }
    }
}
