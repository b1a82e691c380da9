using System;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    /// <summary>
    /// Constrained to an enum type, so work-year bands are fixed named values rather than raw
    /// numbers.
    /// </summary>
    public interface IMinimalRateWithDriverYearsConfigurationValue<TWorkYears> where TWorkYears : Enum
    {
        /// <summary>
        /// Current driver work years
        /// </summary>
        TWorkYears DriverYears { get; set; }

        /// <summary>
        /// Default driver work years - based on calculation beginning
        /// </summary>
        TWorkYears DefaultDriverYears { get; }

        /// <summary>
        /// Should return true, if given driver work years are applicable with current configuration
        /// </summary>
        bool CheckWorkYears(int driverWorkYears);
    }
}
