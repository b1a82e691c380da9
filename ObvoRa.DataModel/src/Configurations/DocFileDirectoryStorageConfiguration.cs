/*
 * Supplies the folder for stored documents as a string setting. A stored value is returned
 * unchanged. The default is rebuilt on every read from three parts: the root directory setting,
 * the logged-in company's unique identifier and the fixed folder name.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Interfaces;
using System.IO;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Configurations
{
    public class DocFileDirectoryStorageConfiguration : ConfigurationValueBase<string>
    {
        private static readonly string FolderName = "Doc";
        public static readonly string NotificationsFolderName = "Notifications";

        private readonly ILoggedUserService _loggedUserService;
        private readonly DefaultRootDirectoryStorageConfiguration _defaultRootDirectory;

        public DocFileDirectoryStorageConfiguration(IUnitOfWorkFactory unitOfWorkFactory, ILoggedUserService loggedUserService, IModelCreator modelCreator) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
            _loggedUserService = loggedUserService;
            // Created once here, but its Value is read again on every DefaultValue call.
            _defaultRootDirectory = modelCreator.Create<DefaultRootDirectoryStorageConfiguration, ConfigurationName>();
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("DocFileDirectoryStorageConfiguration"); }
        }

        public override string DefaultValue
        {
            // Example: root "D:\Data" and company "C7" give "D:\Data\C7\Doc". If a later part is
            // rooted, Path.Combine drops the parts before it.
            get { return Path.Combine(_defaultRootDirectory.Value, _loggedUserService.GetCompany().UniqueIdentifier, FolderName); }
        }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
