// Stand-in for the FlexCel.Core enums AltaRio.Core uses (FlexCel is not served); XlsFile hands
// the workbook on to ClosedXML, which is given each value in its own terms. Only the members the
// callers name, plus None where a flag set or a new format starts empty.
using System;

namespace FlexCel.Core
{
    /// <summary>The file format a new workbook is made for; ClosedXML always writes .xlsx.</summary>
    public enum TExcelFileFormat
    {
        v2010
    }

    /// <summary>Print settings of the active sheet.</summary>
    [Flags]
    public enum TPrintOptions
    {
        /// <summary>Set: portrait; clear: landscape.</summary>
        Orientation = 1,
        /// <summary>Set: the printer-specific settings (paper, scale, copies) are not valid and defaults apply.</summary>
        NoPls = 2
    }

    [Flags]
    public enum TFlxFontStyles
    {
        None = 0,
        Bold = 1
    }

    public enum TFlxBorderStyle
    {
        None,
        Thin
    }

    public enum TFlxPatternStyle
    {
        None,
        Solid
    }

    public enum TThemeColor
    {
        Background1
    }
}
