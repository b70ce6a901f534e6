/*
 * Casts the argument to HttpWebResponse; null passes through and other types throw
 * InvalidCastException.
 */
using System.Net;
namespace AltaRio.Core
{
    internal sealed class DeviceProviderResourceToken
    {
        internal static HttpWebResponse TestReference(object dataPosition)
        {
            return (System.Net.HttpWebResponse)dataPosition;
        }
    }
}
