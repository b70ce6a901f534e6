/*
 * List kinds: None (0), Black, White, Disavow, Suspect.
 */
namespace AltaRio.Core.LinkAnaylzer
{
    public enum ListType
    {
        None = 0,
        Black = 1,
        White = 2,
        Disavow = 3,
        Suspect = 4
    }
}
