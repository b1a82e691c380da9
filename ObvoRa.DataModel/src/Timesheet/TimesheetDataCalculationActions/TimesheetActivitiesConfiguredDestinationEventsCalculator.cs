/*
 * Maps a day's driver activities to timesheet events according to the configured activity-to-event
 * mapping entries. Days are processed only when they have a non-rest activity list and an active
 * contract; civil-law or self-employment contracts also need MapActivityForCivilAgreement.
 * First-part daily rests may first be added as activities. Each mapping entry then selects
 * activities that are not yet settled, optionally splits them by its duration bounds, and either
 * retypes them or adds their duration to a destination event's daily value. Setting
 * SettledByEventType is what stops later entries from picking up the same activity again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
  public class TimesheetActivitiesConfiguredDestinationEventsCalculator : TimesheetDayBasedCalculatorBase
  {
    /// <summary>
    /// Used to find the contract active on the day's date, both to decide whether the day is
    /// processed and whether events are counted for civil-law or self-employment contracts.
    /// </summary>
    private readonly IDriverContractReaderModel _contractReader;

    public TimesheetActivitiesConfiguredDestinationEventsCalculator(
      IDriverContractReaderModel contractReader)
    {
      this._contractReader = contractReader;
    }

    protected override bool ShouldProcessDay(
      TimesheetExtendedDaySettings dayData,
      TimesheetPartModel timesheetPart)
    {
      if (dayData.DayActivitiesWithoutRests == null)
        return false;
      DriverContract activeContract = this._contractReader.FindActiveContract(dayData.DayDate);
      if (activeContract == null)
        return false;
      return !activeContract.Type.IsCivilLawAgreementOrSelfEmployment() || activeContract.MapActivityForCivilAgreement;
    }

    protected override void ProcessDay(
      TimesheetExtendedDaySettings dayData,
      TimesheetPartModel timesheetPart,
      TimesheetConfiguration configuration)
    {
      // Runs before the mapping loop so that rests added here appear in the activity snapshots
      // taken below.
      this.AddMissingFirstPartRest(dayData, configuration);
      // Each entry gets a fresh copy of the day's list, so pieces split off by earlier entries are
      // included, and the loop is not disturbed when MapActivity adds to or replaces
      // DayActivitiesWithoutRests.
      foreach (ActivityToEventMappingsConfiguration eventMappingsConfiguration in configuration.ActivitiesToEventsMappingsConfiguration)
        this.ProcessConfigurationEntry(dayData, dayData.DayActivitiesWithoutRests.ToList(), timesheetPart, configuration, eventMappingsConfiguration);
    }

    private void AddMissingFirstPartRest(
      TimesheetExtendedDaySettings dayData,
      TimesheetConfiguration configuration)
    {
      // Proceeds only when both day bounds are known and some entry maps Rest with TimeTo of at
      // least 3 hours and IgnoreRests off; with TimeTo 2:30, no rests are added.
      if (!dayData.DayStartDate.HasValue || !dayData.DayEndDate.HasValue || !configuration.ActivitiesToEventsMappingsConfiguration.Any(x =>
      {
        if (x.ActivityToMapType != ActivityToMapType.Rest)
          return false;
        TimeSpan? timeTo = x.TimeTo;
        TimeSpan minimalRest = new TimeSpan(3, 0, 0);
        if (!(timeTo.HasValue && timeTo.GetValueOrDefault() >= minimalRest))
          return false;
        return !x.IgnoreRests;
      }))
        return;
      foreach (TimesheetCalculatorDayRest calculatorDayRest in dayData.DayRestsEvents.Where(x => x.IsRestFirstPart))
      {
        TimesheetCalculatorDriverActivity newActivity = new TimesheetCalculatorDriverActivity(calculatorDayRest);
        // Clips the rest to the day, e.g. a rest from 22:00 to 06:00 becomes 00:00 to 06:00.
        newActivity.TrimToSection(dayData.DayStartDate.Value, dayData.DayEndDate.Value);
        // A rest already fully covered by an existing activity is skipped.
        if (!dayData.DayActivitiesWithoutRests.Any(x => x.StartTime <= newActivity.StartTime && x.EndTime >= newActivity.EndTime))
        {
          // An adjacent Rest or NoData activity starting exactly at the rest's end is stretched
          // back instead of adding a second entry; in the example, one starting at 06:00 would
          // start at 00:00.
          TimesheetCalculatorDriverActivity calculatorDriverActivity = dayData.DayActivitiesWithoutRests.FirstOrDefault(x => (x.Type == DriverActivity.ActivityTypes.Rest || x.Type == DriverActivity.ActivityTypes.NoData) && x.StartTime == newActivity.EndTime);
          if (calculatorDriverActivity != null)
          {
            calculatorDriverActivity.StartTime = newActivity.StartTime;
            calculatorDriverActivity.OriginalStartTime = newActivity.StartTime;
            calculatorDriverActivity.IsFirstPartRest = true;
          }
          else
          {
            newActivity.IsFirstPartRest = true;
            dayData.AddDayActivity(newActivity);
            // Re-sorting keeps the day's list ordered by start time after the append.
            dayData.DayActivitiesWithoutRests = dayData.DayActivitiesWithoutRests.OrderBy(x => x.StartTime).ToList();
          }
        }
      }
    }

    private void ProcessConfigurationEntry(
      TimesheetExtendedDaySettings dayData,
      List<TimesheetCalculatorDriverActivity> activities,
      TimesheetPartModel timesheetPart,
      TimesheetConfiguration timesheetConfiguration,
      ActivityToEventMappingsConfiguration mappingConfiguration)
    {
      TimeSpan? timeTo = mappingConfiguration.TimeTo;
      // A TimeTo of zero turns the entry off entirely.
      if (timeTo.HasValue && timeTo.GetValueOrDefault() == TimeSpan.Zero)
        return;
      foreach (TimesheetCalculatorDriverActivity activityToMap in this.GetActivitiesToMap(activities, mappingConfiguration.ActivityToMapType, mappingConfiguration))
        this.MapActivity(dayData, activityToMap, mappingConfiguration, timesheetPart, timesheetConfiguration);
    }

    /// <summary>
    /// Runs every mapping entry against a single activity; used for pieces split off in
    /// MapActivity, so each piece can be settled by whichever entry fits it.
    /// </summary>
    private void ProcessMappingForActivity(
      TimesheetExtendedDaySettings dayData,
      TimesheetPartModel timesheetPart,
      TimesheetCalculatorDriverActivity activityToMap,
      TimesheetConfiguration configuration)
    {
      foreach (ActivityToEventMappingsConfiguration eventMappingsConfiguration in configuration.ActivitiesToEventsMappingsConfiguration)
        this.ProcessConfigurationEntry(dayData, new List<TimesheetCalculatorDriverActivity>()
        {
          activityToMap
        }, timesheetPart, configuration, eventMappingsConfiguration);
    }

    private void MapActivity(
      TimesheetExtendedDaySettings dayData,
      TimesheetCalculatorDriverActivity activityToMap,
      ActivityToEventMappingsConfiguration mappingConfiguration,
      TimesheetPartModel timesheetPart,
      TimesheetConfiguration configuration)
    {
      // Parts of a daily rest other than the first part are never mapped.
      if (activityToMap.IsDailyRestPartActivity && !activityToMap.IsFirstPartRest)
        return;
      if (mappingConfiguration.SplitActivity)
      {
        TimeSpan? timeTo = mappingConfiguration.TimeTo;
        if (timeTo.HasValue && activityToMap.OriginalDuration > timeTo.Value)
        {
          // Split points are offset from OriginalStartTime, not StartTime. For example, an
          // activity from 08:00 to 14:00 with TimeTo 4h splits at 12:00: a clone from 12:00 to
          // 14:00 is added and remapped, and this activity ends at 12:00.
          DateTime splitTime = activityToMap.OriginalStartTime + timeTo.Value;
          if (splitTime > activityToMap.StartTime && splitTime < activityToMap.EndTime)
          {
            TimesheetCalculatorDriverActivity newActivity = activityToMap.Clone();
            newActivity.StartTime = activityToMap.OriginalStartTime + timeTo.Value;
            dayData.DayActivitiesWithoutRests.Add(newActivity);
            dayData.DayActivitiesWithoutRests = dayData.DayActivitiesWithoutRests.OrderBy(x => x.StartTime).ToList();
            activityToMap.EndTime = newActivity.StartTime;
            this.ProcessMappingForActivity(dayData, timesheetPart, newActivity, configuration);
          }
        }
        // The head before OriginalStartTime plus TimeFrom is split off only if it is longer than
        // one minute. With TimeFrom 2h and 08:00 to 14:00, the clone from 08:00 to 10:00 is
        // remapped and this activity becomes 10:00 to 14:00.
        if (mappingConfiguration.TimeFrom > TimeSpan.Zero && activityToMap.OriginalDuration > mappingConfiguration.TimeFrom && activityToMap.OriginalStartTime + mappingConfiguration.TimeFrom - new TimeSpan(0, 1, 0) > activityToMap.StartTime && activityToMap.OriginalStartTime + mappingConfiguration.TimeFrom < activityToMap.EndTime)
        {
          TimesheetCalculatorDriverActivity newActivity = activityToMap.Clone();
          newActivity.EndTime = newActivity.OriginalStartTime + mappingConfiguration.TimeFrom;
          dayData.DayActivitiesWithoutRests.Add(newActivity);
          dayData.DayActivitiesWithoutRests = dayData.DayActivitiesWithoutRests.OrderBy(x => x.StartTime).ToList();
          activityToMap.StartTime = newActivity.EndTime;
          this.ProcessMappingForActivity(dayData, timesheetPart, newActivity, configuration);
        }
      }
      ITimesheetEvent activityDestinationEvent = mappingConfiguration.MappingActivityDestination.GetActivityDestinationEvent(timesheetPart);
      // Without a destination event only the type changes; the activity stays unsettled, so later
      // entries can still match it under its new type.
      if (activityDestinationEvent == null)
      {
        activityToMap.Type = mappingConfiguration.MappingActivityDestination.MapToDriverActivity();
        return;
      }
      DriverContract activeContract = this._contractReader.FindActiveContract(dayData.DayDate);
      // For these contracts, without CalculateDutyInCivilLawAgreement the activity is left
      // unsettled and nothing is counted.
      if (activeContract.Type.IsCivilLawAgreementOrSelfEmployment() && !activeContract.CalculateDutyInCivilLawAgreement)
        return;
      ITimesheetEventWithValues<TimeSpan> withValues = activityDestinationEvent as ITimesheetEventWithValues<TimeSpan>;
      // Duty50 and Duty100 events are counted only on days with at least one Driving activity.
      if ((withValues is Duty50TimesheetEvent || withValues is Duty100TimesheetEvent) && (dayData.DayActivitiesWithoutRests == null || dayData.DayActivitiesWithoutRests.All(x => x.Type != DriverActivity.ActivityTypes.Driving)))
        return;
      // The activity is marked settled even when the event holds no TimeSpan values, so such
      // events still claim it.
      activityToMap.SettledByEventType = activityDestinationEvent.GetType();
      if (withValues == null)
        return;
      // Adds the current Duration, which is shorter than OriginalDuration after a split, to that
      // day's cell.
      withValues.TimesheetDateToValue[dayData.DayDate].CellValue.Value += activityToMap.Duration;
    }

    private IList<TimesheetCalculatorDriverActivity> GetActivitiesToMap(
      List<TimesheetCalculatorDriverActivity> activities,
      ActivityToMapType activityToMapType,
      ActivityToEventMappingsConfiguration mappingConfiguration)
    {
      bool isDrivingInCrew = activityToMapType.IsCrewActivity();
      List<DriverActivity.ActivityTypes> driverActivity = activityToMapType.ConvertToActivityType();
      List<TimesheetCalculatorDriverActivity> activitiesToMap = activities.Where(x =>
      {
        // The duration range is checked on OriginalDuration; an activity longer than TimeTo passes
        // only when SplitActivity is set, because MapActivity will cut it.
        if (!driverActivity.Contains(x.Type) || !(x.OriginalDuration >= mappingConfiguration.TimeFrom))
          return false;
        TimeSpan? timeTo = mappingConfiguration.TimeTo;
        if (timeTo.HasValue && !(x.OriginalDuration <= timeTo.Value) && !mappingConfiguration.SplitActivity)
          return false;
        return x.SettledByEventType == null;
      }).ToList();
      // The crew flag must match only when the target types include Availability.
      if (driverActivity.Contains(DriverActivity.ActivityTypes.Availability))
        activitiesToMap = activitiesToMap.Where(x => x.Crew == isDrivingInCrew).ToList();
      if (mappingConfiguration.IgnoreRests)
      {
        // IgnoreRests drops first-part rests, including those added by AddMissingFirstPartRest.
        return activitiesToMap.Where(x => !x.IsFirstPartRest).ToList();
      }
      return activitiesToMap;
    }
  }
}
