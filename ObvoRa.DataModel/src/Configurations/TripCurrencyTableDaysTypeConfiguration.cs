/*
 * Adds codes 33 and 34 under localized labels to the shared day-type choices, and makes 33 the
 * default instead of the base's 32.
 */
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class TripCurrencyTableDaysTypeConfiguration : TripDaysTypeConfigurationBase
    {
        public TripCurrencyTableDaysTypeConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            // These run after the base constructor has filled codes 1 to 32, so the added entries
            // sit alongside those codes.
            _availableValues[Resources.TripDaysTypeConfigurationCalculationDate] = 33;
            _availableValues[Resources.TripCurrencyTableDaysTypeConfigurationCurrentDate] = 34;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripCurrencyTableDaysTypeConfiguration");
        public override int DefaultValue => 33;
    }
}
