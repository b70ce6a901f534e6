// Stand-in for FlexCel.XlsAdapter.XlsFile (FlexCel is not served): the workbook calls AltaRio.Core
// makes, handed on to ClosedXML. Rows, columns and sheets are numbered from 1. Text given to
// SetCellFromString becomes a number when it reads as one in the current culture; any other text,
// dates and text starting with "=" included, is kept as text, so no formula is ever made from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ClosedXML.Excel;
using FlexCel.Core;

namespace FlexCel.XlsAdapter
{
    public class XlsFile
    {
        private readonly bool _allowOverwritingFiles;
        private readonly List<TFlxFormat> _formats = new List<TFlxFormat>();
        private readonly Dictionary<(int Sheet, int Row, int Col), int> _cellFormats = new Dictionary<(int Sheet, int Row, int Col), int>();
        private XLWorkbook _workbook;
        private int _activeSheet;

        public XlsFile(bool allowOverwritingFiles)
        {
            _allowOverwritingFiles = allowOverwritingFiles;
        }

        /// <summary>Starts an empty workbook of sheetCount sheets ("Sheet1"...); sheet 1 is active.</summary>
        public void NewFile(int sheetCount, TExcelFileFormat fileFormat)
        {
            if (sheetCount < 1)
                throw new ArgumentOutOfRangeException(nameof(sheetCount));

            _workbook?.Dispose();
            _workbook = new XLWorkbook();
            for (var i = 1; i <= sheetCount; i++)
                _workbook.Worksheets.Add("Sheet" + i);

            _activeSheet = 1;
            _formats.Clear();
            // Format 0 is the default one every cell starts with.
            _formats.Add(new TFlxFormat());
            _cellFormats.Clear();
        }

        /// <summary>The sheet that every other call acts on.</summary>
        public int ActiveSheet
        {
            set
            {
                if (value < 1 || value > SheetCount)
                    throw new ArgumentOutOfRangeException(nameof(value));
                _activeSheet = value;
            }
        }

        public string SheetName
        {
            set { Sheet.Name = value; }
        }

        public int SheetCount => Workbook.Worksheets.Count;

        /// <summary>Appends one sheet after the last one.</summary>
        public void AddSheet()
        {
            Workbook.Worksheets.Add();
        }

        /// <summary>
        /// Whether Excel runs its compatibility check on saving. ClosedXML writes no such flag,
        /// which is the same as false.
        /// </summary>
        public bool OptionsCheckCompatibility { get; set; }

        /// <summary>The active sheet's print settings; only the orientation is kept by ClosedXML.</summary>
        public TPrintOptions PrintOptions
        {
            set
            {
                Sheet.PageSetup.PageOrientation = (value & TPrintOptions.Orientation) != 0
                    ? XLPageOrientation.Portrait
                    : XLPageOrientation.Landscape;
            }
        }

        /// <summary>
        /// Writes value as it is: numbers as numbers, text as text (never converted), null as an
        /// empty cell.
        /// </summary>
        public void SetCellValue(int row, int col, object value)
        {
            Sheet.Cell(row, col).Value = ToCellValue(value);
        }

        public void SetCellFromString(int row, int col, string value)
        {
            double number;
            if (value != null &&
                double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number) &&
                !double.IsNaN(number) && !double.IsInfinity(number))
            {
                SetCellValue(row, col, number);
                return;
            }

            SetCellValue(row, col, value);
        }

        public void SetCellFromString(int row, int col, TRichString value)
        {
            SetCellFromString(row, col, value?.Value);
        }

        /// <summary>A copy of the format the cell shows, to change and add with AddFormat.</summary>
        public TFlxFormat GetCellVisibleFormatDef(int row, int col)
        {
            int xf;
            if (!_cellFormats.TryGetValue((_activeSheet, row, col), out xf))
                xf = 0;
            return _formats[xf].Clone();
        }

        /// <summary>Adds a copy of format to the workbook and returns its index for SetCellFormat.</summary>
        public int AddFormat(TFlxFormat format)
        {
            if (format == null)
                throw new ArgumentNullException(nameof(format));
            _formats.Add(format.Clone());
            return _formats.Count - 1;
        }

        /// <summary>Gives the cell the format at index XF (from AddFormat), replacing the one it had.</summary>
        public void SetCellFormat(int row, int col, int XF)
        {
            if (XF < 0 || XF >= _formats.Count)
                throw new ArgumentOutOfRangeException(nameof(XF));

            var format = _formats[XF];
            var style = Sheet.Cell(row, col).Style;

            style.Font.Bold = (format.Font.Style & TFlxFontStyles.Bold) != 0;

            style.Border.LeftBorder = ToBorderStyle(format.Borders.Left.Style);
            style.Border.LeftBorderColor = format.Borders.Left.Color.ToXLColor();
            style.Border.RightBorder = ToBorderStyle(format.Borders.Right.Style);
            style.Border.RightBorderColor = format.Borders.Right.Color.ToXLColor();
            style.Border.TopBorder = ToBorderStyle(format.Borders.Top.Style);
            style.Border.TopBorderColor = format.Borders.Top.Color.ToXLColor();
            style.Border.BottomBorder = ToBorderStyle(format.Borders.Bottom.Style);
            style.Border.BottomBorderColor = format.Borders.Bottom.Color.ToXLColor();

            switch (format.FillPattern.Pattern)
            {
                case TFlxPatternStyle.Solid:
                    style.Fill.PatternType = XLFillPatternValues.Solid;
                    // For a solid fill, ClosedXML's BackgroundColor is the colour the cell shows.
                    style.Fill.BackgroundColor = format.FillPattern.FgColor.ToXLColor();
                    break;
                default:
                    style.Fill.PatternType = XLFillPatternValues.None;
                    break;
            }

            _cellFormats[(_activeSheet, row, col)] = XF;
        }

        /// <summary>Sets the width of columns col1 to col2, in 1/256 of a character.</summary>
        public void SetColWidth(int col1, int col2, int width)
        {
            for (var col = col1; col <= col2; col++)
                Sheet.Column(col).Width = width / 256.0;
        }

        /// <summary>Writes the workbook as .xlsx; the active sheet is the one Excel opens on.</summary>
        public void Save(string fileName)
        {
            if (!_allowOverwritingFiles && File.Exists(fileName))
                throw new IOException("The file \"" + fileName + "\" already exists.");

            for (var i = 1; i <= SheetCount; i++)
            {
                var sheet = Workbook.Worksheet(i);
                sheet.TabSelected = i == _activeSheet;
                sheet.TabActive = i == _activeSheet;
            }

            Workbook.SaveAs(fileName);
        }

        private XLWorkbook Workbook
        {
            get
            {
                if (_workbook == null)
                    throw new InvalidOperationException("No workbook: call NewFile first.");
                return _workbook;
            }
        }

        private IXLWorksheet Sheet => Workbook.Worksheet(_activeSheet);

        private static XLCellValue ToCellValue(object value)
        {
            switch (value)
            {
                case null:
                    return Blank.Value;
                case TRichString richString:
                    return richString.Value;
                case double number when double.IsNaN(number) || double.IsInfinity(number):
                    // A cell cannot hold these, so they are kept as their text.
                    return number.ToString(CultureInfo.CurrentCulture);
                default:
                    return XLCellValue.FromObject(value, CultureInfo.CurrentCulture);
            }
        }

        private static XLBorderStyleValues ToBorderStyle(TFlxBorderStyle style)
        {
            switch (style)
            {
                case TFlxBorderStyle.Thin:
                    return XLBorderStyleValues.Thin;
                default:
                    return XLBorderStyleValues.None;
            }
        }
    }
}
