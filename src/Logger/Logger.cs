// The namespace that FileBuilder.CellsAndCombine.cs, UsageMetrics.cs and Utilities.cs name in a using; nothing
// is used from it.
namespace AltaRio.Core.Logger
{
}
