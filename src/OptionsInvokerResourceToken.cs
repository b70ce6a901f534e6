/*
 * Casts the argument with as, giving a Stream or null otherwise.
 */
using System.IO;
namespace AltaRio.Core
{
    internal sealed class OptionsInvokerResourceToken
    {
        internal static Stream TestReference(object dataPosition)
        {
            return dataPosition as System.IO.Stream;
        }
    }
}
