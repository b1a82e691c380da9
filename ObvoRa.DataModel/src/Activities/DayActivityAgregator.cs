/*
 * Splits an activity list into per-day slices and works out which days in a period had no
 * vehicle-recorded activity. Each day's window runs from its local midnight to the next local
 * midnight, converted to UTC. The day object receives the part of the activity list inside that
 * window, cut at the borders. For the absent-day path, gaps in vehicle activity are shrunk to
 * whole days, turned into day objects, and their dates collected into a set.
 * GetDayActivitiesPresent then uses that set to keep or drop day objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Models.Activities;

namespace ObvoRa.DataModel.Activities
{
  public class DayActivityAgregator<T> where T : IObjectDayActivity
  {
    public void FillDayActivitiesWithDriverActivitesGroups(
      List<T> dayActivities,
      List<DriverActivity> activitiesOrdered)
    {
      foreach (T dayActivity in dayActivities)
      {
        var startTime =
          dayActivity.ActivityDayLocalTimeDate.ConvertToUniversalTime();
        // The day is added before converting, so the window ends at the next local midnight rather
        // than at a fixed 24 hours after the converted start.
        var endTime =
          dayActivity.ActivityDayLocalTimeDate.AddDays(1).ConvertToUniversalTime();
        dayActivity.ActivitiesInDay =
          activitiesOrdered.SortedListGetEventsBetweenCutAtBorder(startTime, endTime);
      }
    }

    public HashSet<DateTime> GetNoVehicleDayActivityDatesInPeriod(
      List<VehicleSourceDriverActivity> vehicleSourceActivities,
      DateTime startDayOfPeriod,
      DateTime endDayOfPeriod)
    {
      var discontinuousActivityFinder = new DiscontinuousActivityFinder();
      var absentActivities = discontinuousActivityFinder
        .FindDiscontinuousActivities(
          vehicleSourceActivities,
          startDayOfPeriod,
          endDayOfPeriod);
      // Only gaps that still cover at least one whole day after the filter become day objects, so
      // a partial-day gap never marks a date as absent.
      var dayActivitiesForAbsentActivities =
        DayActivityCreator.CreateDayActiviesForAllDiscontinuousActivities<DriverDayActivity>(FilterFullDayDiscontinuousActivities(absentActivities));

      return this.CreateDistinctTimeSequence(dayActivitiesForAbsentActivities);
    }

    /// <summary>
    /// By default this keeps days whose date is not in the set; with oppositeCondition true it
    /// keeps only days whose date is in it. Matching is exact DateTime equality on
    /// ActivityDayLocalTimeDate.
    /// </summary>
    public List<T> GetDayActivitiesPresent(
      List<T> allPeriodDayActivities,
      HashSet<DateTime> noDayActivityDates,
      bool oppositeCondition = false)
    {
      var activities = new List<T>();
      foreach (T dayActivity in allPeriodDayActivities)
      {
        var isNoDayActivityDate =
          noDayActivityDates.Contains(dayActivity.ActivityDayLocalTimeDate);
        if (!oppositeCondition && !isNoDayActivityDate)
        {
          activities.Add(dayActivity);
        }
        if (oppositeCondition && isNoDayActivityDate)
        {
          activities.Add(dayActivity);
        }
      }

      return activities;
    }

    public List<DiscontinuousDataActivity> FilterFullDayDiscontinuousActivities(List<DiscontinuousDataActivity> discontinuousActivities)
    {
      var fullDayDiscontinuousActivities = new List<DiscontinuousDataActivity>();
      foreach (var discontinuousActivity in discontinuousActivities)
      {
        // The start is rounded forward and the end backward to midnight. For example, a gap from
        // 10:00 on day 1 to 03:00 on day 4 becomes midnight of day 2 to midnight of day 4, which
        // is two whole days.
        var fullDayStartTime = discontinuousActivity.StartTime.GetNearestForwardMidnight();
        var fullDayEndTime = discontinuousActivity.EndTime.GetNearestBackwardMidnight();
        // When the rounded values are equal or crossed, no full day remains and the gap is
        // dropped. For example, 10:00 on day 1 to 05:00 on day 2 rounds to the same midnight at
        // both ends.
        if (fullDayStartTime < fullDayEndTime)
        {
          fullDayDiscontinuousActivities.Add(new DiscontinuousDataActivity()
          {
            StartTime = fullDayStartTime,
            EndTime = fullDayEndTime
          });
        }
      }

      return fullDayDiscontinuousActivities;
    }

    public HashSet<DateTime> CreateDistinctTimeSequence(List<DriverDayActivity> notDistinctSequence)
    {
      // Several gaps can produce day objects for the same date; the set collapses them into one
      // entry.
      return new HashSet<DateTime>(notDistinctSequence.Select(x => x.ActivityDayLocalTimeDate).ToList());
    }
  }
}
