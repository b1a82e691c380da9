/*
 * Detects rest interrupted by ferry or train transport from activities pushed one at a time.
 * DetectionFinish ends detection and Clear resets it. Results are the condition dates, rest
 * duration, entry and exit times and durations, and two detection flags, plus lookups of rest
 * before the ferry or train rest.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Interfaces
{
    public interface IFerryTrainRestBehavior
    {
        DateTime ConditionStartDate { get;  }

        DateTime ConditionEndDate { get; }

        TimeSpan RestDuration { get;  }

        DateTime? FerryTrainEntryStartTime { get; }
        
        DateTime? FerryTrainExitStartTime { get; }
        
        TimeSpan FerryTrainEntryDuration { get; }
        
        TimeSpan FerryTrainExitDuration { get; }

        bool FerryTrainRestDetected { get; }

        bool FerryTrainRestDetectionInProgress { get; }

        bool TreatAllFerryTrainRestAsRegularDailyRest { get; set; }

        void Push(DriverActivity activity);

        void DetectionFinish();

        void Clear();
        DriverActivity GetRestBeforeFerryTrainAndAfterDailyRest(DateTime dailyRest);

        DateTime? GetRestEndTimeBeforeFerryTrainRest();
    }
}
