/*
 * Resets the referenced nullable decimal to null, discarding its previous value.
 */
namespace AltaRio.Core
{
    internal sealed class DirectorySettingsResourceToken
    {
        internal static void TestReference(ref decimal? dataPosition)
        {
            dataPosition = default(decimal?);
        }
    }
}
