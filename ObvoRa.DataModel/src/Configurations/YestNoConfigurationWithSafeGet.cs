/*
 * A yes/no setting base that reads through ConfigurationStorageProviderWithSafeGet, so lookups use
 * ConfigurationStorage's SafeGetValue.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public abstract class YestNoConfigurationWithSafeGet : YesNoDictionaryConfigurationBase
    {
        protected YestNoConfigurationWithSafeGet(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProviderWithSafeGet(unitOfWorkFactory))
        {

        }
    }
}
