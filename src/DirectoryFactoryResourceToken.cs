/*
 * Holds a static XmlNode field, null until set, and an empty method.
 */
using System.Xml;
namespace AltaRio.Core
{
    internal sealed class DirectoryFactoryResourceToken
    {
        internal static XmlNode dataPosition;
        private static void TestReference()
        {
        }
    }
}
