// Stand-in for Google.Apis.Analytics.v3 (not served). PageSpeedClient.4.cs imports this
// namespace and uses none of its types, so it holds only a placeholder type that makes it exist.
namespace Google.Apis.Analytics.v3
{
    /// <summary>Placeholder: nothing in AltaRio.Core takes a type from this namespace.</summary>
    public static class NamespacePlaceholder
    {
    }
}

