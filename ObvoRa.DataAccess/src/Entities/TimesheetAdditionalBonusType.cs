namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Values are implicit from 0, so Other is the default and ImportHeavyLoad is 6. Adding a type
    /// anywhere but the end renumbers every type after it.
    /// </summary>
    public enum TimesheetAdditionalBonusType
    {
        /// <summary>
        /// Type: "Other"
        /// </summary>
        Other,
        /// <summary>
        /// Type: "Addition for additional work"
        /// </summary>
        AdditionForExtraWork,
        /// <summary>
        /// Type: "Addition for work abroad"
        /// </summary>
        AdditionForWorkAbroad,
        /// <summary>
        /// Type: "Addition for work in country"
        /// </summary>
        AdditionForWorkInCountry,
        /// <summary>
        /// Type: "Import from one location"
        /// </summary>
        ImportFromOneLocation,
        /// <summary>
        /// Type: "Import from multiple location"
        /// </summary>
        ImportFromMultipleLocation,
        /// <summary>
        /// "Heavy and bulky load"
        /// </summary>
        ImportHeavyLoad
    }
}
