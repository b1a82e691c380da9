/*
 * Tells whether a minimal rate is configured for a country and returns that country's minimal rate
 * configuration.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Models.Configuration
{
    public interface IMinimalCountryRateConfigurationModel
    {
        bool IsMinimalRateSetForCountry(Country country);
        MinimalCountryRateConfiguration GetMinimalRateConfiguration(Country country);
    }
}
