/*
 * Luxembourg rate entry that adds a driver qualification to the plain rate value through
 * IMinimalRateWithQualificationConfigurationValue, without declaring any work-years member.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
 
namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalLuxembourgRateConfigurationValue : MinimalCountryRateConfigurationValue, IMinimalRateWithQualificationConfigurationValue<DriverContractEntity.LuxembourgDriverQualificationsType>
    {
        /// <summary>
        /// New entries start as UnqualifiedDriver until changed.
        /// </summary>
        private DriverContractEntity.LuxembourgDriverQualificationsType _driverQualifications=DriverContractEntity.LuxembourgDriverQualificationsType.UnqualifiedDriver;

        public DriverContractEntity.LuxembourgDriverQualificationsType DriverQualifications
        {
            get { return _driverQualifications; }
            set
            {
                _driverQualifications = value;
                NotifyOfPropertyChange(() => DriverQualifications);
            }
        }

        /// <summary>
        /// Each read builds a fresh two-item list, so edits to the returned list do not persist.
        /// </summary>
        public List<DriverContractEntity.LuxembourgDriverQualificationsType> AvailableDriverQualifications => new List<DriverContractEntity.LuxembourgDriverQualificationsType>()
        {
            DriverContractEntity.LuxembourgDriverQualificationsType.UnqualifiedDriver,
            DriverContractEntity.LuxembourgDriverQualificationsType.QualifiedDriver
        };
    }
}
