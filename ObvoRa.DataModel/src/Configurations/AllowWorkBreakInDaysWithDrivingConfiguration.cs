/*
 * Declares a cached yes/no setting whose default is true, with storage and caching handled by
 * YesNoConfigurationWithCacheBase.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class AllowWorkBreakInDaysWithDrivingConfiguration : YesNoConfigurationWithCacheBase
    {
        public AllowWorkBreakInDaysWithDrivingConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        public override bool DefaultValue => true;

        public override ConfigurationName ConfigurationName
        {
            // A new ConfigurationName is built each time it is read.
            get { return new ConfigurationName("AllowWorkBreakInDaysWithDrivingConfiguration"); }
        }
    }
}
