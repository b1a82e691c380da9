/*
 * Holds the folder for scanned images. By default it is an "Img" folder under the root-directory
 * setting, with a company subfolder inserted whenever a company is returned. A stored value
 * replaces that derived path, and ToProcessPath appends a fixed subfolder to whichever path is in
 * effect.
 */
using System.IO;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Configurations
{
    public class ScansFileDirectoryStorageConfiguration : ConfigurationValueBase<string>
    {
        private readonly ILoggedUserService _loggedUserService;
        private readonly DefaultRootDirectoryStorageConfiguration _defaultRootDirectory;

        private static readonly string FolderName = "Img";

        public static readonly string ToProcessFolderName = "ToProcess";

        public ScansFileDirectoryStorageConfiguration(IUnitOfWorkFactory unitOfWorkFactory,
            ILoggedUserService loggedUserService,
            IModelCreator modelCreator)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
            _loggedUserService = loggedUserService;
            // The root-directory setting is created once here, but its Value is read again on
            // every DefaultValue access.
            _defaultRootDirectory = modelCreator.Create<DefaultRootDirectoryStorageConfiguration, ConfigurationName>();
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("ScansFileDirectoryStorageConfiguration");

        public override string DefaultValue
        {
            get
            {
                string directory = _defaultRootDirectory.Value;

                // With root C:\Data and company identifier ABC the default is C:\Data\ABC\Img;
                // when no company is returned it is C:\Data\Img.
                return _loggedUserService.GetCompany() == null
                    ? Path.Combine(directory, FolderName)
                    : Path.Combine(directory, _loggedUserService.GetCompany().UniqueIdentifier, FolderName);
            }
        }

        protected override string ParseValue(string value)
        {
            return value;
        }

        /// <summary>
        /// Joins with a literal backslash instead of Path.Combine; a Value of C:\Data\ABC\Img
        /// yields C:\Data\ABC\Img\ToProcess.
        /// </summary>
        public string ToProcessPath => Value + "\\" + ToProcessFolderName;
    }
}
