using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.FileStoreDirectory;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Models.CardReading
{
    /// <summary>
    /// Copies loaded files into the company's file load folder (FileLoadDirectoryStorageConfiguration).
    /// </summary>
    public class CopyFileToStoreService
    {
        private readonly IModelCreator _modelCreator;

        public CopyFileToStoreService(IModelCreator modelCreator)
        {
            _modelCreator = modelCreator;
        }

        /// <summary>
        /// Null when the folder can't be created.
        /// </summary>
        public List<CopyFileInfo> Copy(List<string> files)
        {
            var storeDirectory = _modelCreator.Create<FileLoadDirectoryStorageConfiguration, ConfigurationName>().Value;
            return new CardFiledCopyToStoreDirectoryModel(storeDirectory, new FileStoreDirectoryCreator(), new FileStoreCopy()).CopyFilesToStoreDirectory(files);
        }
    }
}
