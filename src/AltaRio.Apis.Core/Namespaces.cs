// Namespaces of this library that files import but take no type from
// (PageSpeedClient.4.cs, PageSpeedClient.5.cs, PageSpeedTitles.cs).
namespace AltaRio.Apis.Core.Utility
{
}

namespace AltaRio.Apis.Core.OptionSerialization
{
}
