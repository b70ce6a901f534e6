/*
 * Casts the argument to XmlElement; null passes through and other types throw.
 */
using System.Xml;
namespace AltaRio.Core
{
    internal sealed class IconTypeResourceToken
    {
        internal static XmlElement TestReference(object dataPosition)
        {
            return (System.Xml.XmlElement)dataPosition;
        }
    }
}
