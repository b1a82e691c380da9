/*
 * Compares two paths as directories. A path with an extension counts as a file and is replaced by
 * its folder, trailing separators are trimmed, and the case-insensitive result means "C:\Data\"
 * matches "c:\data\a.txt".
 */
using System.IO;

namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public class CompareDirectoryPath
    {
        public bool ComparePath(string directoryPath1, string directoryPath2)
        {
            bool directoryPath1HasExtension = Path.HasExtension(directoryPath1);
            bool directoryPath2HasExtension = Path.HasExtension(directoryPath2);

            string normalizedPath1 = directoryPath1HasExtension ? Path.GetDirectoryName(directoryPath1) : directoryPath1;
            string normalizedPath2 = directoryPath2HasExtension ? Path.GetDirectoryName(directoryPath2) : directoryPath2;

            normalizedPath1 = NormalizeDirectoryPath(normalizedPath1);
            normalizedPath2 = NormalizeDirectoryPath(normalizedPath2);
            return string.Equals(normalizedPath1, normalizedPath2, System.StringComparison.CurrentCultureIgnoreCase);
        }

        private string NormalizeDirectoryPath(string directoryPath)
        {
            return directoryPath.TrimEnd(Path.DirectorySeparatorChar);
        }
    }
}
