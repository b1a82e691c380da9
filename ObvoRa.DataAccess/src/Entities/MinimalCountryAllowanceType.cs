namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Day is 0 and Month is 1; Day is the default value.
    /// </summary>
    public enum MinimalCountryAllowanceType
    {
        Day,
        Month,
        Allowance,
        AllowanceOnWorkInGermany,
        BasicAllowance,
        Daily,
        /// <summary>
        /// The calculators' name for the rows stored as 1 (Month), whose amount they divide by 30.
        /// </summary>
        PerWeek = Month
    }
}
