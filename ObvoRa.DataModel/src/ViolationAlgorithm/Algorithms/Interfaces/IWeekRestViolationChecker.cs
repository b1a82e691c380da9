/*
 * Checks weekly rest rules: two-week rest sets against an analysed period together with the
 * previous and next two-week sets, distances between ordered weekly rests, and whether cutting one
 * rest by another leaves a violation. It exposes its determinants and the minimal weekly rest
 * duration as an int.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces
{
    public interface IWeekRestViolationChecker
    {
        List<IDriverViolation> ChcekViolation(List<WeeklyRestActivity> twoWeekRests, DateTime analyzedPeriodStartDate, DateTime analyzedPeriodEndDate, List<WeeklyRestActivity> previousTwoWeekRests, List<WeeklyRestActivity> nextTwoWeekRests);

        List<IDriverViolation> IsDistanceBetweenRestCorrect(List<WeeklyRestActivity> weekRestsOrdered);

        bool IsRestViolationAfterRestCut(WeeklyRestActivity restToCut, WeeklyRestActivity restCuted, AlgorithmRests postAlgorithmRests);

        IWeekRestViolationDeterminants WeekRestViolationDeterminants { get;  }

        int MinimalWeekRestDuration { get;  }
    }
}
