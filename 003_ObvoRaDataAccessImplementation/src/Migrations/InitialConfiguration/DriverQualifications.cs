namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    /// <summary>
    /// Qualification groups of the Holland, Denmark and France seed rates (the DriverQualifications
    /// column). No entity enum names them and their original numbers are not part of these
    /// sources; they are numbered here in the order the seed first uses them.
    /// </summary>
    public enum DriverQualifications
    {
        OnlyQ2Qm,
        NotDriver,
        DriverConsecutive3HourWorkshift,
        DriverConsecutive6HourWorkshift,
        DriverQualifiedWithDiffierentDrivingHoursLess2Hours,
        DriverQualifiedWithEvenWorkshift,
        DriverQualifiedWithEvenWorkshifRegularTransnationale,
        DriverPlannedRegularTransnationale,
        DriverQualifiedWithDiffierentDrivingHoursRegularTransnational,
        DriversNotsubjectToTheSocialRegulationsRegularTransnational,
        DriverClassicMain,
        DriverPlanned,
        DriverQualifiedWithDiffierentDrivingHoursMoreThan2Hours,
        DriverNotSubjectSocialRules,
        DriverQualifiedWithEvenWorkshif,
        DriverQualifiedWithDiffierentDrivingHours,
        DriverQualifiedWithDiffierentDrivingHoursRegularOnlyNationalTransports,
        DriverQualifiedWithDiffierentDrivingHoursInternationalOccasionalTransport,
        DriverNotsubjectToClassicCabotage
    }
}
