/*
 * Boolean setting on YesNoConfigurationWithCacheBase with a default of false. Reading and saving
 * are left entirely to the base class.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class RecompenseWeekRestInFirstFreeSpaceConfiguration : YesNoConfigurationWithCacheBase
    {
        public RecompenseWeekRestInFirstFreeSpaceConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("RecompenseWeekRestInFirstFreeSpaceConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
