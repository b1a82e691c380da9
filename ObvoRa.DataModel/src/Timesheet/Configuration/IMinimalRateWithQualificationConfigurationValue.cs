using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    /// <summary>
    /// DriverQualifications is expected to be one of AvailableDriverQualifications for this
    /// configuration.
    /// </summary>
    public interface IMinimalRateWithQualificationConfigurationValue<T> where T : System.Enum
    {
        /// <summary>
        /// Currently selected driver qualifications
        /// </summary>
        T DriverQualifications { get; set; }

        /// <summary>
        /// Available driver qualifications for given configuration
        /// </summary>
        List<T> AvailableDriverQualifications { get; }
    }
}
