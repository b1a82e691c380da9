/*
 * Holds a storage folder path. By default it is a "Sql" folder under the root-directory setting,
 * with a company subfolder added whenever a company is returned. A stored value is returned
 * unchanged and takes the place of that derived path.
 */
using System.IO;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Configurations
{
    public class SqlFileDirectoryStorageConfiguration : ConfigurationValueWithSafeGetBase<string>
    {
        private readonly ILoggedUserService _loggedUserService;
        private readonly DefaultRootDirectoryStorageConfiguration _defaultRootDirectory;

        private static readonly string FolderName = "Sql";

        public SqlFileDirectoryStorageConfiguration(IUnitOfWorkFactory unitOfWorkFactory,
            ILoggedUserService loggedUserService,
            IModelCreator modelCreator)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
            _loggedUserService = loggedUserService;
            _defaultRootDirectory = modelCreator.Create<DefaultRootDirectoryStorageConfiguration, ConfigurationName>();
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("SqlFileDirectoryStorageConfiguration");

        public override string DefaultValue
        {
            get
            {
                // Read on every access, so a changed root setting shows up in the default without
                // re-creating this object.
                string directory = _defaultRootDirectory.Value;

                // GetCompany is called twice. With root D:\Store and company identifier X1 the
                // result is D:\Store\X1\Sql; with no company it is D:\Store\Sql.
                return _loggedUserService.GetCompany() == null
                    ? Path.Combine(directory, FolderName)
                    : Path.Combine(directory, _loggedUserService.GetCompany().UniqueIdentifier, FolderName);
            }
        }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
