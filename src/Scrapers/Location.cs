/*
 * Match targets, from AnchorText (0) to HttpHeader (15), and comparisons Contains, BeginsWith,
 * EndsWith and EqualTo, numbered 0 to 3.
 */
namespace AltaRio.Core.Scrapers
{
    public enum Location
    {
        AnchorText = 0,
        AnchorHref = 1,
        MetaContent = 2,
        Title = 3,
        ImageAlt = 4,
        ImageSrc = 5,
        LinkHref = 6,
        ScriptSrc = 7,
        ScriptCode = 8,
        IframeSrc = 9,
        Id = 10,
        Class = 11,
        Name = 12,
        Url = 13,
        Domain = 14,
        HttpHeader = 15
    }

    public enum Expression
    {
        Contains = 0,
        BeginsWith = 1,
        EndsWith = 2,
        EqualTo = 3
    }
}
