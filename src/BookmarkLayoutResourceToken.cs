/*
 * Resets the referenced nullable int to null, discarding its previous value.
 */
namespace AltaRio.Core
{
    internal sealed class BookmarkLayoutResourceToken
    {
        internal static void TestReference(ref int? dataPosition)
        {
            dataPosition = default(int?);
        }
    }
}
