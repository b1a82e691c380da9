/*
 * Holds the root storage directory as a string setting in the administration store. The default is
 * a fixed application folder under the machine's common application-data folder.
 */
namespace ObvoRa.DataModel.Configurations
{
    using System;
    using System.IO;

    public class DefaultRootDirectoryStorageConfiguration : AdministrationConfigurationValueBase<string>
    {
        private static readonly string AplicationName = "ObvoRa";

        public DefaultRootDirectoryStorageConfiguration()
        {
            // An empty path is never saved; the computed default is stored and cached in its
            // place.
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("DefaultRootDirectoryStorageConfiguration");
            }
        }

        public override string DefaultValue
        {
            get
            {
                // E.g. "C:\ProgramData" gives "C:\ProgramData\ObvoRa".
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), AplicationName);
            }
        }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
