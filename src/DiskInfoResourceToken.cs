/*
 * Casts the argument to ConstructorInfo; null passes through and other types throw
 * InvalidCastException.
 */
using System.Reflection;
namespace AltaRio.Core
{
    internal sealed class DiskInfoResourceToken
    {
        internal static ConstructorInfo TestReference(object dataPosition)
        {
            return (System.Reflection.ConstructorInfo)dataPosition;
        }
    }
}
