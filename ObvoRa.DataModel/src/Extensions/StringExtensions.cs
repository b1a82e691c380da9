/*
 * Holds two string helpers. One picks a file name that does not yet exist in a folder. The other
 * re-decodes text through the ISO-8859-1 and UTF-8 encodings.
 */
using System.IO;
using System.Text;

namespace ObvoRa.DataModel.Extensions
{
    public static class StringExtensions
    {
        public static string GetUniqueFileName(this string fileName, string path)
        {
            string finalName = fileName;
            bool doesNotExist = !File.Exists(path + "\\" + fileName);

            if (doesNotExist)
            {
                return finalName;
            }

            // Numbering starts at 1 and keeps the extension, so with report.csv and report_1.csv
            // present the loop returns report_2.csv. Only the name is returned, without the
            // folder.
            int i = 1;
            while (!doesNotExist)
            {
                finalName = Path.GetFileNameWithoutExtension(fileName) + "_" + (i++);

                if (!string.IsNullOrEmpty(Path.GetExtension(fileName)))
                {
                    finalName += Path.GetExtension(fileName);
                }

                doesNotExist = !File.Exists(path + "\\" + finalName);
            }

            return finalName;
        }

        /// <summary>
        /// Encodes with the ISO-8859-1 code page and decodes the bytes as UTF-8, returning the
        /// result.
        /// </summary>
        public static string GetLatinString(this string value)
        {
            // Characters above U+00FF have no ISO-8859-1 byte and are encoded as '?'.
            byte[] bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(value);
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
