/*
 * Eight screen classes, numbered 0 (Desktop) to 7 (PhonePortrait) in declaration order.
 */
namespace AltaRio.Core.Scrapers
{
    public enum ScreenResolution
    {
        Desktop = 0,
        Laptop = 1,
        LargeTabletLandscape = 2,
        SmallTabletLandscape = 3,
        LargeTabletPortrait = 4,
        SmallTabletPortrait = 5,
        PhoneLandscape = 6,
        PhonePortrait = 7
    }
}
