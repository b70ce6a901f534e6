// Namespaces of this library that files import but take no type from: AltaRio.Core.Apis and
// AltaRio.Core.DbEntities (AhrefsClient.UrlRank.cs), AltaRio.Core.ToolsAndSettings (PageSpeedClient.MobileReady.cs),
// AltaRio.Core.PageSpeed.Entities and AltaRio.Core.MobilePageSpeed.Entities (FileBuilder.Header.cs),
// AltaRio.Core.Google.Client(.Analytics, .SearchConsole), AltaRio.Core.External and
// AltaRio.Core.Versioning (FileBuilder.CellsAndCombine.cs).
namespace AltaRio.Core.Apis
{
}

namespace AltaRio.Core.DbEntities
{
}

namespace AltaRio.Core.ToolsAndSettings
{
}

namespace AltaRio.Core.PageSpeed.Entities
{
}

namespace AltaRio.Core.MobilePageSpeed.Entities
{
}

namespace AltaRio.Core.Google.Client.Analytics
{
}

namespace AltaRio.Core.Google.Client.SearchConsole
{
}

namespace AltaRio.Core.External
{
}

namespace AltaRio.Core.Versioning
{
}
