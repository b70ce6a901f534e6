/*
 * Returns the runtime type handle of the constructed IList of JToken interface type.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace AltaRio.Core
{
    internal sealed class EditorInvokerResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(IList<JToken>).TypeHandle;
        }
    }
}
