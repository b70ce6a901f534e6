/*
 * Link positions, numbered explicitly from Unknown (0) to Profile (11).
 */
using AltaRio.Core.Extensions;

namespace AltaRio.Core.LinkAnaylzer
{
    public enum LinkLocationEnum
    {
        Unknown = 0,
        Header = 1,
        Content = 2,
        Sidebar = 3,
        Footer = 4,
        Comments = 5,
        Trackback = 6,
        Bio = 7,
        Advert = 8,
        Signature = 9,
        Post = 10,
        Profile = 11
    }
}
