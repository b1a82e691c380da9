/*
 * Specialises the redundant-rest remover so that only weekly rests of exactly type
 * WeeklyRegularRestActivity ending before DateTime.MaxValue count as removable.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRedundandRegularRemover : WeekRestRedundandRemover
    {
        public WeekRestRedundandRegularRemover(IWeekRestViolationChecker weekRestViolation,
            DailyRestViolationAlgo dailyRestViolationAlgo, List<DailyRestActivity> dailyRests) : base(weekRestViolation,
            dailyRestViolationAlgo, dailyRests)
        {
        }

        protected override bool IsTypedRest(WeeklyRestActivity rest)
        {
            // Exact type comparison excludes derived rest types.
            return rest.EndTime<System.DateTime.MaxValue && rest.GetType() == typeof(WeeklyRegularRestActivity);
        }

        protected override bool IsThereAnyTypedRestToRemove(List<WeeklyRestActivity> rests)
        {
            // True when at least one rest passes IsTypedRest; an empty list gives false.
            return rests.Where(x => x.EndTime < System.DateTime.MaxValue).Any(IsTypedRest);
        }
    }
}
