using System;

namespace ObvoRa.DataModel.Models.DataAccessLog
{
    /// <summary>
    /// Bit flags, so several driver changes can be combined; for example 1|2 = 3 means name and
    /// surname changed.
    /// </summary>
    [Flags]
    public enum DataModification
    {
        /// <summary>
        /// Just not present for decoding - zero means no changes were detected.
        /// </summary>
        None = 0,
        DriverNameModification = 1,
        DriverSurnameModification = 2,
        DriverPeselModification = 4,
        DriverDrivingLicenseModification = 8,
        DriverBirthDateModification = 16,
        DriverAddressModification = 32,
    }
}
