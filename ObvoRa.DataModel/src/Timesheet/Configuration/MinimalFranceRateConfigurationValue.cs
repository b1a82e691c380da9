/*
 * Holds a France-specific minimal rate configuration value. It adds a selected driver
 * qualification to the inherited country-level settings and supplies the fixed set of
 * qualifications a view can offer for selection. The selection lives in a private backing field,
 * and each assignment goes through the notifying setter.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    /// <summary>
    /// The generic interface is closed over the France qualification enum, so both qualification
    /// properties use that enum type.
    /// </summary>
    public class MinimalFranceRateConfigurationValue : MinimalCountryRateConfigurationValue,
        IMinimalRateWithQualificationConfigurationValue<
            DriverContractEntity.FranceDriverQualificationsType>
    {
        /// <summary>
        /// Changing this raises a property change notification so bound views refresh.
        /// </summary>
        public DriverContractEntity.FranceDriverQualificationsType DriverQualifications
        {
            get => _driverQualifications;
            set
            {
                // The setter does not compare against the old value, so assigning the same
                // qualification again still raises a notification.
                _driverQualifications = value;
                NotifyOfPropertyChange(() => DriverQualifications);
            }
        }

        /// <summary>
        /// A new list on every read, in the fixed display order shown here, listing the
        /// qualifications offered for selection.
        /// </summary>
        public List<DriverContractEntity.FranceDriverQualificationsType> AvailableDriverQualifications =>
            new List<DriverContractEntity.FranceDriverQualificationsType>
            {
                DriverContractEntity.FranceDriverQualificationsType.VehiclesTo3Comma5,
                DriverContractEntity.FranceDriverQualificationsType.VehiclesFrom3Comma5To11,
                DriverContractEntity.FranceDriverQualificationsType.VehiclesFrom11To19,
                DriverContractEntity.FranceDriverQualificationsType.VehiclesAbove19,
                DriverContractEntity.FranceDriverQualificationsType.HighQualifiedTruckDriver,
                DriverContractEntity.FranceDriverQualificationsType.BusDriver,
                DriverContractEntity.FranceDriverQualificationsType.BusDriverAndConductor,
                DriverContractEntity.FranceDriverQualificationsType.TouristBusDriver,
                DriverContractEntity.FranceDriverQualificationsType.BigBusDriver
            };

        /// <summary>
        /// Holds the enum's default (zero) value until the setter first runs.
        /// </summary>
        private DriverContractEntity.FranceDriverQualificationsType _driverQualifications;
    }
}
