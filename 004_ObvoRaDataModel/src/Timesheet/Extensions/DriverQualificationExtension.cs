using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Extensions
{
    public static class DriverQualificationExtension
    {
        public static bool IsTransportOfPeopleInAustria(
            this DriverContractEntity.AustriaDriverQualificationsType driverQualificationsType)
        {
            // Six of the Austrian qualification values count as passenger transport; every other
            // value, including any added later, falls to false.
            switch (driverQualificationsType)
            {
                case DriverContractEntity.AustriaDriverQualificationsType.DPF_M:
                case DriverContractEntity.AustriaDriverQualificationsType.DFP_KLOMVD:
                case DriverContractEntity.AustriaDriverQualificationsType.DFP_KLOMVDME:
                case DriverContractEntity.AustriaDriverQualificationsType.DFP_GP:
                case DriverContractEntity.AustriaDriverQualificationsType.DFPVD_M:
                case DriverContractEntity.AustriaDriverQualificationsType.DFPVD_GP:
                    return true;

                default:
                    return false;
            }
        }
    }
}
