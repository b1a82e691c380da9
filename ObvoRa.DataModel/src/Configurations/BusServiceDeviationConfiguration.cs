/*
 * Declares a cached yes/no setting with a default of false, on top of
 * YesNoConfigurationWithCacheBase.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class BusServiceDeviationConfiguration : YesNoConfigurationWithCacheBase
    {
        public BusServiceDeviationConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            // This text is the setting's identity.
            get { return new ConfigurationName("BusServiceDeviationConfiguration"); }
        }

        public override bool DefaultValue => false;
    }
}
