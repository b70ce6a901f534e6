using System;
using System.Collections.Generic;
using System.Text;

namespace AltaRio.Core.IO
{
    /// <summary>
    /// Splits lines of comma-separated text into rows of fields. Each line is one row, so a quoted
    /// field cannot run over a line break; blank lines are left out. A field may be wrapped in
    /// double quotes to hold commas, with "" standing for one quote inside; unquoted fields are
    /// trimmed.
    /// </summary>
    public class CsvParser
    {
        public string[][] Parse(string[] lines)
        {
            var rows = new List<string[]>();
            foreach (var line in lines)
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue;

                rows.Add(ParseLine(line));
            }

            return rows.ToArray();
        }

        private static string[] ParseLine(string line)
        {
            var fields = new List<string>();
            var i = 0;
            while (true)
            {
                while (i < line.Length && Char.IsWhiteSpace(line[i]))
                    i++;

                int end;
                if (i < line.Length && line[i] == '"')
                {
                    var field = new StringBuilder();
                    for (i++; i < line.Length; i++)
                    {
                        if (line[i] != '"')
                        {
                            field.Append(line[i]);
                        }
                        else if (i + 1 < line.Length && line[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                        {
                            i++;
                            break;
                        }
                    }

                    // Anything between the closing quote and the next comma is dropped.
                    end = line.IndexOf(',', i);
                    fields.Add(field.ToString());
                }
                else
                {
                    end = line.IndexOf(',', i);
                    fields.Add(line.Substring(i, (end < 0 ? line.Length : end) - i).Trim());
                }

                if (end < 0)
                    return fields.ToArray();

                i = end + 1;
            }
        }
    }
}
