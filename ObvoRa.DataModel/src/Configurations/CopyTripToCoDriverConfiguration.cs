/*
 * Declares a cached yes/no setting with a default of false, on top of
 * YesNoConfigurationWithCacheBase.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class CopyTripToCoDriverConfiguration : YesNoConfigurationWithCacheBase
    {
        public CopyTripToCoDriverConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        /// <summary>
        /// The key text must stay the same for values stored under it to be found.
        /// </summary>
        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("CopyTripToCoDriverConfiguration");
            }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
