/*
 * Supplies the folder for loaded files as a string setting. Stored text passes through unchanged.
 * The default is computed on each read from the root directory setting, the logged-in company's
 * identifier and the folder name "DDD".
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using System.IO;

namespace ObvoRa.DataModel.Configurations
{
    public class FileLoadDirectoryStorageConfiguration : ConfigurationValueBase<string>
    {
        private static readonly string FolderName = "DDD";

        private readonly ILoggedUserService _loggedUserService;
        private readonly DefaultRootDirectoryStorageConfiguration _defaultRootDirectory;

        public FileLoadDirectoryStorageConfiguration(IUnitOfWorkFactory unitOfWorkFactory, ILoggedUserService loggedUserService, IModelCreator modelCreator) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
            _loggedUserService = loggedUserService;
            // Only the root setting object is kept; its Value is read each time the default is
            // needed.
            _defaultRootDirectory = modelCreator.Create<DefaultRootDirectoryStorageConfiguration, ConfigurationName>();
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("FileLoadDirectoryStorageConfiguration"); }
        }

        public override string DefaultValue
        {
            // Example: root "E:\Store" and company "X1" give "E:\Store\X1\DDD", so each company
            // gets its own folder.
            get { return Path.Combine(_defaultRootDirectory.Value, _loggedUserService.GetCompany().UniqueIdentifier, FolderName); }
        }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
