/*
 * Casts the argument with as, giving an HttpWebRequest, or null for anything else.
 */
using System.Net;
namespace AltaRio.Core
{
    internal sealed class PluginFactoryResourceToken
    {
        internal static HttpWebRequest TestReference(object dataPosition)
        {
            return dataPosition as System.Net.HttpWebRequest;
        }
    }
}
