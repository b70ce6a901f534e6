// Stand-in for CsQuery (the library is not served; the work is handed on to AngleSharp).
// AltaRio.Core names the namespaces CsQuery.Output and CsQuery.Utility only in using lines and
// uses nothing from them; each holds one placeholder type so that those using lines compile.
namespace CsQuery.Output
{
    // Placeholder: nothing in CsQuery.Output is used.
    internal static class OutputPlaceholder
    {
    }
}

namespace CsQuery.Utility
{
    // Placeholder: nothing in CsQuery.Utility is used.
    internal static class UtilityPlaceholder
    {
    }
}
