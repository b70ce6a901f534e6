/*
 * Formatting helpers for the file builder that read and bump counts in a statistics dictionary and
 * turn flags, rank codes and run-together names into display text. GetValue and IncrementStatistic
 * both leave missing keys alone, and GetValue reports them as -1.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AltaRio.Core.FileBuilder
{
    internal partial class FileBuilder
    {
        private static int GetValue(Dictionary<string,int> statistics, string key)
        {
            return statistics.ContainsKey(key) ? statistics[key] : -1;
        }

        private static void IncrementStatistic(Dictionary<string, int> statistics, string key)
        {
            if (statistics.ContainsKey(key))
                statistics[key]++;
        }

        private static string UppercaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s))
                return string.Empty;

            return char.ToUpper(s[0]) + s.Substring(1);
        }

        private static string YesNo(bool? value)
        {
            return value.GetValueOrDefault() ? "yes" : "no";
        }

        /// <summary>
        /// Values of -1 and above print as numbers, -2, -3 and -4 map to fixed messages, and
        /// anything lower gives "Error".
        /// </summary>
        private static string PageRank(int value)
        {
            if (value >= -1)
            {
                return value.ToString();
            }
            else if (value == -2)
            {
                return "Incorrect API Key";
            }
            else if (value == -3)
            {
                return "API Disallowed";
            }
            else if (value == -4)
            {
                return "Incorrect URL";
            }
            return "Error";
        }

        internal static string Title(string title)
        {
            // Puts a space before each run of one or two capitals and each digit run, then trims,
            // so "PageTitle2" gives " Page Title 2" before the trim and "Page Title 2" after it.
            return Regex.Replace(title, "([A-Z]{1,2}|[0-9]+)", " $1").TrimStart(' ').Trim();
        }
    }
}
