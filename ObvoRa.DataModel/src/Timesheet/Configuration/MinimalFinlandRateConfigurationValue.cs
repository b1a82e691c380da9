/*
 * Finland rate entry built on MinimalCountryRateConfigurationWithYearsValue, overriding its
 * qualification members with Finland-specific qualification types.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
 
namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalFinlandRateConfigurationValue : MinimalCountryRateConfigurationWithYearsValue<DriverContractEntity.FinlandDriverQualificationsType>
    {
        /// <summary>
        /// New entries start as FinlandBusDriver until another qualification is chosen.
        /// </summary>
        private DriverContractEntity.FinlandDriverQualificationsType _driverQualifications = DriverContractEntity.FinlandDriverQualificationsType.FinlandBusDriver;

        public override DriverContractEntity.FinlandDriverQualificationsType DriverQualifications
        {
            get { return _driverQualifications; }
            set
            {
                _driverQualifications = value;
                NotifyOfPropertyChange(() => DriverQualifications);
            }
        }

        /// <summary>
        /// Expression-bodied, so each read builds a fresh four-item list; changing the returned
        /// list does not change the choices offered next time.
        /// </summary>
        public override List<DriverContractEntity.FinlandDriverQualificationsType> AvailableDriverQualifications => new List<DriverContractEntity.FinlandDriverQualificationsType>()
        {
            DriverContractEntity.FinlandDriverQualificationsType.FinlandBusDriver,
            DriverContractEntity.FinlandDriverQualificationsType.TrackDriverWithTrailer,
            DriverContractEntity.FinlandDriverQualificationsType.TractorDriver,
            DriverContractEntity.FinlandDriverQualificationsType.RegularDriver
        };
    }
}
