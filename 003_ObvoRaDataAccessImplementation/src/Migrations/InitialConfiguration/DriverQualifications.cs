namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    /// <summary>
    /// Qualification groups of the Holland, Denmark and France seed rates (the DriverQualifications
    /// column), stored as the values the rates are read back as. Holland's group is 9, as its 2019
    /// rows store it. Denmark's three groups are DenmarkDriverQualificationsType 0 to 2. France's
    /// groups are FranceDriverQualificationsType 0 to 8 in the order of each rate set: a set raises
    /// the groups that fell below the new minimum (January 2020: 0 to 2 from 10.10-10.13 to 10.15;
    /// May 2022: 0 to 6, while 7 and 8 already earned more), and the four RegularTransnationale
    /// groups follow the bus groups 5 to 8 (March 2020 is each 2019 bus rate times 1.017).
    /// </summary>
    public enum DriverQualifications
    {
        OnlyQ2Qm = 9,
        NotDriver = 0,
        DriverConsecutive3HourWorkshift = 1,
        DriverConsecutive6HourWorkshift = 2,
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
