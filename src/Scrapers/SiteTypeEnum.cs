/*
 * Site categories with explicit numbers; 16 to 19 are Good, Bad, Disavowed and NotChecked, and
 * NotChecked is 19, not 0 like Unknown.
 */
namespace AltaRio.Core.Scrapers
{
    public enum SiteTypeEnum
    {
        Unknown = 0,
        Directory = 1,
        Forum = 2,
        Blog = 3,
        Article = 4,
        Bookmarking = 5,
        Social = 6,
        Shopping = 7,
        Website = 8,
        Web20 = 9,
        Gallery = 10,
        Video = 11,
        Wiki = 12,
        Voucher = 13,
        Cms = 14,
        PressRelease = 15,
        Good = 16,
        Bad = 17,
        Disavowed = 18,
        NotChecked = 19
    }
}
