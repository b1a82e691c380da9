using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    /// <summary>
    /// Austrian rate entry chosen by qualification category, with the qualification behaviour
    /// coming from the years-aware base class.
    /// </summary>
    public class MinimalAustriaRateConfigurationValue : MinimalCountryRateConfigurationWithYearsValue<DriverContractEntity.AustriaDriverQualificationsType>
    {
        /// <summary>
        /// A new entry starts at the first category, so it never holds an unset qualification.
        /// </summary>
        private DriverContractEntity.AustriaDriverQualificationsType _driverQualifications = DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategory1;

        public override DriverContractEntity.AustriaDriverQualificationsType DriverQualifications
        {
            get => _driverQualifications;
            set
            {
                _driverQualifications = value;
                NotifyOfPropertyChange(() => DriverQualifications);
            }
        }

        /// <summary>
        /// The offered categories in display order; a new list is built on each read, and enum
        /// values left out here cannot be chosen for an Austrian entry.
        /// </summary>
        public override List<DriverContractEntity.AustriaDriverQualificationsType> AvailableDriverQualifications
        {
            get => new List<DriverContractEntity.AustriaDriverQualificationsType>() { DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategory1,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategory2,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategory3,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOder1OrOderNOver1_5Total1,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOder1OrOderNOver1_5Total2,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOder1OrOderNOver1_5Total3,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOder1OrOder2OrOderNOver1_5Total1,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOder1OrOder2OrOderNOver1_5Total2,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOder1OrOder2OrOderNOver1_5Total3,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOth1OrDriverOutOfMoreThan2Hours,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOth2Total1,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOth2Total2,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOth3Total1,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOth3Total2,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOth4Total1,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.AustriaLicenseCategoryOth4Total2 };
        }
    }
}
