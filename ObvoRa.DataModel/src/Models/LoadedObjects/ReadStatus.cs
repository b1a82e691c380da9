/*
 * Lists six reading states with localized descriptions; unlike ReadChartStatus it has no
 * ToCompleted or Ignored member.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.LoadedObjects
{
    public enum ReadStatus
    {
        [LocalizedDescription(nameof(Resources.ReadStatusComplete), typeof(Resources))]
        Complete,

        [LocalizedDescription(nameof(Resources.ReadStatusWarning), typeof(Resources))]
        Warning,

        [LocalizedDescription(nameof(Resources.ReadStatusWaiting), typeof(Resources))]
        Waiting,

        [LocalizedDescription(nameof(Resources.ReadStatusUnknown), typeof(Resources))]
        Unknown,

        [LocalizedDescription(nameof(Resources.ReadStatusTerminated), typeof(Resources))]
        Terminated,

        /// <summary>
        /// Error is 5 here but 6 in ReadChartStatus, so casting the number across gives the wrong
        /// member: ReadStatus.Error cast to ReadChartStatus is Terminated.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReadStatusError), typeof(Resources))]
        Error
    }
}
