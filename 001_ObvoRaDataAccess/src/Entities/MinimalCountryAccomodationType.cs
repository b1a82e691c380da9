namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Day is 0 and Month is 1; Day is the default value.
    /// </summary>
    public enum MinimalCountryAccomodationType
    {
        Day,
        Month,
        PerWeek
    }
}
