/*
 * Casts the argument to RequestState; a value of another type throws InvalidCastException.
 */
using AltaRio.Core.Scrapers;
namespace AltaRio.Core
{
    internal sealed class ControlInfoResourceToken
    {
        internal static RequestState TestReference(object dataPosition)
        {
            return (AltaRio.Core.Scrapers.RequestState)dataPosition;
        }
    }
}
