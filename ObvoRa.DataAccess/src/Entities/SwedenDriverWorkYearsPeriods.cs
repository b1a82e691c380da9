/*
 * Bands of a driver's years of work, each with a localized resource description.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataAccess.Entities
{
    public enum SwedenDriverWorkYearsPeriods
    {
        /// <summary>
        /// None is set to -1 so that Below2 starts at 0; default(SwedenDriverWorkYearsPeriods) is
        /// therefore Below2, not None.
        /// </summary>
        [LocalizedDescription(nameof(Resources.None), typeof(Resources))]
        None = -1,
        [LocalizedDescription(nameof(Resources.DriverWorkYearsPeriodsBelow2), typeof(Resources))]
        Below2,
        [LocalizedDescription(nameof(Resources.DriverWorkYearsPeriodsAbove2), typeof(Resources))]
        Above2,
        [LocalizedDescription(nameof(Resources.DriverWorkYearsPeriodsAbove4), typeof(Resources))]
        Above4,
        [LocalizedDescription(nameof(Resources.DriverWorkYearsPeriodsAbove6), typeof(Resources))]
        Above6
    }
}
