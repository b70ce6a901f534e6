/*
 * Returns the runtime type handle of Scrapers.Expression, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class DialogSiteResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Scrapers.Expression).TypeHandle;
        }
    }
}
