/*
 * Decides which trip accommodations are kept for one driver's period. The decision uses the
 * configured accommodation filter option and where each accommodation's start falls among the
 * driver's activities, weekly-rest events and week-recompense events. The constructor loads events
 * for this single driver over the period converted to UTC. It keeps the weekly rest and recompense
 * events sorted by start time and merges the passed activities. FilterAccommodations then runs
 * Match on each accommodation against these prepared lists, which are built once and compared in
 * UTC throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using DriverActivityMergeExtension = ObvoRa.DataModel.ViolationAlgorithm.Extensions.DriverActivityMergeExtension;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
   public class AccommodationsBySourceActivityFilter
   {

      #region Private members
      /// <summary>
      /// Built with the NoDataAndRestAsSameTypes merge mode, so one entry's Duration may span
      /// several source activities; the 45-hour test in Match reads that merged Duration.
      /// </summary>
      private readonly List<DriverActivity> _activities;
      private readonly List<BaseEvent> _weekRecompense;
      private readonly List<BaseEvent> _weeklyRegularRests;
      #endregion

      #region Constructor
      public AccommodationsBySourceActivityFilter(IViolationRetriever violationRetriever, Driver driver, DateTime periodStartDate, DateTime periodEndDate, List<DriverActivity> activitiesInPeriod)
      {
         var periodStartDateUtc = periodStartDate.ConvertToUniversalTime();
         var periodEndDateUtc = periodEndDate.ConvertToUniversalTime();
         var events = violationRetriever.LoadEvents(new List<Driver>() { driver }, periodStartDateUtc, periodEndDateUtc);
         var activitesAndActivityEvents = events.Select(e => e.Event).ToList();

         _activities = DriverActivityMergeExtension.MergeSameTypes(activitiesInPeriod, DriverActivityMergeExtension.MergeingMode.NoDataAndRestAsSameTypes);
         // The exact type comparison leaves out subclasses of these rest types. Sorting by
         // StartTime is needed because Match looks the lists up with a sorted-list search.
         _weeklyRegularRests = activitesAndActivityEvents.Where(x => x.GetType() == typeof(WeeklyRestActivity) || x.GetType() == typeof(WeeklyPartialRegularRestActivity)).OrderBy(x => x.StartTime).ToList();
         _weekRecompense = activitesAndActivityEvents.Where(x => x.GetType() == typeof(WeekRecompenseActivity)).OrderBy(x => x.StartTime).ToList();
      }
      #endregion

      #region Public methods
      /// <summary>
      /// Keeps the input order and returns a new list without changing allAccommodations; an empty
      /// input gives an empty result.
      /// </summary>
      public List<TripAccommodation> FilterAccommodations(List<TripAccommodation> allAccommodations, MinimalCountryRateConfigurationBase minimalConfiguration)
      {
         var result = new List<TripAccommodation>();

         foreach (TripAccommodation accommodation in allAccommodations)
         {
            if (Match(accommodation, minimalConfiguration))
            {
               result.Add(accommodation);
            }
         }
         return result;
      }
      #endregion

      private bool Match(TripAccommodation accommodation, MinimalCountryRateConfigurationBase minimalConfiguration)
      {
         // With option None every accommodation is kept and none of the prepared lists are
         // consulted.
         if (minimalConfiguration.AccommodationFilterOption == DataAccess.Entities.MinimalCountryRateConfigurationEntity.AccommodationFilterOptions.None)
         {
            return true;
         }

         // AccommodationStartDate is used without conversion, while the fallback Date is converted
         // to UTC before being compared with the UTC lists.
         DateTime accommodationStartDateUtc = accommodation.AccommodationStartDate ?? accommodation.Date.ConvertToUniversalTime();
         // A negative index means no activity was found, and every later use of it checks for that
         // first.
         int activityIndex = _activities.SortedListGetFirstLessOrEqualStartTimeBased(accommodationStartDateUtc);

         if (minimalConfiguration.AccommodationFilterOption == DataAccess.Entities.MinimalCountryRateConfigurationEntity.AccommodationFilterOptions.OnlyDuring24h)
         {
            // Rejects an accommodation whose start lies inside a merged activity lasting at least
            // 45 hours, e.g. a 46-hour merged entry that ends after the start.
            if (activityIndex >= 0 && _activities[activityIndex].EndTime > accommodationStartDateUtc && _activities[activityIndex].Duration >= new TimeSpan(45, 0, 0))
            {
               return false;
            }
         }

         // OnlyDuring24h stops here, so the recompense and weekly rest checks below apply only to
         // the remaining non-None options.
         if (minimalConfiguration.AccommodationFilterOption == DataAccess.Entities.MinimalCountryRateConfigurationEntity.AccommodationFilterOptions.OnlyDuring24h)
         {
            return true;
         }

         int weekRecompenseIndex = _weekRecompense.SortedListGetFirstLessOrEqualStartTimeBased(accommodationStartDateUtc);
         // This check runs before the weekly rest test, so an accommodation inside a recompense
         // event is kept even if a weekly rest also covers its start.
         if (weekRecompenseIndex >= 0 && _weekRecompense[weekRecompenseIndex].EndTime > accommodationStartDateUtc && _weekRecompense[weekRecompenseIndex].StartTime <= accommodationStartDateUtc)
         {
            // If no rest, then if during recompense accommodations are acceptable.
            return true;
         }

         // The rest found here is reused by the overlap check further down, even when it does not
         // contain the accommodation start.
         int weeklyRegularRestindex = _weeklyRegularRests.SortedListGetFirstLessOrEqualStartTimeBased(accommodationStartDateUtc);
         if (weeklyRegularRestindex >= 0 && _weeklyRegularRests[weeklyRegularRestindex].EndTime > accommodationStartDateUtc && _weeklyRegularRests[weeklyRegularRestindex].StartTime <= accommodationStartDateUtc)
         {
            // During regular rest accommodation enclosure is not possible.
            return false;
         }

         // Both not null, regular rest and is during not finished activity (activity is not finished or activity's endtime is earlier than regular rest starts or activity's starttime is after regular rest ended).
         if (activityIndex >= 0 && weeklyRegularRestindex >= 0 && _activities[activityIndex].EndTime > accommodationStartDateUtc &&
          !(_activities[activityIndex].EndTime <= _weeklyRegularRests[weeklyRegularRestindex].StartTime || _activities[activityIndex].StartTime >= _weeklyRegularRests[weeklyRegularRestindex].EndTime))
         {
            // Then accommodation is invalid
            return false;
         }
         // Reached only when no check above rejected. Example: rest Mon 00:00–Tue 10:00, activity
         // Tue 08:00–20:00 and an accommodation at Tue 12:00 fail the overlap check, while an
         // activity starting at Tue 10:00 or later comes here.
         return true;
      }
   }
}
