/*
 * Maps an Austrian driver qualification value from the driver contract entity to a yes-or-no
 * answer on whether it counts as passenger transport.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Extensions
{
    /// <summary>
    /// Stateless and static, so the check can be called directly on any qualification value with no
    /// setup.
    /// </summary>
    public static class DriverQualificationExtension
    {
        public static bool IsTransportOfPeopleInAustria(
            this DriverContractEntity.AustriaDriverQualificationsType driverQualificationsType)
        {
            // Six of the Austrian qualification values count as passenger transport; every other
            // value, including any added later, falls to false.
            switch (driverQualificationsType)
            {
                // These stacked case labels share the single return below, so adding one more
                // label here is enough to make that value count as passenger transport.
                case DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleDriver:
                case DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleProfessionalDriver:
                case DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleQualifiedWorker:
                case DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleSemiSkilledWorker:
                case DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleForeman:
                case DriverContractEntity.AustriaDriverQualificationsType.TransportOfPeopleGarageWorker:
                    return true;

                default:
                    return false;
            }
        }
    }
}
