/*
 * A yes/no setting base whose values go through an AdminConfigurationStorageProvider created for
 * each instance.
 */
using ObvoRa.DataModel.Configurations.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public abstract class YesNoDictionaryAdminConfiguration : YesNoDictionaryConfigurationBase
    {
        protected YesNoDictionaryAdminConfiguration() : base(new AdminConfigurationStorageProvider())
        { }
    }
}
