/*
 * Italy rate entry that adds a driver qualification to the plain rate value through
 * IMinimalRateWithQualificationConfigurationValue, without declaring any work-years member.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
 
namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalItalyRateConfigurationValue : MinimalCountryRateConfigurationValue, IMinimalRateWithQualificationConfigurationValue<DriverContractEntity.ItalyDriverQualificationsType>
    {
        /// <summary>
        /// New entries start as VehiclesBelow8Group3 until changed.
        /// </summary>
        private DriverContractEntity.ItalyDriverQualificationsType _driverQualifications=DriverContractEntity.ItalyDriverQualificationsType.VehiclesBelow8Group3;

        public DriverContractEntity.ItalyDriverQualificationsType DriverQualifications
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
        public List<DriverContractEntity.ItalyDriverQualificationsType> AvailableDriverQualifications => new List<DriverContractEntity.ItalyDriverQualificationsType>()
        {
            DriverContractEntity.ItalyDriverQualificationsType.VehiclesBelow8Group3,
            DriverContractEntity.ItalyDriverQualificationsType.VehiclesAbove8Group3Super
        };
    }
}
