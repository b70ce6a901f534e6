/*
 * Creates an object array of the given length, all null; negatives throw OverflowException.
 */
namespace AltaRio.Core
{
    internal sealed class MenuItemListResourceToken
    {
        internal static object[] TestReference(int dataPosition)
        {
            return new System.Object[dataPosition];
        }
    }
}
