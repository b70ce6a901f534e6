/*
 * Creates a CSharpArgumentInfo array of the given length with every slot null; a negative length
 * throws OverflowException.
 */
using Microsoft.CSharp.RuntimeBinder;
namespace AltaRio.Core
{
    internal sealed class NodeEditorResourceToken
    {
        internal static CSharpArgumentInfo[] TestReference(int dataPosition)
        {
            return new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[dataPosition];
        }
    }
}
