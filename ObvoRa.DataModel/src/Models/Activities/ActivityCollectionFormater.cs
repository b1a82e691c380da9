/*
 * Extension methods that pad or bound a start-ordered activity list with open-ended artificial
 * activities. The attach methods add one before the first or after the last element, unless the
 * list already reaches DateTime.MinValue or DateTime.MaxValue; they change and return the list
 * they are given. The limit methods replace an activity running to DateTime.MaxValue, other than
 * NoData, with a copy clipped to a finite end. A new open-ended artificial activity follows the
 * copy, and the result is a new list whenever something changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Activities
{
  public static class ActivityCollectionFormater
  {
    /// <summary>
    /// If exists first activity let's try to attach with infinit activity at the begining of the collection
    /// if does not exist then just add infinit activity to the collection
    /// </summary>
    /// <returns>Attached collection</returns>
    public static List<T> AttachFirstInfinitActivity<T>(
      this List<T> activities,
      DriverActivity.TachoSlot activitySlot = DriverActivity.TachoSlot.Driver)
      where T : DriverActivity, new()
    {
      T first = activities.FirstOrDefault();

      if (first == null)
      {
        // An empty list has no first element to take a slot from, so the requested slot is used.
        activities.Add(DriverActivityCreator.CreateInfinitArtificalActivity<T>(activitySlot));
        return activities;
      }

      if (first.StartTime == DateTime.MinValue)
      {
        return activities;
      }

      T firstInfinitActivity = DriverActivityCreator.CreateInfinitArtificalActivityWithEndPoint<T>(first.StartTime, first.Slot);
      activities.Insert(0, firstInfinitActivity);
      return activities;
    }

    /// <summary>
    /// If exists last activity let's try to attach with infinit activity
    /// </summary>
    /// <returns>Attached collection</returns>
    public static List<T> AttachLastInfinitActivity<T>(this List<T> activities) where T : DriverActivity, new()
    {
      T last = activities.LastOrDefault();

      if (last == null)
      {
        return activities;
      }

      if (last.EndTime == DateTime.MaxValue)
      {
        return activities;
      }

      T lastInfinitActivity = DriverActivityCreator.CreateInfinitArtificalActivityWithStartPoint<T>(last.EndTime, last.Slot);
      activities.Add(lastInfinitActivity);
      return activities;
    }

    /// <summary>
    /// Limits every infinit activity and attaches an infinit activity right after it
    /// </summary>
    /// <returns>Limited collection</returns>
    public static List<T> LimitAllInfinityActivity<T>(this List<T> activities) where T : VehicleSourceDriverActivity, new()
    {
      List<T> result = new List<T>(activities);
      // The loop walks the original list while editing the copy, so inserted activities are never
      // revisited.
      foreach (T activity in activities)
      {
        if (activity == null)
        {
          continue;
        }

        bool isValidActivity = activity.Type != DriverActivity.ActivityTypes.NoData &&
                               activity.EndTime >= DateTime.MaxValue;
        if (!isValidActivity)
        {
          continue;
        }

        // The clipped copy and its open-ended successor take the removed activity's position,
        // which keeps the order. For example, [A, B to MaxValue] becomes [A, B clipped, new
        // artificial].
        int currentActivityIndex = result.IndexOf(activity);
        result.RemoveAt(currentActivityIndex);

        T correctedActivity = (T)activity.Clone();
        // The end becomes the activity's own limit when that limit is finite, otherwise start plus
        // one minute. For example, 08:00 with no limit ends at 08:01, and the new artificial
        // activity starts at 08:01.
        DateTime endTime = activity.GetMaxActivityLimit() < DateTime.MaxValue ? activity.GetMaxActivityLimit() : correctedActivity.StartTime.AddMinutes(1);
        correctedActivity.EndTime = endTime;
        correctedActivity.IsLimitedInfinitActivity = true;

        T secondActivity = DriverActivityCreator.CreateInfinitArtificalActivityWithStartPoint<T>(correctedActivity.EndTime, correctedActivity.Slot);
        result.Insert(currentActivityIndex, correctedActivity);
        result.Insert(currentActivityIndex + 1, secondActivity);
      }

      return result;
    }

    /// <summary>
    /// Only the last element is checked; earlier open-ended activities stay unchanged, and the
    /// clipped copy always ends one minute after its start.
    /// </summary>
    public static List<T> LimitLastInfinityActivity<T>(this List<T> activities)where T : DriverActivity, new()
    {
      T last = activities.LastOrDefault();
      if (last == null)
      {
        return activities;
      }

      if (last.Type == DriverActivity.ActivityTypes.NoData)
      {
        return activities;
      }

      if (last.EndTime < DateTime.MaxValue)
      {
        return activities;
      }
      List<T> result = new List<T>(activities);
      result.Remove(last);

      T correctedActivity = (T)last.Clone();
      DateTime endTime = correctedActivity.StartTime.AddMinutes(1);
      correctedActivity.EndTime = endTime;

      T infinitActivity = DriverActivityCreator.CreateInfinitArtificalActivityWithStartPoint<T>(correctedActivity.EndTime, correctedActivity.Slot);

      result.Add(correctedActivity);
      result.Add(infinitActivity);

      return result;
    }

    /// <summary>
    /// Unlike LimitAllInfinityActivity, this skips no nulls and ignores activity limits, so every
    /// clipped copy ends one minute after its start. Replacements are appended at the end of the
    /// list.
    /// </summary>
    public static List<T> LimitDriverAllInfinityActivity<T>(this List<T> activities) where T : DriverActivity, new()
    {
      List<T> result = new List<T>(activities);
      foreach (T activity in activities)
      {
        bool isValidActivity = activity.Type != DriverActivity.ActivityTypes.NoData &&
                               activity.EndTime >= DateTime.MaxValue;
        if (!isValidActivity)
        {
          continue;
        }

        result.Remove(activity);

        T correctedActivity = (T)activity.Clone();
        DateTime endTime = correctedActivity.StartTime.AddMinutes(1);
        correctedActivity.EndTime = endTime;

        T secondActivity = DriverActivityCreator.CreateInfinitArtificalActivityWithStartPoint<T>(correctedActivity.EndTime, correctedActivity.Slot);

        result.Add(correctedActivity);
        result.Add(secondActivity);
      }

      // Because replacements were appended, sorting by start and then end time puts them back in
      // place.
      return result.OrderBy(x => x.StartTime).ThenBy(x => x.EndTime).ToList();
    }
  }
}
