/*
 * Ways a net rate is set, numbered 0 to 7 in declaration order; the first five carry localized
 * resource descriptions.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataAccess.Entities
{
    public enum NettoRateType
    {
        [LocalizedDescription(nameof(Resources.NettoRateTypeMonthRate), typeof(Resources))]
        MonthRate,
        [LocalizedDescription(nameof(Resources.NettoRateTypeDayRate), typeof(Resources))]
        DayRate,
        [LocalizedDescription(nameof(Resources.NettoRateTypeDayRateSepareted), typeof(Resources))]
        DayRateSepareted,
        [LocalizedDescription(nameof(Resources.NettoRateTypeKilometerRate), typeof(Resources))]
        KilometerRate,
        [LocalizedDescription(nameof(Resources.NettoRateTypeDayRateFromCalendar), typeof(Resources))]
        DayRateFromCalendar,
        /// <summary>
        /// MixedRate (5), WorkDayRate (6) and Gross (7) have no LocalizedDescription attribute,
        /// unlike the members above them.
        /// </summary>
        MixedRate,
        WorkDayRate,
        Gross
    }
}
