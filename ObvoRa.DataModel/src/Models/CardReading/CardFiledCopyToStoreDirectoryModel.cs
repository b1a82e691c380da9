/*
 * Copies card files into a store directory and reports where each one landed. It first makes sure
 * the configured directory exists through IFileStoreDirectoryCreator, then hands each file to
 * IFileStoreCopy, which returns the new path or null. Each report item records whether the copy
 * ended up in the configured directory.
 */
using ObvoRa.DataModel.Containers.CardReading;
using System.Collections.Generic;
using System.IO;
using ObvoRa.DataModel.Models.FileStoreDirectory;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class CardFiledCopyToStoreDirectoryModel
    {
        public log4net.ILog Logger { get; set; }

        public string CardFileStoreDirectoryPath { get; set; }

        public IFileStoreDirectoryCreator FileStoreCreator { get; set; }

        public IFileStoreCopy FileStoreCopy { get; set; }

        public CardFiledCopyToStoreDirectoryModel(string cardFileStoreDirectoryPath,
            IFileStoreDirectoryCreator fileStoreCreator, IFileStoreCopy fileStoreCopy)
        {
            Logger = log4net.LogManager.GetLogger(GetType());

            CardFileStoreDirectoryPath = cardFileStoreDirectoryPath;
            FileStoreCreator = fileStoreCreator;
            FileStoreCopy = fileStoreCopy;
        }

        public List<CopyFileInfo> CopyFilesToStoreDirectory(List<string> files)
        {
            var createdStoreDirectory = FileStoreCreator.CreateDirectoryIfNotExist(CardFileStoreDirectoryPath);
            // A null directory aborts the whole call and returns null, which differs from the
            // empty list returned when every copy fails.
            if (createdStoreDirectory == null)
            {
                return null;
            }

            var copyStatuses = new List<CopyFileInfo>();

            foreach (string file in files)
            {
                var newFilePath = FileStoreCopy.CopyFile(file, createdStoreDirectory);
                // A file whose copy returns null gets no report item, so the result can be shorter
                // than files.
                if (newFilePath != null)
                {
                    // The next file is copied into the directory of this copy. If a copy lands
                    // somewhere other than the requested directory, later files follow it there.
                    createdStoreDirectory = GetNewStoreDirectoryIfChanged(newFilePath);
                    var reportItem = new CopyFileInfo()
                    {
                        SourceFilePath = file,
                        CopiedFilePath = newFilePath,
                        IsFileCopiedToStoreDirectory = AreDirectoriesSame(CardFileStoreDirectoryPath, newFilePath)
                    };
                    copyStatuses.Add(reportItem);
                }
            }

            return copyStatuses;
        }

        private string GetNewStoreDirectoryIfChanged(string filePath)
        {
            return Path.GetDirectoryName(filePath);
        }

        private bool AreDirectoriesSame(string storeDirectoryPath, string copiedFilePath)
        {
            return new CompareDirectoryPath().ComparePath(storeDirectoryPath, copiedFilePath);
        }
    }
}
