namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    /// <summary>
    /// Austria's qualification groups of the per-kilometre seed rows (the DriverQualifications
    /// column), as the seed guards in InitMinimalCountryRates and AddNewMinimalRates_2019 store them.
    /// </summary>
    public enum DriverQualification
    {
        Professional = 27,
        ProfessionalVehicleCombination = 28,
        TankDriving = 29
    }
}
