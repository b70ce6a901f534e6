// Stand-in for the FlexCel.Report and FlexCel.Render namespaces (FlexCel is not served; its
// workbook work is handed on to ClosedXML). AltaRio.Core names them only in using directives and
// uses nothing from them, so each holds one placeholder type that lets the directive resolve.
namespace FlexCel.Report
{
    /// <summary>Placeholder: nothing from FlexCel.Report is used.</summary>
    internal static class ReportPlaceholder
    {
    }
}

namespace FlexCel.Render
{
    /// <summary>Placeholder: nothing from FlexCel.Render is used.</summary>
    internal static class RenderPlaceholder
    {
    }
}
