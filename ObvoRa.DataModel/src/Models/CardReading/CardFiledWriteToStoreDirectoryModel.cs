/*
 * Writes one file body into the configured store directory. IFileStoreDirectoryCreator first makes
 * sure the directory exists, then IFileStoreWrite writes the bytes there and returns the resulting
 * path.
 */
using ObvoRa.DataModel.Models.FileStoreDirectory;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class CardFiledWriteToStoreDirectoryModel
    {
        public log4net.ILog Logger { get; set; }

        public string CardFileStoreDirectoryPath { get; set; }

        public IFileStoreDirectoryCreator FileStoreCreator { get; set; }

        public IFileStoreWrite FileStoreWrite { get; set; }

        public CardFiledWriteToStoreDirectoryModel(string cardFileStoreDirectoryPath,
            IFileStoreDirectoryCreator fileStoreCreator, IFileStoreWrite fileStoreWrite)
        {
            Logger = log4net.LogManager.GetLogger(GetType());

            CardFileStoreDirectoryPath = cardFileStoreDirectoryPath;
            FileStoreCreator = fileStoreCreator;
            FileStoreWrite = fileStoreWrite;
        }

        public string WriteFileToStoreDirectory(string fileName, byte[] fileBody)
        {
            var createdDirectory = FileStoreCreator.CreateDirectoryIfNotExist(CardFileStoreDirectoryPath);
            // With no directory nothing is written and null is returned, and a caller cannot tell
            // that apart from a null returned by WriteFile itself.
            if (createdDirectory == null)
            {
                return null;
            }
            var filePath = FileStoreWrite.WriteFile(fileName, createdDirectory, fileBody);
            return filePath;
        }
    }
}
