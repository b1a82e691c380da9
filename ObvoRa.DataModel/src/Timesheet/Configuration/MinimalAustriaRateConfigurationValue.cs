/*
 * Holds one Austrian minimal-rate entry whose key is a driver qualification category. It builds on
 * a generic base class that takes the Austrian qualification enum as its type argument. The
 * selected category is kept in a private field and exposed through an overriding property whose
 * setter raises a change notification. A second override returns the fixed set of sixteen
 * categories a user may pick from. The setter accepts any value of the enum, whether or not it
 * appears in that set.
 */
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
        private DriverContractEntity.AustriaDriverQualificationsType _driverQualifications = DriverContractEntity.AustriaDriverQualificationsType.VehiclesTo3Comma5Standard;

        /// <summary>
        /// Overrides the base member, so code that holds this entry as its base type reads and
        /// writes the Austrian category through this field.
        /// </summary>
        public override DriverContractEntity.AustriaDriverQualificationsType DriverQualifications
        {
            // Returns the stored category unchanged; before any set this is
            // VehiclesTo3Comma5Standard, from the field initializer.
            get => _driverQualifications;
            set
            {
                // The value is stored before the notification is raised, so handlers that read
                // DriverQualifications while handling it already see the new category.
                _driverQualifications = value;
                // Raised on every set, even one that repeats the value already held; for example,
                // assigning TankDriver twice in a row produces two notifications.
                NotifyOfPropertyChange(() => DriverQualifications);
            }
        }

        /// <summary>
        /// The offered categories in display order; a new list is built on each read, and enum
        /// values left out here cannot be chosen for an Austrian entry.
        /// </summary>
        public override List<DriverContractEntity.AustriaDriverQualificationsType> AvailableDriverQualifications
        {
            // Lists sixteen categories. The field default is the first of them, so a freshly
            // created entry's selection always appears in this list. Each read returns a distinct
            // instance, so two reads are equal in content but never the same reference.
            get => new List<DriverContractEntity.AustriaDriverQualificationsType>() { DriverContractEntity.AustriaDriverQualificationsType.VehiclesTo3Comma5Standard,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.VehiclesAbove3Comma5Below3Axis,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.VehiclesAbove3Comma5Abov3Axis,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.VehicleCombination,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.DangerousGoods,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.EmployeesWithSpecialistQualifications,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.ProfessionalDriverVehiclesAbove3Comma5Below3Axis,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.ProfessionalDriverVehiclesAbove3Comma5Abov3Axis,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.ProfessionalDriverVehicleCombination,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.TankDriver,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleDriver,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleProfessionalDriver,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleQualifiedWorker,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleSemiSkilledWorker,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleForeman,
                                                                                      DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleGarageWorker };
        }
    }
}
