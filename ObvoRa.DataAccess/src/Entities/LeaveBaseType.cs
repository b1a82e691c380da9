/*
 * Lists the two bases a leave amount can be taken from, FromActivities (0) and FromActualSchedule
 * (1), each labelled by a localized resource description.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataAccess.Entities
{
    public enum LeaveBaseType
    {
        [LocalizedDescription(nameof(Resources.LeaveBaseTypeFromActivities), typeof(Resources))]
        FromActivities,
        [LocalizedDescription(nameof(Resources.LeaveBaseTypeFromActualSchedule), typeof(Resources))]
        FromActualSchedule,
    }
}
