/*
 * Casts the argument with as, giving a JArray, or null for anything else.
 */
using Newtonsoft.Json.Linq;
namespace AltaRio.Core
{
    internal sealed class MethodStackResourceToken
    {
        internal static JArray TestReference(object dataPosition)
        {
            return dataPosition as Newtonsoft.Json.Linq.JArray;
        }
    }
}
