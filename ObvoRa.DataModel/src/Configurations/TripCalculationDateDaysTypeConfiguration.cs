/*
 * Adds code 34 under a current-date label to the shared day-type choices. It keeps the base
 * default of 32 and has its own storage key.
 */
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class TripCalculationDateDaysTypeConfiguration : TripDaysTypeConfigurationBase
    {
        public TripCalculationDateDaysTypeConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            // Indexer assignment replaces an existing entry with the same label instead of
            // throwing.
            _availableValues[Resources.TripDaysTypeConfiguratioCurrentDate] = 34;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripCalculationDateDaysTypeConfiguration");
    }
}
