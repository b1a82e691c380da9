/*
 * Supplies the folder for generated documents as a string setting. Stored text is used unchanged.
 * The default is rebuilt on each read from the root directory setting, the current database name
 * and the folder "Generated".
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Factories;
using System.IO;

namespace ObvoRa.DataModel.Configurations
{
    public class GeneratedDocumentDirectoryStorageConfiguration : ConfigurationValueBase<string>
    {
        private static readonly string FolderName = "Generated";

        private readonly IObvoRaContextFactory _contextFactory;
        private readonly DefaultRootDirectoryStorageConfiguration _defaultRootDirectory;

        public GeneratedDocumentDirectoryStorageConfiguration(
            IUnitOfWorkFactory unitOfWorkFactory,
            IObvoRaContextFactory contextFactory,
            IModelCreator modelCreator) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
            _contextFactory = contextFactory;
            // Kept as an object so that its Value is read fresh whenever DefaultValue is
            // evaluated.
            _defaultRootDirectory = modelCreator.Create<DefaultRootDirectoryStorageConfiguration, ConfigurationName>();
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("GeneratedDocumentDirectoryStorageConfiguration"); }
        }

        public override string DefaultValue
        {
            // Unlike the company-based folders, the middle part here is the database name.
            // Example: root "D:\Data" and database "Main" give "D:\Data\Main\Generated".
            get { return Path.Combine(_defaultRootDirectory.Value, _contextFactory.DatabaseName, FolderName); }
        }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
