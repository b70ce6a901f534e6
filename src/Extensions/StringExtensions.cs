/*
 * Helpers that test strings for null or empty, parse them to int and decimal without throwing, and
 * create a directory when it is missing. IsNotEmpty builds on IsEmpty, and both empty tests treat
 * null the same as an empty string.
 */
using System;
using System.Globalization;
using System.IO;

namespace AltaRio.Core.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNotEmpty(this string value)
        {
            return !(IsEmpty(value));
        }

        public static bool IsNotNullOrEmpty(this string str)
        {
            return !string.IsNullOrEmpty(str);
        }

        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Returns 0 when the text is null or not a valid integer, because TryParse sets the out
        /// value to 0 on failure, so "abc" and "0" both give 0.
        /// </summary>
        public static int ToInt(this string value)
        {
            int i;
            int.TryParse(value, out i);

            return i;
        }

        public static decimal ToInvariantCultureDecimal(this string value)
        {
            decimal result;
            // Retries when the parse fails or gives no decimals (the scale byte is 0), treating
            // every comma as a decimal point, so "1,5" gives 1.5 and "1,234.5" stays 1234.5.
            if (!decimal.TryParse(value, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out result) || BitConverter.GetBytes(decimal.GetBits(result)[3])[2] == 0)
            {
                // If this second parse also fails, result is 0.
                decimal.TryParse(value.Replace(",", "."), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out result);
            }

            return result;
        }

        /// <summary>
        /// Throws ArgumentNullException for both null and empty paths, and leaves an existing
        /// directory as it is.
        /// </summary>
        public static void EnsureDirectoryExists(this string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
