/*
 * Casts the argument to a regex Match; null passes through and other types throw
 * InvalidCastException.
 */
using System.Text.RegularExpressions;
namespace AltaRio.Core
{
    internal sealed class DialogLayoutResourceToken
    {
        internal static Match TestReference(object dataPosition)
        {
            return (System.Text.RegularExpressions.Match)dataPosition;
        }
    }
}
