/*
 * Casts the argument with as, giving null unless it is a Url array.
 */
namespace AltaRio.Core
{
    internal sealed class DirectoryEditorResourceToken
    {
        internal static Url[] TestReference(object dataPosition)
        {
            return dataPosition as Url[];
        }
    }
}
