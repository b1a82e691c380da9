/*
 * Copies a list of card files into a store directory whose path is read from configuration through
 * the model creator. Each Copy call builds a fresh copier, along with a new directory creator and
 * file copier, and returns that copier's results unchanged.
 */
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.CardReading;
using ObvoRa.DataModel.Models.FileStoreDirectory;
using System.Collections.Generic;


namespace ObvoRa.TransicsDataCollectorService.Infrastructure
{
    public class CopyFileToStoreService
    {
        private readonly IModelCreator _modelCreator;

        public CopyFileToStoreService(IModelCreator modelCreator)
        {
            _modelCreator = modelCreator;
        }

        public List<CopyFileInfo> Copy(List<string> filePaths)
        {
            // The store path is looked up on every call rather than kept in a field of the
            // service.
            string storeDirectoryPath = _modelCreator.Create<FileLoadDirectoryStorageConfiguration, ConfigurationName>().Value;

            CardFiledCopyToStoreDirectoryModel copier = CreateCardFilecCopyToStoreDirectoryModel(storeDirectoryPath);

            return copier.CopyFilesToStoreDirectory(filePaths);
        }

        /// <summary>
        /// Each call gets its own copier and helpers, so no copying state is shared between calls.
        /// </summary>
        private CardFiledCopyToStoreDirectoryModel CreateCardFilecCopyToStoreDirectoryModel(string storeDirectoryPath)
        {
            FileStoreDirectoryCreator fs = new FileStoreDirectoryCreator();
            FileStoreCopy copy = new FileStoreCopy();

            return new CardFiledCopyToStoreDirectoryModel(storeDirectoryPath, fs, copy);
        }

    }
}
