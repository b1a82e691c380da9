/*
 * Lists ten tachograph chart states, each bound by nameof to a localized resource entry, so the
 * resource key must exist for the code to compile.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.TachographChartImport
{
    public enum TachographStatus
    {
        /// <summary>
        /// NotSet is 0, so a default or unassigned TachographStatus reads as NotSet.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TachographStatusNotSet), typeof(Resources))]
        NotSet,

        [LocalizedDescription(nameof(Resources.TachographStatusAETR), typeof(Resources))]
        AETR,

        [LocalizedDescription(nameof(Resources.TachographStatusNoActivity), typeof(Resources))]
        NoActivity,

        [LocalizedDescription(nameof(Resources.TachographStatusNoRecords), typeof(Resources))]
        NoRecords,

        [LocalizedDescription(nameof(Resources.TachographStatusToFix), typeof(Resources))]
        ToFix,

        [LocalizedDescription(nameof(Resources.TachographStatusToClarify), typeof(Resources))]
        ToClarify,

        /// <summary>
        /// Members count from zero in order: Violations is 6, Unreadable 7, OUT 8 and Service 9,
        /// and inserting a member above any of them shifts every later value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TachographStatusViolations), typeof(Resources))]
        Violations,

        [LocalizedDescription(nameof(Resources.TachographStatusUnreadable), typeof(Resources))]
        Unreadable,

        [LocalizedDescription(nameof(Resources.TachographStatusOUT), typeof(Resources))]
        OUT,
        /// <summary>
        /// Service is last, so a member added after it leaves all earlier numbers unchanged.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TachographStatusService), typeof(Resources))]
        Service
    }
}
