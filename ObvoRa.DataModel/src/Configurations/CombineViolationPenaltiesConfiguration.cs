/*
 * Declares a cached yes/no setting whose default is true, on top of
 * YesNoConfigurationWithCacheBase.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class CombineViolationPenaltiesConfiguration : YesNoConfigurationWithCacheBase
    {
        public CombineViolationPenaltiesConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            // The key text must stay the same for values stored under it to be found.
            get { return new ConfigurationName("CombineViolationPenaltiesConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return true; }
        }
    }
}
