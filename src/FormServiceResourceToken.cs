/*
 * Resets the referenced nullable bool to null, discarding its previous value.
 */
namespace AltaRio.Core
{
    internal sealed class FormServiceResourceToken
    {
        internal static void TestReference(ref bool? dataPosition)
        {
            dataPosition = default(bool?);
        }
    }
}
