/*
 * Returns the runtime type handle of PageSpeedClient, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class BookmarkInvokerResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.PageSpeed.PageSpeedClient).TypeHandle;
        }
    }
}
