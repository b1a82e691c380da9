/*
 * Holds the directory for SQL files as a string setting, read through the safe-get path of
 * ConfigurationValueWithSafeGetBase. Its default is the root-directory setting plus a fixed folder
 * name, so the default moves with whatever root is configured.
 */
namespace ObvoRa.DataModel.Configurations
{
    using System.IO;
    using ObvoRa.DataAccess;
    using ObvoRa.DataModel.Factories;

    public class AdminSqlFileDirectoryStorageConfiguration : ConfigurationValueWithSafeGetBase<string>
    {
        private static readonly string FolderName = "Sql";

        private readonly DefaultRootDirectoryStorageConfiguration _defaultRootDirectory;

        public AdminSqlFileDirectoryStorageConfiguration(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(unitOfWorkFactory)
        {
            // Saving an empty path stores and caches the derived default instead of an empty
            // string.
            DefaultIfEmpty = true;
            // The root setting object is created once. Its Value is read on each DefaultValue
            // access, and that object serves it from its own cache after the first read.
            _defaultRootDirectory = modelCreator.Create<DefaultRootDirectoryStorageConfiguration, ConfigurationName>();
        }

        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("AdminSqlFileDirectoryStorageConfiguration");
            }
        }

        public override string DefaultValue
        {
            get
            {
                // E.g. root "C:\ProgramData\ObvoRa" gives "C:\ProgramData\ObvoRa\Sql".
                return Path.Combine(_defaultRootDirectory.Value, FolderName);
            }
        }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
