/*
 * Declares a yes/no setting on YesNoDictionaryConfiguration with its own storage key and a default
 * of false.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class AllowEndPlaceOnDailyRestConfiguration : YesNoDictionaryConfiguration
    {
        public AllowEndPlaceOnDailyRestConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        /// <summary>
        /// The key text must stay the same for values already stored under it to be found.
        /// </summary>
        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("AllowEndPlaceOnDailyRestConfiguration");
            }
        }

        public override bool DefaultValue
        {
            get
            {
                return false;
            }
        }
    }
}
