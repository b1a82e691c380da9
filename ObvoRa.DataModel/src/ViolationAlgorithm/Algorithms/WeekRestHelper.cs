/*
 * Merges the weekly rests of two weeks into a new list sorted by duration, longest first.
 */
using log4net;
using System.Collections.Generic;
using System.Linq;

using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;

using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestHelper
    {
        /// <summary>
        /// Both week activities must be non-null; only their rest lists may be null.
        /// </summary>
        public static List<WeeklyRestActivity> GetTwoWeekRests(WeekActivity firstWeekActivity, WeekActivity secondWeekActivity)
        {
            return GetTwoWeekRests(firstWeekActivity.WeekRests, secondWeekActivity.WeekRests);
        }

        public static List<WeeklyRestActivity> GetTwoWeekRests(List<WeeklyRestActivity> firstWeekRests, List<WeeklyRestActivity> secondWeekRests)
        {
            List<WeeklyRestActivity> weeklyRests = new List<WeeklyRestActivity>();
            // A null list counts as empty, so two nulls yield an empty list, never null.
            if (firstWeekRests != null)
                weeklyRests.AddRange(firstWeekRests);

            if (secondWeekRests != null)
                weeklyRests.AddRange(secondWeekRests);

            // The sort is stable, so equal-duration rests keep first-week-then-second-week order.
            return weeklyRests.OrderByDescending(i => i.Duration).ToList();
        }
    }
}
