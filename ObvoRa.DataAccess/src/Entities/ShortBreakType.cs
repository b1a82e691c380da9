/*
 * Short break rules; the first two members carry localized descriptions, while NoShortBreaks,
 * value 2, has none.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataAccess.Entities
{
    public enum ShortBreakType
    {
        [LocalizedDescription(nameof(Resources.ShortBreakTypeDriversWorkingHours), typeof(Resources))]
        DriversWorkingHours,
        [LocalizedDescription(nameof(Resources.ShortBreakTypeLaborCode), typeof(Resources))]
        LaborCode,
        NoShortBreaks
    }
}
