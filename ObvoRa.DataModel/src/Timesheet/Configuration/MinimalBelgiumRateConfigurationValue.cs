/*
 * Holds one Belgian minimal-rate entry that adds a driver qualification to the country rate fields
 * inherited from its base class. Setting DriverQualifications raises a property-change
 * notification so bound views refresh. AvailableDriverQualifications supplies the values a
 * selector can offer.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalBelgiumRateConfigurationValue : MinimalCountryRateConfigurationValue, IMinimalRateWithQualificationConfigurationValue<DriverContractEntity.BelgiumDriverQualificationsType>
    {
        /// <summary>
        /// A new entry starts with VhiclesBelow7 as its qualification rather than the enum's zero
        /// value.
        /// </summary>
        private DriverContractEntity.BelgiumDriverQualificationsType _driverQualifications = DriverContractEntity.BelgiumDriverQualificationsType.VhiclesBelow7;

        public DriverContractEntity.BelgiumDriverQualificationsType DriverQualifications 
        { 
            get => _driverQualifications; 
            set 
            { 
                _driverQualifications = value; 
                NotifyOfPropertyChange(() => DriverQualifications); 
            } 
        }  
        /// <summary>
        /// Each read builds a new list of seven qualifications in this fixed order. A caller that
        /// changes the returned list does not affect later reads.
        /// </summary>
        public List<DriverContractEntity.BelgiumDriverQualificationsType> AvailableDriverQualifications 
        {
            get => new List<DriverContractEntity.BelgiumDriverQualificationsType>() { DriverContractEntity.BelgiumDriverQualificationsType.Guard,
                                                                                      DriverContractEntity.BelgiumDriverQualificationsType.DriverDuringTraining,
                                                                                      DriverContractEntity.BelgiumDriverQualificationsType.VhiclesBelow7,
                                                                                      DriverContractEntity.BelgiumDriverQualificationsType.JouniorCourier,
                                                                                      DriverContractEntity.BelgiumDriverQualificationsType.VehiclesAbove7Below15,
                                                                                      DriverContractEntity.BelgiumDriverQualificationsType.SeniorCourier,
                                                                                      DriverContractEntity.BelgiumDriverQualificationsType.VehiclesAbove15};
        }
    }
}
