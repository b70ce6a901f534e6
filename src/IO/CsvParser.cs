using System.Collections.Generic;
using System.IO;
using LumenWorks.Framework.IO.Csv;

namespace AltaRio.Core.IO
{
    /// <summary>
    /// Splits lines of comma-separated text into rows of fields with the CSV reader that
    /// UrlFileExtracter.GetUrlColumn uses, so their column numbers agree: blank lines are left out,
    /// the first row fixes the field count, and a short row reads "" for its missing fields.
    /// </summary>
    public class CsvParser
    {
        public string[][] Parse(string[] lines)
        {
            var rows = new List<string[]>();
            using (var csv = new CsvReader(new StringReader(string.Join("\n", lines)), false))
            {
                csv.SkipEmptyLines = true;
                csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
                while (csv.ReadNextRecord())
                {
                    var row = new string[csv.FieldCount];
                    for (var i = 0; i < row.Length; i++)
                        row[i] = csv[i];
                    rows.Add(row);
                }
            }

            return rows.ToArray();
        }
    }
}
