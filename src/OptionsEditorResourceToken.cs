/*
 * Casts the argument to HttpWebRequest; null passes through and other types throw
 * InvalidCastException.
 */
using System.Net;
namespace AltaRio.Core
{
    internal sealed class OptionsEditorResourceToken
    {
        internal static HttpWebRequest TestReference(object dataPosition)
        {
            return (System.Net.HttpWebRequest)dataPosition;
        }
    }
}
