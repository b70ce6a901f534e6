/*
 * Returns the handle of the constructed Nullable of int type, with no input.
 */
namespace AltaRio.Core
{
    internal sealed class NodeLoaderResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(int?).TypeHandle;
        }
    }
}
