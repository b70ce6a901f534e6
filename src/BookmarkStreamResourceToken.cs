/*
 * Returns the runtime type handle of GoogleMalwareClient, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class BookmarkStreamResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Google.GoogleMalwareClient).TypeHandle;
        }
    }
}
