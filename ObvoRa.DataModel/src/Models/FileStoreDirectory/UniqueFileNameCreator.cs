/*
 * Builds a path in a directory that no existing file occupies. It numbers the name before the
 * extension: if "report.pdf" exists, it tries "report (1).pdf", then "report (2).pdf", and so on
 * until File.Exists is false.
 */
using System.IO;


namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public class UniqueFileNameCreator
    {
        public static string GetUniqueFileName(string directoryPath, string fileName)
        {
            string filePathBase = Path.Combine(directoryPath, fileName);
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            string fileExtension = Path.GetExtension(fileName);
            string newDirectoryPath = directoryPath;
            int counter = 1;
            // Only files are checked. A directory with the candidate name does not count as a
            // clash.
            while (File.Exists(filePathBase))
            {
                string tempFileName = string.Format("{0} ({1})", fileNameWithoutExtension, counter++);
                filePathBase = Path.Combine(newDirectoryPath, tempFileName + fileExtension);
            }

            return filePathBase;
        }
    }
}
