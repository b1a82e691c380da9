using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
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
                DriverContractEntity.FranceDriverQualificationsType.Other,
                DriverContractEntity.FranceDriverQualificationsType.OrdinaryDriver,
                DriverContractEntity.FranceDriverQualificationsType.IndividualDriver,
                DriverContractEntity.FranceDriverQualificationsType.Driver2,
                DriverContractEntity.FranceDriverQualificationsType.Officer50km,
                DriverContractEntity.FranceDriverQualificationsType.AgencyCadre,
                DriverContractEntity.FranceDriverQualificationsType.Officer,
                DriverContractEntity.FranceDriverQualificationsType.SpecialMachineOperator,
                DriverContractEntity.FranceDriverQualificationsType.Officer230km
            };

        private DriverContractEntity.FranceDriverQualificationsType _driverQualifications;
    }
}
