/*
 * A yes/no setting for allowing several destination countries on a trip. It is stored under its
 * own key and keeps the inherited false default.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TripSetMultipleDestinationCountriesConfiguration : YesNoDictionaryConfiguration
    {
        public TripSetMultipleDestinationCountriesConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripSetMultipleDestinationCountriesConfiguration");
    }
}
