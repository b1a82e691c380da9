/*
 * A yes/no setting for using exchange rate table B, stored through the regular provider. Its false
 * default matches the inherited one.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class UseExchangeRatesTableBConfiguration : YesNoDictionaryConfiguration
    {
        public UseExchangeRatesTableBConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory) { }

        public override bool DefaultValue => false;

        public override ConfigurationName ConfigurationName => new ConfigurationName("UseExchangeRatesTableBConfiguration");
    }
}
