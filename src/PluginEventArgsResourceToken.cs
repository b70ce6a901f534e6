/*
 * Casts the argument to a byte array; other types throw InvalidCastException.
 */
namespace AltaRio.Core
{
    internal sealed class PluginEventArgsResourceToken
    {
        internal static byte[] TestReference(object dataPosition)
        {
            return (System.Byte[])dataPosition;
        }
    }
}
