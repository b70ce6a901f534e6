// Stand-in for Google.Apis.Analytics.v3 (not served). PageSpeedClient.4.cs and DataCollector.cs
// import its namespaces and use none of their types, so each namespace holds only a placeholder
// type that makes it exist.
namespace Google.Apis.Analytics.v3
{
    /// <summary>Placeholder: nothing in AltaRio.Core takes a type from this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}

namespace Google.Apis.Analytics.v3.Data
{
    /// <summary>Placeholder: nothing in AltaRio.Core takes a type from this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}
