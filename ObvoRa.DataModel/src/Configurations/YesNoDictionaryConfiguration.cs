/*
 * A yes/no setting base that creates a ConfigurationStorageProvider from the given unit-of-work
 * factory for each instance.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public abstract class YesNoDictionaryConfiguration : YesNoDictionaryConfigurationBase
    {
        protected YesNoDictionaryConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        { }
    }
}
