/*
 * Anchor text categories; NotChecked is 0, Unknown 1, and later members count up from 2 in
 * declaration order.
 */
namespace AltaRio.Core.LinkAnaylzer
{
    public enum AnchorTextTypeEnum
    {
        NotChecked = 0,
        
        // Other
        Unknown = 1,
        None,
        Generic,
        Brand,
        Branded, // Branded keyword
        BrandedLongTail,
        Commercial, // Commercial keyword
        CommercialLongTail,
        Url,
        AltText,
        NoAltText,
        LongTail
    }
}
