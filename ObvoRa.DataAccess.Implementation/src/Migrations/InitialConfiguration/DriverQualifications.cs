/*
 * Names the qualification group numbers stored with the Holland, Denmark and France seed rates.
 * Several names share one number, so a stored value alone cannot tell which name was meant.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    /// <summary>
    /// Qualification groups of the Holland, Denmark and France seed rates, stored in the rates'
    /// DriverQualifications column.
    /// </summary>
    public enum DriverQualifications
    {
        OnlyQ2Qm = 9,
        NotDriver = 0,
        DriverConsecutive3HourWorkshift = 1,
        DriverConsecutive6HourWorkshift = 2,
        /// <summary>
        /// Equal to DriverConsecutive3HourWorkshift and DriverPlanned, so ToString of the value 1
        /// gives one of these names, and the value does not fix which one.
        /// </summary>
        DriverQualifiedWithDiffierentDrivingHoursLess2Hours = 1,
        DriverQualifiedWithEvenWorkshift = 2,
        DriverQualifiedWithEvenWorkshifRegularTransnationale = 5,
        DriverPlannedRegularTransnationale = 6,
        DriverQualifiedWithDiffierentDrivingHoursRegularTransnational = 7,
        DriversNotsubjectToTheSocialRegulationsRegularTransnational = 8,
        DriverClassicMain = 0,
        DriverPlanned = 1,
        DriverQualifiedWithDiffierentDrivingHoursMoreThan2Hours = 2,
        DriverNotSubjectSocialRules = 3,
        DriverQualifiedWithEvenWorkshif = 4,
        DriverQualifiedWithDiffierentDrivingHours = 2,
        DriverQualifiedWithDiffierentDrivingHoursRegularOnlyNationalTransports = 2,
        DriverQualifiedWithDiffierentDrivingHoursInternationalOccasionalTransport = 3,
        DriverNotsubjectToClassicCabotage = 4
    }
}
