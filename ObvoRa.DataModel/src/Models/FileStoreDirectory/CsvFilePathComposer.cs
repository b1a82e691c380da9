/*
 * Builds CSV file or directory paths under a root, adding middle, year and month folders only when
 * both year and month are set.
 */
using System.Linq;

namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public class CsvFilePathComposer : BaseFileComposer
    {
        protected override string Extension =>
            ".csv";

        public CsvFilePathComposer(string rootPath, string year = null, string month = null)
            : base(rootPath, year, month)
        {
        }

        /// <summary>
        /// Year and month carry over unchanged.
        /// </summary>
        public CsvFilePathComposer OverrideRootPath(string newRootPath) =>
            new CsvFilePathComposer(newRootPath, Year, Month);

        /// <summary>
        /// Example: root data, middle in, year y, month m gives data/in/y/m/name.csv, or
        /// data/in/y/m with onlyDirectory; if year or month is null, middleDirectory is ignored
        /// too.
        /// </summary>
        protected override string ConstructPath(string fileName, string middleDirectory, bool onlyDirectory = false)
        {
            var fullDirectoryPath = RootPath;

            if (Year != null && Month != null)
            {
                fullDirectoryPath = System.IO.Path.Combine(RootPath, middleDirectory);
                fullDirectoryPath = System.IO.Path.Combine(fullDirectoryPath, Year);
                fullDirectoryPath = System.IO.Path.Combine(fullDirectoryPath, Month);
            }

            if (!onlyDirectory)
            {
                fullDirectoryPath = System.IO.Path.Combine(fullDirectoryPath, string.Concat(fileName, Extension));
            }

            return fullDirectoryPath;
        }
    }
}
