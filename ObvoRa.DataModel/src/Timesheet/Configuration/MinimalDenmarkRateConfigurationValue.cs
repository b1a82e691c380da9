/*
 * Holds one Danish minimal-rate entry that adds a driver qualification to the inherited country
 * rate fields. Its setter notifies bound views, and AvailableDriverQualifications lists the
 * choices a selector offers.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalDenmarkRateConfigurationValue : MinimalCountryRateConfigurationValue, IMinimalRateWithQualificationConfigurationValue<DriverContractEntity.DenmarkDriverQualificationsType>
    {
        /// <summary>
        /// Has no initializer, so a new entry holds the enum's zero-valued member until one is
        /// assigned.
        /// </summary>
        private DriverContractEntity.DenmarkDriverQualificationsType _driverQualifications;

        public DriverContractEntity.DenmarkDriverQualificationsType DriverQualifications 
        { 
            get => _driverQualifications; 
            set 
            { 
                _driverQualifications = value; 
                NotifyOfPropertyChange(() => DriverQualifications); 
            } 
        } 

        /// <summary>
        /// A new three-item list is built on each read, so callers can change it without affecting
        /// the next read.
        /// </summary>
        public List<DriverContractEntity.DenmarkDriverQualificationsType> AvailableDriverQualifications
        {
            get => new List<DriverContractEntity.DenmarkDriverQualificationsType>() { DriverContractEntity.DenmarkDriverQualificationsType.CarriageOfGoods,
                                                                                      DriverContractEntity.DenmarkDriverQualificationsType.CabotageInPassengerTransport,
                                                                                      DriverContractEntity.DenmarkDriverQualificationsType.TouristTransport};
        }
    }
}
