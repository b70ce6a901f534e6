/*
 * Redirect kinds numbered 0 to 3, None first, Unknown last.
 */
namespace AltaRio.Core.LinkAnaylzer
{
    public enum RedirectTypeEnum
    {
        None = 0,
        ThreeZeroOne = 1,
        ThreeZeroTwo = 2,
        Unknown = 3
    }
}
