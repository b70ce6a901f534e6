// Stand-in for the namespace Heijden.Dns.Portable of the Heijden DNS library (not served).
// PageSpeedTitles.cs imports it and uses none of its types; this type only makes it exist.
namespace Heijden.Dns.Portable
{
    /// <summary>Placeholder: nothing in AltaRio.Core takes a type from this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}
