/*
 * Link scores numbered Review (0) through Blacklist (7), plus a Live (0) or Dead (1) status.
 */
namespace AltaRio.Core.LinkAnaylzer
{
    public enum LinkScore
    {
        Review = 0,
        Ignore = 1,
        Optimized = 2,
        Low = 3,
        Suspect = 4,
        Unnatural = 5,
        Whitelist = 6,
        Blacklist = 7
    }

    public enum LinkStatusEnum
    {
        Live = 0,
        Dead = 1
    }
}
