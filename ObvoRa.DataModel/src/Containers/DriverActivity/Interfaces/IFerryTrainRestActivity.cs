/*
 * Contract for an activity carrying ferry or train entry and exit timing; start times may be null,
 * but durations may not.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.Interfaces
{
    public interface IFerryTrainRestActivity
    {
        DateTime? FerryTrainEntryStartTime { get; set; }
        DateTime? FerryTrainExitStartTime { get; set; }
        TimeSpan FerryTrainEntryDuration { get; set; }
        TimeSpan FerryTrainExitDuration { get; set; }
        /// <summary>
        /// Has only a getter, so callers cannot set the total and implementers supply it.
        /// </summary>
        TimeSpan TotalFerryTrainDriveDuration { get; }
    }
}
