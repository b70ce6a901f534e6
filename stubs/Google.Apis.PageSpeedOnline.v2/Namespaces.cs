// Stand-in for Google.Apis.PageSpeedOnline.v2 (not served). PageSpeedClient.5.cs and
// PageSpeedTitles.cs import its namespaces and use none of their types (PageSpeed calls go out
// through WebClient), so each namespace holds only a placeholder type that makes it exist.
namespace Google.Apis.PageSpeedOnline.v2
{
    /// <summary>Placeholder: nothing in AltaRio.Core takes a type from this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}

namespace Google.Apis.PageSpeedOnline.v2.Data
{
    /// <summary>Placeholder: nothing in AltaRio.Core takes a type from this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}
