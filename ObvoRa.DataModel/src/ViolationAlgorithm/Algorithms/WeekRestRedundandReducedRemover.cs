/*
 * Narrows the base remover's redundant-rest handling to rests whose exact type is
 * WeeklyReducedRestActivity. When violation counts come out equal, removal is allowed only if a
 * listed violation fits the rest being removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRedundandReducedRemover : WeekRestRedundandRemover
    {
        private readonly List<IDriverViolation> _noWeekRestRecompenseViolations;

        public WeekRestRedundandReducedRemover(IWeekRestViolationChecker weekRestViolation, 
            List<IDriverViolation> noWeekRestRecompenseViolations,
            DailyRestViolationAlgo dailyRestViolationAlgo,
            List<DailyRestActivity> dailyRests)
            : base(weekRestViolation, dailyRestViolationAlgo, dailyRests)
        {
            _noWeekRestRecompenseViolations = noWeekRestRecompenseViolations;
        }

        protected override bool IsTypedRest(WeeklyRestActivity rest)
        {
            // An exact type comparison, so subclasses of the reduced type are not treated as typed
            // rests.
            return rest.GetType() == typeof(WeeklyReducedRestActivity);
        }

        protected override bool IsThereAnyTypedRestToRemove(List<WeeklyRestActivity> rests)
        {
            return rests.Any(IsTypedRest);
        }

        protected override bool AllowRemoveForViolationCountEquality(DateTime removedRestWeekEndDate, WeeklyRestActivity toRemove)
        {
            // Removal is refused when there is no rest to remove or no list of violations was
            // supplied.
            if (toRemove == null || _noWeekRestRecompenseViolations == null)
            {
                return false;
            }
            // A violation qualifies if its size fits in the rest's excess over
            // DailyRegularRestTime, it ends before the rest starts, and it starts no earlier than
            // TimeDurationToAccomplishRecompensate before removedRestWeekEndDate; e.g. a rest 5 h
            // longer than DailyRegularRestTime covers violations of up to 5 h.
            return _noWeekRestRecompenseViolations.Any(x => (x.ViolationSize <= toRemove.Duration - DailyRegularRestActivity.DailyRegularRestTime)
                                                            && x.ViolationEndTime < toRemove.StartTime
                                                            && x.ViolationStartTime >= removedRestWeekEndDate - WeekRestRecompenseFinderAlgo.TimeDurationToAccomplishRecompensate);
        }
    }
}
