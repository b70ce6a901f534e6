/*
 * Link kinds numbered 0 to 5, including two redirect kinds.
 */
namespace AltaRio.Core.LinkAnaylzer
{
    public enum LinkTypeEnum
    {
        Text = 0,
        Image = 1,
        JavaScript = 2,
        Mention = 3,
        ThreeZeroOneRedirect = 4,
        ThreeZeroTwoRedirect = 5
    }
}
