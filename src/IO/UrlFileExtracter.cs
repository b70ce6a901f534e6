/*
 * Reads delimited text files such as crawl or link exports and collects the web addresses found in
 * one column of each. Extract guesses each file's delimiter with DetectDelimiter. It then picks
 * the address column from the first usable row, by header name or by a value starting with "http",
 * and turns each row's value into an absolute address. GetUrlColumn makes the column choice on its
 * own and returns only the index. GetEncoding inspects a file's byte order mark, and the other
 * methods here do not call it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LumenWorks.Framework.IO.Csv;

namespace AltaRio.Core.IO
{
    public class UrlFileExtracter
    {
        /// <summary>
        /// Reads the first four bytes and matches them against known byte order marks. The
        /// three-byte UTF-7 and UTF-8 marks are checked before the two-byte UTF-16 marks, and a
        /// file with no match gives ASCII.
        /// </summary>
        internal static Encoding GetEncoding(string filename)
        {
            // Read the BOM
            var bom = new byte[4];
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                // Read may return fewer than four bytes, and any slot it does not fill stays zero.
                file.Read(bom, 0, 4);
            }

            // Analyze the BOM
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
            if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return Encoding.UTF32;
            return Encoding.ASCII;
        }

        /// <summary>
        /// When currentUrls is passed, that list itself receives the new addresses, and the method
        /// returns a separate de-duplicated list.
        /// </summary>
        public static List<string> Extract(List<string> filePaths, List<string> currentUrls = null)
        {
            if (currentUrls == null)
                currentUrls = new List<string>();

            foreach (var filePath in filePaths)
            {
                try
                {
                    // Only the first two rows are sampled. A file with none of the listed
                    // characters yields '\0', which is then passed to the reader as the delimiter.
                    var delimiter = DetectDelimiter(filePath, 2, new List<char> { ',', '\t', ';', '|', '#' });
                    // CurrentEncoding is read before any read, so it is the Encoding.Default given
                    // here, and CsvReader decodes the underlying stream with that encoding.
                    using (var fileReader = new StreamReader(filePath, Encoding.Default))
                    {
                        var encoding = fileReader.CurrentEncoding;

                        // The false argument means no header row, so headers arrive as ordinary
                        // records and the loop below recognises them.
                        using (var csv = new CsvReader(fileReader.BaseStream, false, encoding, delimiter))
                        {
                            csv.SkipEmptyLines = true;

                            var urlColumn = -1;
                            var firstRow = true;

                            while (csv.ReadNextRecord())
                            {
                                // An exception on a single row skips only that row.
                                try
                                {
                                    // The column is chosen on the first row that is not a title
                                    // line. Rows whose first field starts with "internal - " or
                                    // "external - ", or contains " - ", are skipped before that
                                    // choice.
                                    if (firstRow)
                                    {
                                        if (csv[0].StartsWith("internal - ", StringComparison.OrdinalIgnoreCase) || csv[0].StartsWith("external - ", StringComparison.OrdinalIgnoreCase) || csv[0].IndexOf(" - ", StringComparison.CurrentCulture) > -1)
                                            continue;

                                        firstRow = false;
                                        // A header named "url" in any case takes priority over
                                        // every other header name, because this loop runs first.
                                        for (var i = 0; i < csv.FieldCount; i++)
                                        {
                                            if (csv[i].ToLower() == "url")
                                                urlColumn = i;

                                            if (urlColumn > -1)
                                                break;
                                        }

                                        // A header row holds no address, so it is skipped once the
                                        // column is known.
                                        if (urlColumn > -1)
                                            continue;

                                        // Second choice is the leftmost column whose header is one
                                        // of the known link-export names.
                                        for (var i = 0; i < csv.FieldCount; i++)
                                        {
                                            switch (csv[i].ToLower())
                                            {
                                                case "links":
                                                case "urlfrom":
                                                case "address":
                                                case "source url":
                                                case "referring page url":
                                                    urlColumn = i;
                                                    break;
                                            }

                                            if (urlColumn > -1)
                                                break;
                                        }

                                        if (urlColumn > -1)
                                            continue;

                                        // Third choice, when no header is known, is the first
                                        // field starting with "http". In that case this row falls
                                        // through and is also read as data.
                                        for (var i = 0; i < csv.FieldCount; i++)
                                        {
                                            if (csv[i].ToLower().StartsWith("http"))
                                            {
                                                urlColumn = i;
                                                break;
                                            }
                                        }

                                        // With no column found yet, the next row gets another try
                                        // below, without the title-line check.
                                        if (urlColumn == -1)
                                            continue;
                                    }

                                    // This is reached on a later row only when the first usable
                                    // row gave no column, and it takes the first field starting
                                    // with "http" in this row.
                                    if (urlColumn == -1)
                                    {
                                        for (var i = 0; i < csv.FieldCount; i++)
                                        {
                                            if (csv[i].ToLower().StartsWith("http"))
                                            {
                                                urlColumn = i;
                                                break;
                                            }
                                        }

                                        // A file with no column after its first row adds
                                        // nothing. Otherwise this row is read as an address.
                                        if (urlColumn == -1)
                                            break;
                                    }

                                    var item = csv[urlColumn];
                                    // Empty cells are skipped.
                                    if (string.IsNullOrEmpty(item))
                                        continue;

                                    try
                                    {
                                        var address = item;

                                        if (address.IndexOf('.') == -1 || item.StartsWith("ftp:") || item.StartsWith("file:"))
                                            continue;

                                        if (item.StartsWith("//"))
                                        {
                                            address = "https:" + item;
                                            var url = new Uri(address, UriKind.Absolute);
                                        }
                                        else if (!item.StartsWith("http"))
                                        {
                                            address = "https://" + item;

                                            var url = new Uri(address, UriKind.Absolute);
                                        }
                                        else if (item.IndexOf("://", StringComparison.CurrentCulture) == -1)
                                        {
                                            if (item.StartsWith("http:/"))
                                                address = item.Replace("http:/", "http://");
                                            else if (item.StartsWith("https:/"))
                                                address = item.Replace("https:/", "https://");
                                            else if (item.StartsWith("http:"))
                                                address = item.Replace("http:", "http://");
                                            else if (item.StartsWith("https:"))
                                                address = item.Replace("https:", "https://");
                                            else if (item.StartsWith("http//"))
                                                address = item.Replace("http//", "http://");
                                            else if (item.StartsWith("https//"))
                                                address = item.Replace("https//", "https://");
                                            else if (item.StartsWith("http/"))
                                                address = item.Replace("http/", "http://");
                                            else if (item.StartsWith("https/"))
                                                address = item.Replace("https/", "https://");
                                        }

                                        currentUrls.Add(address);
                                    }
                                    catch
                                    {
                                    }
                                }
                                catch
                                {
                                    // ignored
                                }
                            }
                        }
                    }
                }
                catch (IOException)
                {
                    throw;
                }
                catch
                {
                    // ignored
                }
            }

            // Duplicates, including those already in currentUrls, are removed only in the returned
            // list.
            return currentUrls.Distinct().ToList();
        }

        /// <summary>
        /// Returns the zero-based address column or -1, using CsvReader's default delimiter, and
        /// gives -1 on any error, including a missing file. Header names are matched in one pass,
        /// so the leftmost known header wins and "url" has no priority here.
        /// </summary>
        public static int GetUrlColumn(string filePath)
        {
            try
            {
                using (var fileReader = new StreamReader(filePath))
                {
                    using (var csv = new CsvReader(fileReader, false))
                    {
                        csv.SkipEmptyLines = true;

                        var urlColumn = -1;
                        var firstRow = true;


                        while (csv.ReadNextRecord())
                        {
                            try
                            {
                                if (firstRow)
                                {
                                    if (csv[0].StartsWith("internal - ", StringComparison.OrdinalIgnoreCase) || csv[0].StartsWith("external - ", StringComparison.OrdinalIgnoreCase) || csv[0].IndexOf(" - ", StringComparison.CurrentCulture) > -1)
                                        continue;

                                    firstRow = false;
                                    for (var i = 0; i < csv.FieldCount; i++)
                                    {
                                        switch (csv[i].ToLower())
                                        {
                                            case "url":
                                            case "links":
                                            case "urlfrom":
                                            case "address":
                                            case "source url":
                                            case "referring page url":
                                                urlColumn = i;
                                                break;
                                        }

                                        if (urlColumn > -1)
                                            return urlColumn;
                                    }

                                    if (urlColumn > -1)
                                        return urlColumn;

                                    // Without a known header, the first field starting with "http"
                                    // gives the column.
                                    for (var i = 0; i < csv.FieldCount; i++)
                                    {
                                        if (csv[i].ToLower().StartsWith("http"))
                                        {
                                            return i;
                                        }
                                    }

                                    // urlColumn is always -1 here, since any match has already
                                    // returned, so a first row with no match moves on to the next
                                    // row.
                                    if (urlColumn == -1)
                                        continue;
                                }

                                // Only the row after the first usable row is examined. If it has
                                // no "http" field, the method returns -1 rather than reading
                                // further.
                                for (var i = 0; i < csv.FieldCount; i++)
                                {
                                    if (csv[i].ToLower().StartsWith("http"))
                                    {
                                        return i;
                                    }
                                }

                                return -1;
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return -1;
        }

        /// <summary>
        /// Counts each candidate separator outside quoted fields over the first rowCount lines and
        /// returns the most frequent one. Ties go to the earlier entry in separators, and '\0' is
        /// returned when none appears. For example, rows "a,b;c" and "d,e" count comma 2 and
        /// semicolon 1, so ',' is chosen.
        /// </summary>
        public static char DetectDelimiter(string filePath, int rowCount, IList<char> separators)
        {
            using (var reader = File.OpenText(filePath))
            {
                IList<int> separatorsCount = new int[separators.Count];

                const int DoubleQuote = '"';
                var ch = 0;
                var rows = 0;
                var insideQuote = false;
                var firstCharOnRow = true;

                while (rows < rowCount)
                {
                    ch = reader.Read();

                    // End of file stops sampling early, so a file shorter than rowCount lines is
                    // counted in full.
                    if (ch == -1)
                    {
                        rows = rowCount;
                        break;
                    }

                    // A newline inside quotes belongs to the field and does not end a row.
                    if (ch == '\n')
                    {
                        if (!insideQuote)
                        {
                            ++rows;
                            firstCharOnRow = true;
                        }
                        continue;
                    }

                    // A quote opens quoting only as a field's first character. Inside quotes, a
                    // doubled quote is an escaped quote and both characters are consumed, while a
                    // single quote closes the field.
                    if (ch == DoubleQuote)
                    {
                        if (insideQuote)
                        {
                            if (reader.Peek() != DoubleQuote)
                            {
                                insideQuote = false;
                            }
                            else
                            {
                                reader.Read();
                            }
                        }
                        else
                        {
                            if (firstCharOnRow)
                            {
                                insideQuote = true;
                            }
                        }
                        continue;
                    }

                    if (!insideQuote)
                    {
                        var index = separators.IndexOf((char)ch);
                        if (index != -1)
                        {
                            separatorsCount[index] = separatorsCount[index] + 1;
                            // A separator starts a new field, so a quote right after it can open
                            // quoting.
                            firstCharOnRow = true;
                            continue;
                        }
                    }

                    // Any other character means the field has begun, so later quotes in that field
                    // count as literal.
                    if (firstCharOnRow)
                    {
                        firstCharOnRow = false;
                    }
                }

                var maxCount = separatorsCount.Max();
                return maxCount == 0 ? '\0' : separators[separatorsCount.IndexOf(maxCount)];
            }
        }
    }
}
