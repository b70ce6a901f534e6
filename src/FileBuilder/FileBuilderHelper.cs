/*
 * Turns a file path, often one built from a URL, into an .xlsx path in the same folder whose name
 * has no scheme and no URL punctuation.
 */
using System.IO;
using System.Linq;

namespace AltaRio.Core.FileBuilder
{
    public static class FileBuilderHelper
    {
        public static string MakeFileSafe(string fileName)
        {
            var folderPath = Path.GetDirectoryName(fileName);
            var fileNameText = Path.GetFileNameWithoutExtension(fileName).Replace("https://", string.Empty).Replace("http://", string.Empty).Replace("/", "_").Replace("?", "_").Replace(".", "_");

            // Each invalid file-name character and then each invalid path character is replaced by
            // an underscore, one character at a time.
            fileNameText = Path.GetInvalidFileNameChars().Aggregate(fileNameText, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_"));

            fileNameText = Path.GetInvalidPathChars().Aggregate(fileNameText, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_"));

            return Path.Combine(folderPath, fileNameText + ".xlsx");
        }


    }
}
