/*
 * Lists eight chart reading states, each bound by nameof to a localized resource entry that must
 * exist for the code to compile.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.LoadedObjects
{
    public enum ReadChartStatus
    {
        /// <summary>
        /// Members take values from zero in declaration order, from Completed 0 and ToCompleted 1
        /// up to Ignored 7, and Completed is the default value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReadChartStatusCompleted), typeof(Resources))]
        Completed,

        [LocalizedDescription(nameof(Resources.ReadChartStatusToCompleted), typeof(Resources))]
        ToCompleted,

        [LocalizedDescription(nameof(Resources.ReadChartStatusWarning), typeof(Resources))]
        Warning,

        [LocalizedDescription(nameof(Resources.ReadChartStatusWaiting), typeof(Resources))]
        Waiting,

        [LocalizedDescription(nameof(Resources.ReadChartStatusUnknown), typeof(Resources))]
        Unknown,

        [LocalizedDescription(nameof(Resources.ReadChartStatusTerminated), typeof(Resources))]
        Terminated,

        [LocalizedDescription(nameof(Resources.ReadChartStatusError), typeof(Resources))]
        Error,

        /// <summary>
        /// Ignored is last at 7; inserting a member anywhere above it shifts the number of every
        /// member that follows.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReadChartStatusIgnored), typeof(Resources))]
        Ignored
    }
}
