using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
 
namespace ObvoRa.DataModel.Timesheet.Configuration
{
    /// <summary>
    /// Italy rate row keyed by driver qualification; new rows default to
    /// OldQualificationsNotAllowed.
    /// </summary>
    public class MinimalItalyRateConfigurationValue : MinimalCountryRateConfigurationValue, IMinimalRateWithQualificationConfigurationValue<DriverContractEntity.ItalyDriverQualificationsType>
    {
        private DriverContractEntity.ItalyDriverQualificationsType _driverQualifications=DriverContractEntity.ItalyDriverQualificationsType.OldQualificationsNotAllowed;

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
        /// A new list on each read offering only the two Italy qualification choices a rate row can
        /// take.
        /// </summary>
        public List<DriverContractEntity.ItalyDriverQualificationsType> AvailableDriverQualifications => new List<DriverContractEntity.ItalyDriverQualificationsType>()
        {
            DriverContractEntity.ItalyDriverQualificationsType.OldQualificationsNotAllowed,
            DriverContractEntity.ItalyDriverQualificationsType.QualificationsApproved
        };
    }
}
