/*
 * Casts the argument with as, giving null unless it is a WebException.
 */
using System.Net;
namespace AltaRio.Core
{
    internal sealed class AddinScopeResourceToken
    {
        internal static WebException TestReference(object dataPosition)
        {
            return dataPosition as System.Net.WebException;
        }
    }
}
