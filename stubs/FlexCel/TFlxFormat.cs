// Stand-in for FlexCel.Core.TFlxFormat with its font, borders and fill (FlexCel is not served):
// a cell format as the callers build it; XlsFile.SetCellFormat hands it on to ClosedXML's style.
namespace FlexCel.Core
{
    public class TFlxFormat
    {
        public TFlxFont Font { get; set; } = new TFlxFont();

        public TFlxBorders Borders { get; set; } = new TFlxBorders();

        public TFlxFillPattern FillPattern { get; set; } = new TFlxFillPattern();

        internal TFlxFormat Clone()
        {
            return new TFlxFormat
            {
                Font = new TFlxFont { Style = Font.Style },
                Borders = new TFlxBorders
                {
                    Left = Borders.Left.Clone(),
                    Right = Borders.Right.Clone(),
                    Top = Borders.Top.Clone(),
                    Bottom = Borders.Bottom.Clone()
                },
                FillPattern = new TFlxFillPattern { Pattern = FillPattern.Pattern, FgColor = FillPattern.FgColor }
            };
        }
    }

    public class TFlxFont
    {
        public TFlxFontStyles Style { get; set; }
    }

    public class TFlxBorders
    {
        public TFlxOneBorder Left { get; set; } = new TFlxOneBorder();

        public TFlxOneBorder Right { get; set; } = new TFlxOneBorder();

        public TFlxOneBorder Top { get; set; } = new TFlxOneBorder();

        public TFlxOneBorder Bottom { get; set; } = new TFlxOneBorder();
    }

    public class TFlxOneBorder
    {
        public TFlxBorderStyle Style { get; set; }

        public TExcelColor Color { get; set; }

        internal TFlxOneBorder Clone()
        {
            return new TFlxOneBorder { Style = Style, Color = Color };
        }
    }

    public class TFlxFillPattern
    {
        public TFlxPatternStyle Pattern { get; set; }

        /// <summary>The pattern's colour; for a solid pattern, the colour of the whole cell.</summary>
        public TExcelColor FgColor { get; set; }
    }
}
