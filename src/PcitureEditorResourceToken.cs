/*
 * Casts the argument to MethodInfo; null passes through and other types throw
 * InvalidCastException.
 */
using System.Reflection;
namespace AltaRio.Core
{
    internal sealed class PcitureEditorResourceToken
    {
        internal static MethodInfo TestReference(object dataPosition)
        {
            return (System.Reflection.MethodInfo)dataPosition;
        }
    }
}
