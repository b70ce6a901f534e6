/*
 * Writes a fixed summary grid onto the first worksheet of a FlexCel workbook, taking every figure
 * from a caller-supplied dictionary of named statistics. AddSummary first sizes the columns, then
 * visits cells one at a time in a hard-coded row and column order. For each cell it reads the
 * format the cell already shows, adds bold (header cells only), thin borders and a solid
 * theme-tinted fill, registers that format with the workbook and applies it, then writes either a
 * fixed label or the value GetValue returns for a fixed key. The result is several two-column
 * tables side by side: totals, live/dead and indexed figures in columns 1–3; scores and then link
 * types in 5–6; locations in 8–9; anchor types in 11–12. The workbook passed in is changed in
 * place, nothing is returned, and sheet 1 is left active.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using FlexCel.Core;
using FlexCel.XlsAdapter;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using AltaRio.Core.Utilities;

namespace AltaRio.Core.FileBuilder
{
    internal partial class FileBuilder
    {
        /// <summary>
        /// Fills sheet 1 of xls with the summary grid. statistics is only read, through GetValue,
        /// under 51 fixed keys. Nothing here adds to it or checks which keys it holds, so which
        /// figures appear depends entirely on what the producer of the dictionary stored under
        /// those exact names. The only earlier content of the sheet that matters is each target
        /// cell's current format, which becomes the base of its new one. The workbook is neither
        /// saved nor returned.
        /// </summary>
        private static void AddSummary(
            XlsFile xls,
            Dictionary<string, int> statistics)
        {
            // FlexCel numbers sheets from 1, so this selects the first sheet. Every later call in
            // this method passes only a row and a column, so all of them act on whichever sheet is
            // active. The caller's previous active sheet is not restored, and sheet 1 stays
            // selected after the method returns.
            xls.ActiveSheet = 1;
            // Widths are in 1/256ths of the default font's character width, the unit Excel and
            // FlexCel use for columns. Column 1 gets 3401, about 13.3 characters (3401 / 256 ≈
            // 13.29). That is enough for its longest label, "URLs Profiled", which is 13
            // characters. Each call passes the same first and last column, so each call sizes
            // exactly one column.
            xls.SetColWidth(1, 1, 3401);
            // Column 2 holds the totals and the Live Links and Indexed figures. 2669 / 256 ≈ 10.4
            // characters, which fits the 10-character header "Live Links" written at row 9.
            xls.SetColWidth(2, 2, 2669);
            // Column 3 carries the Dead Links and Not Indexed figures. 2925 / 256 ≈ 11.4
            // characters, which fits "Not Indexed" (11 characters), the longest text placed in
            // this column.
            xls.SetColWidth(3, 3, 2925);
            // 731 / 256 ≈ 2.9 characters makes column 4 a narrow spacer between the left block and
            // the scores table. Columns 7 and 10 get the same width below, which keeps the four
            // tables visually apart.
            xls.SetColWidth(4, 4, 731);
            // Column 5 lists the score and link-type names. 3145 / 256 ≈ 12.3 characters covers
            // its longest label, "302 Redirect" (12 characters), written at row 18.
            xls.SetColWidth(5, 5, 3145);
            // Column 6 carries the score and link-type figures and is about 10.6 characters wide
            // (2706 / 256).
            xls.SetColWidth(6, 6, 2706);
            // This is the second spacer, between the scores table and the locations table, and it
            // has the same 731 width as column 4.
            xls.SetColWidth(7, 7, 731);
            // Column 8 holds the location names. 2998 / 256 ≈ 11.7 characters leaves room for
            // "Trackback" and "Signature", 9 characters each.
            xls.SetColWidth(8, 8, 2998);
            // This is the third spacer, before the anchor table. Column 9, which holds the
            // location figures, is not given a width anywhere in this method, so it keeps whatever
            // width the sheet already had.
            xls.SetColWidth(10, 10, 731);
            // Column 11 is the widest: 5083 / 256 ≈ 19.9 characters, sized for "Commercial Long
            // Tail" (20 characters). Like column 9, column 12, which holds the anchor figures, is
            // left at its existing width.
            xls.SetColWidth(11, 11, 5083);
            // Each cell's format starts from the format the cell currently shows, which can come
            // from its row or column when the cell has none of its own. Only the properties
            // assigned below change, so everything else on that base, such as number format,
            // alignment or font face, carries into the summary. This block of steps then repeats
            // for every cell. Only the row, column, bold step, set of borders, tint and written
            // value vary.
            var format = xls.GetCellVisibleFormatDef(2, 2);
            // Assigning Bold replaces the whole set of style flags rather than adding to it. Any
            // other flag already on the base format, such as italic, is therefore dropped for
            // header cells.
            format.Font.Style =TFlxFontStyles.Bold;
            // Each edge needs both a style and a colour. Thin with Automatic gives a single thin
            // line whose colour is left to the application's automatic setting. All four edges are
            // set in this block, so a full box is drawn around this header cell.
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            // With the Solid pattern the cell is painted entirely in the pattern's foreground
            // colour, which is why the next step sets FgColor rather than a background colour.
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            // The fill is the theme's Background1 colour with a negative tint, which darkens it.
            // Header cells use about -0.15 and data cells about -0.05, so headers come out darker
            // than the rows beneath them. Because the colour is tied to the theme, changing the
            // workbook's theme changes this shading too.
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            // AddFormat registers the edited format with the workbook and returns its index, and
            // SetCellFormat assigns that index to the cell. Editing format alone would not restyle
            // the cell, because cells refer to formats by index.
            xls.SetCellFormat(2, 2, xls.AddFormat(format));
                 // Row 2, column 2 gets the "Count" header over the totals written in rows 3–7 of
                 // the same column. Row 2 column 1 is never written, so the corner above the row
                 // labels stays as the sheet already had it.
                 xls.SetCellValue(2, 2, "Count");
            // This is the header of the scores table. Column 5 names each score bucket in rows
            // 3–11, and column 6 beside it holds the matching figure. The styling steps are
            // identical to those for (2,2), so any change to the header look has to be made in
            // every header block separately.
            format = xls.GetCellVisibleFormatDef(2, 5);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(2, 5, xls.AddFormat(format));
                 xls.SetCellValue(2, 5, "Scores");
            // This is the "Count" header over column 6. Rows 3–11 of column 6 receive the lookups
            // whose keys start with "Score ".
            format = xls.GetCellVisibleFormatDef(2, 6);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(2, 6, xls.AddFormat(format));
                 xls.SetCellValue(2, 6, "Count");
            // This is the Locations header. Twelve location names fill rows 3–14 of column 8, and
            // their figures sit alongside them in column 9.
            format = xls.GetCellVisibleFormatDef(2, 8);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(2, 8, xls.AddFormat(format));
                 xls.SetCellValue(2, 8, "Locations");
            // This is the Count header for the locations table. It is placed in column 9, which
            // this method never resizes, so how much of a figure fits depends on the width the
            // sheet already gives that column.
            format = xls.GetCellVisibleFormatDef(2, 9);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(2, 9, xls.AddFormat(format));
                 xls.SetCellValue(2, 9, "Count");
            // The header text is "Anchor Text Types", but every lookup in column 12 uses keys that
            // start with "Anchor Type ", without "Text". The label is display-only, so renaming it
            // has no effect on which statistics are read.
            format = xls.GetCellVisibleFormatDef(2, 11);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(2, 11, xls.AddFormat(format));
                 xls.SetCellValue(2, 11, "Anchor Text Types");
            // This is the last header of row 2. Column 12 beneath it receives thirteen anchor-type
            // figures in rows 3–15. Row 2 thus has seven header cells, in columns 2, 5, 6, 8, 9,
            // 11 and 12, with the spacer columns and column 1 left blank.
            format = xls.GetCellVisibleFormatDef(2, 12);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(2, 12, xls.AddFormat(format));
                 xls.SetCellValue(2, 12, "Count");
            // Data and label cells differ from headers in two ways: they skip the bold step and
            // they use a lighter fill tint. Column 1, rows 3–7, holds the row labels of the first
            // totals block, and column 2 beside them holds the values.
            format = xls.GetCellVisibleFormatDef(3, 1);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            // About -0.05 is the lighter tint shared by every non-header cell. The darker -0.15
            // appears only in row 2, in rows 9 and 13 of columns 2–3, and in row 14 of columns
            // 5–6.
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(3, 1, xls.AddFormat(format));
                 // "Domains" appears three times in column 1, at rows 3, 10 and 14. Each
                 // occurrence is only a label, and the figures beside it come from a different key
                 // in each block.
                 xls.SetCellValue(3, 1, "Domains");
            format = xls.GetCellVisibleFormatDef(3, 2);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(3, 2, xls.AddFormat(format));
                 // The figure next to "Domains" comes from GetValue with the literal key
                 // "Domains". Keys here are fixed strings, so they must match exactly what the
                 // producer of statistics stores. A key spelled differently is simply a different
                 // dictionary entry.
                 xls.SetCellValue(3, 2, GetValue(statistics, "Domains"));
            format = xls.GetCellVisibleFormatDef(3, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(3, 5, xls.AddFormat(format));
                 // This is the first score label. Column 5 lists nine score names, from "None" in
                 // row 3 down to "Blacklist" in row 11, each styled as a plain data cell with a
                 // thin box and the light fill.
                 xls.SetCellValue(3, 5, "None");
            format = xls.GetCellVisibleFormatDef(3, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(3, 6, xls.AddFormat(format));
                 // Score figures use the key "Score " followed by the label, so the "None" row
                 // reads "Score None". Every score row in column 6 follows that rule, so a new
                 // score row needs both a label in column 5 and a matching prefixed key in
                 // statistics.
                 xls.SetCellValue(3, 6,
                GetValue(statistics, "Score None"));
            format = xls.GetCellVisibleFormatDef(3, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(3, 8, xls.AddFormat(format));
                 // This is the first location label. Column 8, rows 3–14, lists the twelve
                 // locations, starting with "Advert" here and ending with "Unknown" at row 14.
                 xls.SetCellValue(3, 8, "Advert");
            format = xls.GetCellVisibleFormatDef(3, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(3, 9, xls.AddFormat(format));
                 // Location figures use "Location " followed by the label: "Advert" becomes
                 // "Location Advert". All twelve rows of column 9 follow that pattern.
                 xls.SetCellValue(3, 9, GetValue(statistics, "Location Advert"));
            format = xls.GetCellVisibleFormatDef(3, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(3, 11, xls.AddFormat(format));
                 // This is the first anchor label, "Not Checked". The anchor table runs from row 3
                 // to row 15, thirteen rows, which makes it the longest single table on the sheet.
                 xls.SetCellValue(3, 11, "Not Checked");
            format = xls.GetCellVisibleFormatDef(3, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(3, 12, xls.AddFormat(format));
                 // Anchor figures use "Anchor Type " followed by the label: "Not Checked" becomes
                 // "Anchor Type Not Checked". All thirteen rows of column 12 follow this rule.
                 xls.SetCellValue(3, 12,
                GetValue(statistics, "Anchor Type Not Checked"));
            // Row 4 repeats the pattern of row 3 one line lower in each of the four tables. Every
            // cell here still fetches its own current format first, so formatting already on row 4
            // is kept as the base.
            format = xls.GetCellVisibleFormatDef(4, 1);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(4, 1, xls.AddFormat(format));
                 xls.SetCellValue(4, 1, "URLs");
            format = xls.GetCellVisibleFormatDef(4, 2);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(4, 2, xls.AddFormat(format));
                 // The second totals row reads the key "URLs", which matches its label exactly.
                 // The same is true of the "Domains", "URLs Profiled" and "URLs Skipped" rows;
                 // only "Links Found" in row 7 maps to a differently named key.
                 xls.SetCellValue(4, 2, GetValue(statistics, "URLs"));
            // Row 4, column 5 gets the second score label, "Ignore". It keeps the data styling, a
            // thin box and the light fill, like every score label beneath it down to row 11.
            format = xls.GetCellVisibleFormatDef(4, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(4, 5, xls.AddFormat(format));
                 xls.SetCellValue(4, 5, "Ignore");
            format = xls.GetCellVisibleFormatDef(4, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(4, 6, xls.AddFormat(format));
                 // This reads "Score Ignore" and writes it beside its label, in column 6 under the
                 // (2,6) "Count" header.
                 xls.SetCellValue(4, 6,
                GetValue(statistics, "Score Ignore"));
            format = xls.GetCellVisibleFormatDef(4, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(4, 8, xls.AddFormat(format));
                 // "Bio" is the second location. Its figure, read under the key "Location Bio",
                 // goes in column 9 of the same row.
                 xls.SetCellValue(4, 8, "Bio");
            format = xls.GetCellVisibleFormatDef(4, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(4, 9, xls.AddFormat(format));
                 xls.SetCellValue(4, 9,
                GetValue(statistics, "Location Bio"));
            format = xls.GetCellVisibleFormatDef(4, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(4, 11, xls.AddFormat(format));
                 // "Unknown" appears twice on the sheet: here as an anchor type, and again in
                 // column 8 at row 14 as a location. The two rows read separate keys, "Anchor Type
                 // Unknown" and "Location Unknown", so they never share a figure.
                 xls.SetCellValue(4, 11, "Unknown");
            format = xls.GetCellVisibleFormatDef(4, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(4, 12, xls.AddFormat(format));
                 // This writes the figure for the "Unknown" anchor type into column 12 of row 4.
                 xls.SetCellValue(4, 12,
                GetValue(statistics, "Anchor Type Unknown"));
            // Row 5 continues the totals labels in column 1 with the count of profiled URLs.
            format = xls.GetCellVisibleFormatDef(5, 1);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(5, 1, xls.AddFormat(format));
                 // "URLs Profiled", at 13 characters, is the longest label in column 1, and the
                 // width given to column 1 above is sized around it.
                 xls.SetCellValue(5, 1, "URLs Profiled");
            format = xls.GetCellVisibleFormatDef(5, 2);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(5, 2, xls.AddFormat(format));
                 // The key "URLs Profiled" uses the same text as its label.
                 xls.SetCellValue(5, 2, GetValue(statistics, "URLs Profiled"));
            // Row 5, column 5 holds the third score label, still inside the scores table that
            // started at row 3.
            format = xls.GetCellVisibleFormatDef(5, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(5, 5, xls.AddFormat(format));
                 xls.SetCellValue(5, 5, "Review");
            format = xls.GetCellVisibleFormatDef(5, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(5, 6, xls.AddFormat(format));
                 // The third score figure is read under that label with the "Score " prefix and
                 // written to column 6.
                 xls.SetCellValue(5, 6,
                GetValue(statistics, "Score Review"));
            format = xls.GetCellVisibleFormatDef(5, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(5, 8, xls.AddFormat(format));
                 // "Comments" is the third location in column 8.
                 xls.SetCellValue(5, 8, "Comments");
            format = xls.GetCellVisibleFormatDef(5, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(5, 9, xls.AddFormat(format));
                 // The key "Location Comments" follows the "Location " plus label rule.
                 xls.SetCellValue(5, 9,
                GetValue(statistics, "Location Comments"));
            format = xls.GetCellVisibleFormatDef(5, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(5, 11, xls.AddFormat(format));
                 // The anchor label "None" repeats the score label at (3,5). The two rows are told
                 // apart only by their keys, "Anchor Type None" here and "Score None" there, so
                 // changing one prefix never affects the other table.
                 xls.SetCellValue(5, 11, "None");
            format = xls.GetCellVisibleFormatDef(5, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(5, 12, xls.AddFormat(format));
                 // This writes the figure for the "None" anchor type into column 12.
                 xls.SetCellValue(5, 12,
                GetValue(statistics, "Anchor Type None"));
            format = xls.GetCellVisibleFormatDef(6, 1);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(6, 1, xls.AddFormat(format));
                 // "URLs Skipped" is the fourth totals label. The code writes it as an independent
                 // lookup and does not relate it to the "URLs" or "URLs Profiled" figures above.
                 xls.SetCellValue(6, 1, "URLs Skipped");
            format = xls.GetCellVisibleFormatDef(6, 2);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(6, 2, xls.AddFormat(format));
                 // The key "URLs Skipped" matches its label.
                 xls.SetCellValue(6, 2, GetValue(statistics, "URLs Skipped"));
            format = xls.GetCellVisibleFormatDef(6, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(6, 5, xls.AddFormat(format));
                 // "Low" is the fourth score label, in row 6 of column 5.
                 xls.SetCellValue(6, 5, "Low");
            format = xls.GetCellVisibleFormatDef(6, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(6, 6, xls.AddFormat(format));
                 // "Score Low" goes into column 6, row 6, following the same prefix-plus-label
                 // rule as the other scores.
                 xls.SetCellValue(6, 6, GetValue(statistics, "Score Low"));
            format = xls.GetCellVisibleFormatDef(6, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(6, 8, xls.AddFormat(format));
                 // "Content" is the fourth location in column 8.
                 xls.SetCellValue(6, 8, "Content");
            format = xls.GetCellVisibleFormatDef(6, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(6, 9, xls.AddFormat(format));
                 // The key "Location Content" fills column 9 of row 6.
                 xls.SetCellValue(6, 9,
                GetValue(statistics, "Location Content"));
            format = xls.GetCellVisibleFormatDef(6, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(6, 11, xls.AddFormat(format));
                 // "Generic" is the fourth anchor type in column 11.
                 xls.SetCellValue(6, 11, "Generic");
            format = xls.GetCellVisibleFormatDef(6, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(6, 12, xls.AddFormat(format));
                 // The key "Anchor Type Generic" supplies the figure beside it.
                 xls.SetCellValue(6, 12,
                GetValue(statistics, "Anchor Type Generic"));
            format = xls.GetCellVisibleFormatDef(7, 1);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(7, 1, xls.AddFormat(format));
                 // "Links Found" is the last label of the first totals block. Row 8 is not written
                 // in columns 1–3, which leaves a blank line before the Live Links and Dead Links
                 // block.
                 xls.SetCellValue(7, 1, "Links Found");
            format = xls.GetCellVisibleFormatDef(7, 2);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(7, 2, xls.AddFormat(format));
                 // This row's label and key differ: the text shown is "Links Found", but the
                 // figure is read from "Total Links". Searching the statistics producer for the
                 // label text will not find this entry.
                 xls.SetCellValue(7, 2,
                GetValue(statistics, "Total Links"));
            format = xls.GetCellVisibleFormatDef(7, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(7, 5, xls.AddFormat(format));
                 // "Optimized" is the fifth score label.
                 xls.SetCellValue(7, 5, "Optimized");
            format = xls.GetCellVisibleFormatDef(7, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(7, 6, xls.AddFormat(format));
                 // The key "Score Optimized" supplies the fifth score figure.
                 xls.SetCellValue(7, 6,
                GetValue(statistics, "Score Optimized"));
            format = xls.GetCellVisibleFormatDef(7, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(7, 8, xls.AddFormat(format));
                 // "Footer" is the fifth location.
                 xls.SetCellValue(7, 8, "Footer");
            format = xls.GetCellVisibleFormatDef(7, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(7, 9, xls.AddFormat(format));
                 // The key "Location Footer" fills column 9 of row 7.
                 xls.SetCellValue(7, 9,
                GetValue(statistics, "Location Footer"));
            format = xls.GetCellVisibleFormatDef(7, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(7, 11, xls.AddFormat(format));
                 // "Brand" is the fifth anchor type. It is separate from "Branded" in row 8 and
                 // "Branded Long Tail" in row 9, and each of the three has its own key.
                 xls.SetCellValue(7, 11, "Brand");
            format = xls.GetCellVisibleFormatDef(7, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(7, 12, xls.AddFormat(format));
                 // The key "Anchor Type Brand" supplies the figure for the "Brand" row.
                 xls.SetCellValue(7, 12,
                GetValue(statistics, "Anchor Type Brand"));
            // Row 8 starts at column 5. Columns 1–3 are not written in this row, which leaves the
            // gap between the totals and the Live/Dead block.
            format = xls.GetCellVisibleFormatDef(8, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(8, 5, xls.AddFormat(format));
                 xls.SetCellValue(8, 5, "Suspect");
            format = xls.GetCellVisibleFormatDef(8, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(8, 6, xls.AddFormat(format));
                 // "Score Suspect" is the sixth score figure, placed beside its label in column 6.
                 xls.SetCellValue(8, 6,
                GetValue(statistics, "Score Suspect"));
            format = xls.GetCellVisibleFormatDef(8, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(8, 8, xls.AddFormat(format));
                 // "Header" here is a location name, not a header cell, and it is styled like any
                 // other data label.
                 xls.SetCellValue(8, 8, "Header");
            format = xls.GetCellVisibleFormatDef(8, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(8, 9, xls.AddFormat(format));
                 // The key "Location Header" fills column 9 of row 8.
                 xls.SetCellValue(8, 9,
                GetValue(statistics, "Location Header"));
            format = xls.GetCellVisibleFormatDef(8, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(8, 11, xls.AddFormat(format));
                 // "Branded" is the sixth anchor type.
                 xls.SetCellValue(8, 11, "Branded");
            format = xls.GetCellVisibleFormatDef(8, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(8, 12, xls.AddFormat(format));
                 // The key "Anchor Type Branded" supplies the sixth anchor figure.
                 xls.SetCellValue(8, 12,
                GetValue(statistics, "Anchor Type Branded"));
            // Header styling (bold, darker tint) returns here for "Live Links". Unlike the row 2
            // headers, this block sets only the left, right and top borders, so the bottom edge
            // keeps whatever the base format already had. The cell below at (10,2) sets its own
            // thin top border, so a line still shows along that edge.
            format = xls.GetCellVisibleFormatDef(9, 2);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(9, 2, xls.AddFormat(format));
                 xls.SetCellValue(9, 2, "Live Links");
            format = xls.GetCellVisibleFormatDef(9, 3);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(9, 3, xls.AddFormat(format));
                 // "Dead Links" is written with all four borders set. Column 1 of row 9 is not
                 // written, so the "Domains" and "URLs" labels below have no header of their own.
                 xls.SetCellValue(9, 3, "Dead Links");
            // Data styling resumes for "Unnatural", the seventh score label.
            format = xls.GetCellVisibleFormatDef(9, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(9, 5, xls.AddFormat(format));
                 xls.SetCellValue(9, 5, "Unnatural");
            format = xls.GetCellVisibleFormatDef(9, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(9, 6, xls.AddFormat(format));
                 // The key "Score Unnatural" supplies the seventh score figure.
                 xls.SetCellValue(9, 6,
                GetValue(statistics, "Score Unnatural"));
            format = xls.GetCellVisibleFormatDef(9, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(9, 8, xls.AddFormat(format));
                 // "Post" is the seventh location.
                 xls.SetCellValue(9, 8, "Post");
            format = xls.GetCellVisibleFormatDef(9, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(9, 9, xls.AddFormat(format));
                 // The key "Location Post" fills column 9 of row 9.
                 xls.SetCellValue(9, 9,
                GetValue(statistics, "Location Post"));
            format = xls.GetCellVisibleFormatDef(9, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(9, 11, xls.AddFormat(format));
                 // "Branded Long Tail" is the seventh anchor type.
                 xls.SetCellValue(9, 11, "Branded Long Tail");
            format = xls.GetCellVisibleFormatDef(9, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(9, 12, xls.AddFormat(format));
                 // The key "Anchor Type Branded Long Tail" contains spaces and must be spelled out
                 // in full, exactly as stored.
                 xls.SetCellValue(9, 12,
                GetValue(statistics, "Anchor Type Branded Long Tail"));
            // Row 10 begins the Live/Dead rows with a second "Domains" label in column 1.
            format = xls.GetCellVisibleFormatDef(10, 1);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(10, 1, xls.AddFormat(format));
                 xls.SetCellValue(10, 1, "Domains");
            format = xls.GetCellVisibleFormatDef(10, 2);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(10, 2, xls.AddFormat(format));
                 // Under "Live Links", the domains figure comes from "Domains Found". The column
                 // header and the key suffix use different words, so the pairing is set only by
                 // position: column 2 reads the "Found" keys and column 3 the "Not Found" keys.
                 xls.SetCellValue(10, 2,
                GetValue(statistics, "Domains Found"));
            format = xls.GetCellVisibleFormatDef(10, 3);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(10, 3, xls.AddFormat(format));
                 // "Domains Not Found" is written under the "Dead Links" header, completing the
                 // first Live/Dead row.
                 xls.SetCellValue(10, 3,
                GetValue(statistics, "Domains Not Found"));
            format = xls.GetCellVisibleFormatDef(10, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(10, 5, xls.AddFormat(format));
                 // "Whitelist" is the eighth score label.
                 xls.SetCellValue(10, 5, "Whitelist");
            format = xls.GetCellVisibleFormatDef(10, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(10, 6, xls.AddFormat(format));
                 // The key "Score Whitelist" supplies the eighth score figure.
                 xls.SetCellValue(10, 6,
                GetValue(statistics, "Score Whitelist"));
            format = xls.GetCellVisibleFormatDef(10, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(10, 8, xls.AddFormat(format));
                 // "Profile" is the eighth location.
                 xls.SetCellValue(10, 8, "Profile");
            format = xls.GetCellVisibleFormatDef(10, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(10, 9, xls.AddFormat(format));
                 // The key "Location Profile" fills column 9 of row 10.
                 xls.SetCellValue(10, 9,
                GetValue(statistics, "Location Profile"));
            format = xls.GetCellVisibleFormatDef(10, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(10, 11, xls.AddFormat(format));
                 // "Commercial" is the eighth anchor type.
                 xls.SetCellValue(10, 11, "Commercial");
            format = xls.GetCellVisibleFormatDef(10, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(10, 12, xls.AddFormat(format));
                 // The key "Anchor Type Commercial" supplies the figure beside it.
                 xls.SetCellValue(10, 12,
                GetValue(statistics, "Anchor Type Commercial"));
            format = xls.GetCellVisibleFormatDef(11, 1);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(11, 1, xls.AddFormat(format));
                 // "URLs" labels the second and last row of the Live/Dead block.
                 xls.SetCellValue(11, 1, "URLs");
            format = xls.GetCellVisibleFormatDef(11, 2);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(11, 2, xls.AddFormat(format));
                 // "URLs Found" is written under Live Links.
                 xls.SetCellValue(11, 2, GetValue(statistics, "URLs Found"));
            format = xls.GetCellVisibleFormatDef(11, 3);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(11, 3, xls.AddFormat(format));
                 // "URLs Not Found" goes under Dead Links and ends that block. Row 12, columns
                 // 1–3, stays empty before the Indexed block.
                 xls.SetCellValue(11, 3, GetValue(statistics, "URLs Not Found"));
            format = xls.GetCellVisibleFormatDef(11, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(11, 5, xls.AddFormat(format));
                 // "Blacklist" ends the score list at row 11. Rows 12 and 13 of columns 5–6 are
                 // not written, which leaves two blank rows before the Link Types header at row
                 // 14.
                 xls.SetCellValue(11, 5, "Blacklist");
            format = xls.GetCellVisibleFormatDef(11, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(11, 6, xls.AddFormat(format));
                 // "Score Blacklist" is the ninth and last score lookup.
                 xls.SetCellValue(11, 6,
                GetValue(statistics, "Score Blacklist"));
            format = xls.GetCellVisibleFormatDef(11, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(11, 8, xls.AddFormat(format));
                 // "Sidebar" is the ninth location.
                 xls.SetCellValue(11, 8, "Sidebar");
            format = xls.GetCellVisibleFormatDef(11, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(11, 9, xls.AddFormat(format));
                 // The key "Location Sidebar" fills column 9 of row 11.
                 xls.SetCellValue(11, 9,
                GetValue(statistics, "Location Sidebar"));
            format = xls.GetCellVisibleFormatDef(11, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(11, 11, xls.AddFormat(format));
                 // "Commercial Long Tail", at 20 characters, is the longest label on the sheet,
                 // and it matches the width given to column 11.
                 xls.SetCellValue(11, 11, "Commercial Long Tail");
            format = xls.GetCellVisibleFormatDef(11, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(11, 12, xls.AddFormat(format));
                 // The key "Anchor Type Commercial Long Tail" supplies the ninth anchor figure.
                 xls.SetCellValue(11, 12,
                GetValue(statistics, "Anchor Type Commercial Long Tail"));
            // Row 12 writes only columns 8, 9, 11 and 12. The location and anchor tables are the
            // only ones that continue through this row without a gap.
            format = xls.GetCellVisibleFormatDef(12, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(12, 8, xls.AddFormat(format));
                 // "Signature" is the tenth location.
                 xls.SetCellValue(12, 8, "Signature");
            format = xls.GetCellVisibleFormatDef(12, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(12, 9, xls.AddFormat(format));
                 // The key "Location Signature" supplies the tenth location figure.
                 xls.SetCellValue(12, 9,
                GetValue(statistics, "Location Signature"));
            format = xls.GetCellVisibleFormatDef(12, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(12, 11, xls.AddFormat(format));
                 // The anchor label is "Url". Its key, "Anchor Type Url", uses this exact casing
                 // and is unrelated to the "URLs" totals keys in column 1's rows.
                 xls.SetCellValue(12, 11, "Url");
            format = xls.GetCellVisibleFormatDef(12, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(12, 12, xls.AddFormat(format));
                 // This writes the figure for the "Url" anchor type into column 12.
                 xls.SetCellValue(12, 12,
                GetValue(statistics, "Anchor Type Url"));
            // The "Indexed" header is styled like "Live Links": bold, darker tint, and no bottom
            // border set. The top border that (14,2) sets below draws the line between them.
            format = xls.GetCellVisibleFormatDef(13, 2);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(13, 2, xls.AddFormat(format));
                 xls.SetCellValue(13, 2, "Indexed");
            // "Not Indexed" gets a full box. Together with (13,2), it heads the last block of
            // columns 2–3, rows 14–15.
            format = xls.GetCellVisibleFormatDef(13, 3);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(13, 3, xls.AddFormat(format));
                 xls.SetCellValue(13, 3, "Not Indexed");
            format = xls.GetCellVisibleFormatDef(13, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(13, 8, xls.AddFormat(format));
                 // "Trackback" is the eleventh location.
                 xls.SetCellValue(13, 8, "Trackback");
            format = xls.GetCellVisibleFormatDef(13, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(13, 9, xls.AddFormat(format));
                 // The key "Location Trackback" fills column 9 of row 13.
                 xls.SetCellValue(13, 9,
                GetValue(statistics, "Location Trackback"));
            format = xls.GetCellVisibleFormatDef(13, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(13, 11, xls.AddFormat(format));
                 // "Alt Text" is the eleventh anchor type, and "No Alt Text" follows it in row 14.
                 xls.SetCellValue(13, 11, "Alt Text");
            format = xls.GetCellVisibleFormatDef(13, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(13, 12, xls.AddFormat(format));
                 // The key "Anchor Type Alt Text" supplies the eleventh anchor figure.
                 xls.SetCellValue(13, 12,
                GetValue(statistics, "Anchor Type Alt Text"));
            format = xls.GetCellVisibleFormatDef(14, 1);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(14, 1, xls.AddFormat(format));
                 // This is the third "Domains" label and the first row of the Indexed block.
                 xls.SetCellValue(14, 1, "Domains");
            format = xls.GetCellVisibleFormatDef(14, 2);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(14, 2, xls.AddFormat(format));
                 // "Domains Indexed" goes under the "Indexed" header. As in the Live/Dead block,
                 // column 2 reads the positive key and column 3 the "Not" key.
                 xls.SetCellValue(14, 2,
                GetValue(statistics, "Domains Indexed"));
            format = xls.GetCellVisibleFormatDef(14, 3);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(14, 3, xls.AddFormat(format));
                 // "Domains Not Indexed" is written under "Not Indexed".
                 xls.SetCellValue(14, 3,
                GetValue(statistics, "Domains Not Indexed"));
            // "Link Types" starts a second table in columns 5–6, below the scores, with its own
            // bold, darker header pair. Its data rows run from 15 to 18, further down than any
            // other table on the sheet.
            format = xls.GetCellVisibleFormatDef(14, 5);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(14, 5, xls.AddFormat(format));
                 xls.SetCellValue(14, 5, "Link Types");
            format = xls.GetCellVisibleFormatDef(14, 6);
            format.Font.Style =TFlxFontStyles.Bold;
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.149998474074526);
            xls.SetCellFormat(14, 6, xls.AddFormat(format));
                 // This writes the "Count" header over the link-type figures in column 6.
                 xls.SetCellValue(14, 6, "Count");
            format = xls.GetCellVisibleFormatDef(14, 8);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(14, 8, xls.AddFormat(format));
                 // "Unknown" is the twelfth and last location, at row 14.
                 xls.SetCellValue(14, 8, "Unknown");
            format = xls.GetCellVisibleFormatDef(14, 9);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(14, 9, xls.AddFormat(format));
                 // "Location Unknown" is the last location lookup.
                 xls.SetCellValue(14, 9,
                GetValue(statistics, "Location Unknown"));
            format = xls.GetCellVisibleFormatDef(14, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(14, 11, xls.AddFormat(format));
                 // "No Alt Text" is the twelfth anchor type.
                 xls.SetCellValue(14, 11, "No Alt Text");
            format = xls.GetCellVisibleFormatDef(14, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(14, 12, xls.AddFormat(format));
                 // The key "Anchor Type No Alt Text" supplies the twelfth anchor figure.
                 xls.SetCellValue(14, 12,
                GetValue(statistics, "Anchor Type No Alt Text"));
            format = xls.GetCellVisibleFormatDef(15, 1);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(15, 1, xls.AddFormat(format));
                 // This "URLs" label sits in row 15, the last row used in columns 1–3.
                 xls.SetCellValue(15, 1, "URLs");
            format = xls.GetCellVisibleFormatDef(15, 2);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(15, 2, xls.AddFormat(format));
                 // "URLs Indexed" is written under the Indexed header.
                 xls.SetCellValue(15, 2,
                GetValue(statistics, "URLs Indexed"));
            format = xls.GetCellVisibleFormatDef(15, 3);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(15, 3, xls.AddFormat(format));
                 // "URLs Not Indexed" is the last lookup of the left-hand block.
                 xls.SetCellValue(15, 3,
                GetValue(statistics, "URLs Not Indexed"));
            format = xls.GetCellVisibleFormatDef(15, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(15, 5, xls.AddFormat(format));
                 // "Text" is the first link type.
                 xls.SetCellValue(15, 5, "Text");
            format = xls.GetCellVisibleFormatDef(15, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(15, 6, xls.AddFormat(format));
                 // Link-type figures use "Link Type " followed by the label: "Text" becomes "Link
                 // Type Text".
                 xls.SetCellValue(15, 6,
                GetValue(statistics, "Link Type Text"));
            format = xls.GetCellVisibleFormatDef(15, 11);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(15, 11, xls.AddFormat(format));
                 // "Long Tail" is the thirteenth and last anchor type, at row 15. Its key is
                 // separate from the branded and commercial long-tail rows.
                 xls.SetCellValue(15, 11, "Long Tail");
            format = xls.GetCellVisibleFormatDef(15, 12);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(15, 12, xls.AddFormat(format));
                 // "Anchor Type Long Tail" is the final anchor lookup.
                 xls.SetCellValue(15, 12,
                GetValue(statistics, "Anchor Type Long Tail"));
            format = xls.GetCellVisibleFormatDef(16, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(16, 5, xls.AddFormat(format));
                 // From row 16 on, only columns 5–6 are written, for the remaining link types;
                 // "Image" is the second.
                 xls.SetCellValue(16, 5, "Image");
            format = xls.GetCellVisibleFormatDef(16, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(16, 6, xls.AddFormat(format));
                 // The key "Link Type Image" supplies the second link-type figure.
                 xls.SetCellValue(16, 6,
                GetValue(statistics, "Link Type Image"));
            format = xls.GetCellVisibleFormatDef(17, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(17, 5, xls.AddFormat(format));
                 // "301 Redirect" is the third link type. The label begins with digits but is
                 // passed as a string, so it is written as text.
                 xls.SetCellValue(17, 5, "301 Redirect");
            format = xls.GetCellVisibleFormatDef(17, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(17, 6, xls.AddFormat(format));
                 // The key "Link Type 301 Redirect" supplies the third link-type figure.
                 xls.SetCellValue(17, 6,
                GetValue(statistics, "Link Type 301 Redirect"));
            format = xls.GetCellVisibleFormatDef(18, 5);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(18, 5, xls.AddFormat(format));
                 // "302 Redirect" is the last link type, at row 18, the lowest row the method
                 // writes. At 12 characters it is also the longest label in column 5.
                 xls.SetCellValue(18, 5, "302 Redirect");
            format = xls.GetCellVisibleFormatDef(18, 6);
            format.Borders.Left.Style = TFlxBorderStyle.Thin;
            format.Borders.Left.Color = TExcelColor.Automatic;
            format.Borders.Right.Style = TFlxBorderStyle.Thin;
            format.Borders.Right.Color = TExcelColor.Automatic;
            format.Borders.Top.Style = TFlxBorderStyle.Thin;
            format.Borders.Top.Color = TExcelColor.Automatic;
            format.Borders.Bottom.Style = TFlxBorderStyle.Thin;
            format.Borders.Bottom.Color = TExcelColor.Automatic;
            format.FillPattern.Pattern = TFlxPatternStyle.Solid;
            format.FillPattern.FgColor =
                TExcelColor.FromTheme(TThemeColor.Background1, -0.0499893185216834);
            xls.SetCellFormat(18, 6, xls.AddFormat(format));
                 // This is the method's last write. After it, the full grid exists on sheet 1 in
                 // memory; nothing here saves the workbook.
                 xls.SetCellValue(18, 6,
                GetValue(statistics, "Link Type 302 Redirect"));
      }
    }
}
