/*
 * Checks each daily working period for too little break time within its first six hours of work
 * and driving, and adds one violation for each day that fails. Processs collects the break events
 * from its argument and takes the day periods and daily rests from PostAlgorithmEventsOrdered, so
 * that property must be set before the call. For each day that is long enough it computes the
 * required break, the end of the checking window, and the breaks that fall inside that window. If
 * those breaks fall short, a rest after the window may be added for drivers on an employment
 * contract, and whatever is still missing, short rests included, becomes the violation size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aladdin.HASP.Envelope;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
  public class DailyWorkingTimeWithoutBreakViolationAlgo : IPostViolationProcessAlgo, IDriverViolationAlgo
  {
    /// <summary>
    /// Yields new condition instances on every enumeration, so no instance is shared between
    /// callers.
    /// </summary>
    public IEnumerable<EventCondition> AlgorithmConditions
    {
      get
      {
        yield return new LongBreak();
        yield return new FirstPartialBreak();
      }
    }

    public static readonly TimeSpan WorkingDurationRequiringBreak = new TimeSpan(6, 0, 0);
    public static readonly TimeSpan DailyWorkingBorderLimit = new TimeSpan(9, 0, 0);
    /// <summary>
    /// One second, so a day is analysed only when it contains some driving at all.
    /// </summary>
    public readonly TimeSpan MinimalDrivingTimeToStartViolationAnalize = new TimeSpan(0, 0, 1);
    public readonly TimeSpan MinimalBreakDurationBelowDailyWorkLimit = new TimeSpan(00, 30, 00);
    public readonly TimeSpan MinimalBreakDurationAboveDailyWorkLimit = new TimeSpan(00, 45, 00);

    private readonly Driver _driver;
    private readonly IModelCreator _modelCreator;

    public DailyWorkingTimeWithoutBreakViolationAlgo(IModelCreator modelCreator, Driver driver)
    {
      _modelCreator = modelCreator;
      _driver = driver;
    }

    /// <summary>
    /// Replaced by a new list at each Processs call; until the first call it stays null, and
    /// Violations returns null.
    /// </summary>
    private List<IDriverViolation> _violation;

    public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }
    public List<IDriverViolation> PostAlgorithmViolations { get; set; }
    public bool RequireValidCrewOnAvailabilityBreak { get; set; }

    public IEnumerable<IDriverViolation> Violations => _violation;

    public IEnumerable<BaseEvent> AlgorithmEvents => null;

    [EnvelopeMethodProtectionAttributes(Protect = true)]
    public void Processs(List<DriverActivity> driverActivities,
      List<BaseEvent> algorithmEventsOrdered)
    {
      // Reset before the driver check, so a run without a driver leaves an empty list instead of
      // the results of an earlier run.
      _violation = new List<IDriverViolation>();

      if (_driver == null)
        return;

      // Exact type matching keeps only these two break classes and leaves out their subclasses.
      // When several breaks share a start time, the one with the highest BreakTypeOrderIndex wins.
      // The result is sorted by start time, which GetCutBreakAtThePeriodBegin relies on when it
      // takes the entry just before the first later one.
      var breaksOrderedWithoutCutOutDailyRest = algorithmEventsOrdered.FindAll(i =>
          i.GetType() == typeof(FirstPartialBreakActivity)
          || i.GetType() == typeof(LongBreakActivity))
        .Cast<BreakEvent>()
        .GroupBy(x => x.StartTime).Select(group => group.OrderByDescending(x => x.BreakTypeOrderIndex).First())
        .OrderBy(x => x.StartTime).ToList();

      var dailyWorkPeriodes = PostAlgorithmEventsOrdered.FindAll(i => i.GetType() == typeof(DayActivity))
        .Cast<DayActivity>().ToList();
      // Matches only types whose direct base is DailyRestActivity, so DailyRestActivity itself and
      // deeper subclasses are excluded.
      var dailyRests = PostAlgorithmEventsOrdered.FindAll(i =>
          i.GetType().BaseType == typeof(DailyRestActivity)).OrderBy(i => i.StartTime)
        .Cast<DailyRestActivity>().ToList();


      foreach (var dailyWorkingPeriode in dailyWorkPeriodes)
      {
        if (dailyWorkingPeriode.WorkingTime <= WorkingDurationRequiringBreak)
          continue;

        if (dailyWorkingPeriode.DrivingTime < MinimalDrivingTimeToStartViolationAnalize)
          continue;

        // Example: 10h of working time needs 45 min, 8h needs 30 min, and exactly 9h still needs
        // 30 min because the test is strictly greater.
        var requiredBreakDuration = GetRequiredBreakDuration(dailyWorkingPeriode);
        var workingStartTime = dailyWorkingPeriode.StartTime;
        // The window ends where accumulated work and driving reaches six hours, not at the day's
        // end.
        var workingEndTime = GetWorkingEndTime(dailyWorkingPeriode);

        var cuttedBreakAtWorkingStart = GetCutBreakAtThePeriodBegin(breaksOrderedWithoutCutOutDailyRest,
          workingStartTime);
        var breaksInPeriod = GetBreaksInPeriodIncludingRestAtThePeriodEndBorder(
          breaksOrderedWithoutCutOutDailyRest,
          workingStartTime, workingEndTime, dailyRests);
        // The cut break starts exactly at workingStartTime, so it goes first to keep the list in
        // time order.
        if (cuttedBreakAtWorkingStart != null)
          breaksInPeriod.Insert(0, cuttedBreakAtWorkingStart);


        var breaksDuration = GetBreaksDuration(breaksInPeriod);


        if (breaksDuration < requiredBreakDuration)
        {
          // Only employment contracts get this second chance through a rest taken right after the
          // window; the lunch break's counted length is capped.
          if (CanSearchForLunchBreak(dailyWorkingPeriode))
          {
            // The arguments shift: the window end becomes the lower search bound and the day's end
            // the upper bound.
            var lunchBreakAfterPeriod =
              FindLunchBrakAfterPeriod(dailyWorkingPeriode, workingEndTime, dailyWorkingPeriode.EndTime);
            if (lunchBreakAfterPeriod != null)
              breaksInPeriod.Add(lunchBreakAfterPeriod);
            breaksDuration = GetBreaksDuration(breaksInPeriod);
          }
        }

        if (breaksDuration < requiredBreakDuration)
        {
          // Short rests that GetBreaksDuration ignored now join the list, longest first, so
          // GetViolationSize can count them with their top-up penalty.
          breaksInPeriod.AddRange(
            GetShortRestsInPeriodIncludingRestAtThePeriodEndBorder(dailyWorkingPeriode, workingStartTime,
              workingEndTime));
          breaksInPeriod = breaksInPeriod.OrderByDescending(x => x.Duration).ToList();

          _violation.Add(CreateViolation(workingStartTime, workingEndTime, dailyWorkingPeriode,
            GetViolationSize(breaksInPeriod, requiredBreakDuration)));
        }
      }
    }

    /// <summary>
    /// Both violation kinds carry the same fields. The kind depends on the contract active at the
    /// window start: no contract, or a civil-law or self-employment one, gives
    /// DailyWorkingTimeWithoutBreakViolation, and any other contract gives
    /// DailyWorkingTimeWithTooShortBreak.
    /// </summary>
    private DailyWorkingTimeWithoutBreakViolation CreateViolation(DateTime startTime, DateTime endTime,
      DayActivity dayActivity, TimeSpan violationSize)
    {
      var driver = _modelCreator.Create<DriverContractReaderModel, Driver>(_driver);
      var activeContract = driver.FindActiveContract(startTime);

      if (activeContract == null || activeContract.Type.IsCivilLawAgreementOrSelfEmployment())
      {
        return new DailyWorkingTimeWithoutBreakViolation()
        {
          ViolationStartTime = startTime,
          ViolationEndTime = endTime,
          ViolationSize = violationSize,
          DailyWorkingTime = dayActivity.WorkingTime
        };
      }

      return new DailyWorkingTimeWithTooShortBreak()
      {
        ViolationStartTime = startTime,
        ViolationEndTime = endTime,
        ViolationSize = violationSize,
        DailyWorkingTime = dayActivity.WorkingTime
      };
    }

    private TimeSpan GetRequiredBreakDuration(DayActivity dayActivity)
    {
      return dayActivity.WorkingTime > DailyWorkingBorderLimit
        ? MinimalBreakDurationAboveDailyWorkLimit
        : MinimalBreakDurationBelowDailyWorkLimit;
    }

    /// <summary>
    /// The exact inverse of the contract test in CreateViolation, evaluated at the day start, which
    /// is the same time passed there as the violation start.
    /// </summary>
    private bool CanSearchForLunchBreak(DayActivity dayActivity)
    {
      var driver = _modelCreator.Create<DriverContractReaderModel, Driver>(_driver);
      var activeContract = driver.FindActiveContract(dayActivity.StartTime);

      return activeContract != null && !activeContract.Type.IsCivilLawAgreementOrSelfEmployment();
    }

    /// <summary>
    /// Example: driving 4h, then work 1h, then driving 2h gives running sums of 4h, 5h and 7h. At
    /// the third period the sum passes six hours by 1h, so the end is that period's end minus 1h.
    /// Gaps between periods do not count, and if the sum never reaches six hours the day's end is
    /// returned.
    /// </summary>
    private DateTime GetWorkingEndTime(DayActivity dayActivity)
    {
      var orderedWorkAndDrivingPeriods = dayActivity.DayActivities
        .Where(i => i.Type == DriverActivity.ActivityTypes.Driving ||
                    i.Type == DriverActivity.ActivityTypes.Work).OrderBy(i => i.StartTime)
        .ThenBy(i => i.EndTime).ToList();

      var durationSum = new TimeSpan();
      var workTimeEndTime = dayActivity.EndTime;
      foreach (var drivingPeriod in orderedWorkAndDrivingPeriods)
      {
        durationSum += drivingPeriod.Duration;

        if (durationSum < WorkingDurationRequiringBreak)
          continue;

        workTimeEndTime = drivingPeriod.EndTime - (durationSum - WorkingDurationRequiringBreak);
        break;
      }

      return workTimeEndTime;
    }

    /// <summary>
    /// Only the break just before the first one starting at or after workingStartTime can straddle
    /// the start; when no later break exists, the last break is checked. A straddling break is cut
    /// so that it begins at workingStartTime.
    /// </summary>
    private BreakEvent GetCutBreakAtThePeriodBegin(List<BreakEvent> breaksOrdered, DateTime workingStartTime)
    {
      var firstGreaterBreakIndex = breaksOrdered.SortedListGetFirstGreatOrEqualStartTimeBased(workingStartTime);
      var lastLesserBreakIndex = firstGreaterBreakIndex > -1
        ? firstGreaterBreakIndex - 1
        : breaksOrdered.Count() - 1;

      if (lastLesserBreakIndex > -1)
      {
        var breakEvent = breaksOrdered[lastLesserBreakIndex];
        if (breakEvent.StartTime < workingStartTime && breakEvent.EndTime > workingStartTime)
        {
          return CutGivenBreakToPeriodBegin(breakEvent, workingStartTime);
        }
      }

      return null;
    }

    /// <summary>
    /// The cut copy is always a FirstPartialBreakActivity, whatever type the original break had.
    /// </summary>
    private BreakEvent CutGivenBreakToPeriodBegin(BreakEvent breakEvent, DateTime workingStartTime)
    {
      return new FirstPartialBreakActivity
      {
        StartTime = workingStartTime,
        EndTime = breakEvent.EndTime
      };
    }

    private List<BreakEvent> GetBreaksInPeriodIncludingRestAtThePeriodEndBorder(List<BreakEvent> breaksOrdered,
      DateTime workingStartTime, DateTime workingEndTime,
      List<DailyRestActivity> dailyRests)
    {
      var result =
        breaksOrdered.SortedListGetEventsBetweenIncludeEventAtEndBorder(workingStartTime, workingEndTime);

      // The validity filter runs only when at least one crew break is present, and it then applies
      // to every break in the result, not just the crew breaks.
      if (result.Any(x => x.IsCrewBreak))
        result = result.Where(x => x.IsValidBreak(dailyRests, RequireValidCrewOnAvailabilityBreak)).ToList();

      return result;
    }

    /// <summary>
    /// Picks the longest NoData or Rest activity that starts strictly between the two times and
    /// returns it as a partial break of at most FirstPartialBreakTime.
    /// </summary>
    private BreakEvent FindLunchBrakAfterPeriod(DayActivity dayActivity, DateTime workingStartTime,
      DateTime workingEndTime)
    {
      var possibleLunchBreak = dayActivity.DayActivities
        .Where(x => (x.Type == DriverActivity.ActivityTypes.NoData
                     || x.Type == DriverActivity.ActivityTypes.Rest)
                    && x.StartTime > workingStartTime
                    && x.StartTime < workingEndTime)
        .Cast<BaseEvent>().ToList().OrderByDescending(x => x.Duration).FirstOrDefault();


      if (possibleLunchBreak == null)
        return null;

      // A rest up to FirstPartialBreakTime is kept whole; a longer one keeps only its first
      // FirstPartialBreakTime.
      if (possibleLunchBreak.Duration <= FirstPartialBreakActivity.FirstPartialBreakTime)
      {
        return new FirstPartialBreakActivity
        {
          StartTime = possibleLunchBreak.StartTime,
          EndTime = possibleLunchBreak.EndTime
        };
      }

      return new FirstPartialBreakActivity
      {
        StartTime = possibleLunchBreak.StartTime,
        EndTime = possibleLunchBreak.StartTime + FirstPartialBreakActivity.FirstPartialBreakTime
      };
    }

    /// <summary>
    /// Collects NoData or Rest activities inside the window that are shorter than
    /// FirstPartialBreakTime, exactly the ones GetBreaksDuration's threshold skips, and turns them
    /// into partial breaks.
    /// </summary>
    private List<FirstPartialBreakActivity> GetShortRestsInPeriodIncludingRestAtThePeriodEndBorder(
      DayActivity dayActivity, DateTime workingStartTime, DateTime workingEndTime)
    {
      return dayActivity.DayActivities
        .Where(x =>
          ((x.Type == DriverActivity.ActivityTypes.NoData ||
            x.Type == DriverActivity.ActivityTypes.Rest) &&
           x.Duration < FirstPartialBreakActivity.FirstPartialBreakTime)).Cast<BaseEvent>().ToList()
        .SortedListGetEventsBetweenIncludeEventAtEndBorder(workingStartTime, workingEndTime).Select(x =>
          new FirstPartialBreakActivity
          {
            StartTime = x.StartTime,
            EndTime = x.EndTime
          }).ToList();
    }

    /// <summary>
    /// Breaks shorter than FirstPartialBreakTime add nothing; an empty list gives zero.
    /// </summary>
    private TimeSpan GetBreaksDuration(List<BreakEvent> breaksInPeriod)
    {
      return new TimeSpan(breaksInPeriod.Where(x => x.Duration >= FirstPartialBreakActivity.FirstPartialBreakTime)
        .Sum(i => i.Duration.Ticks));
    }

    /// <summary>
    /// Walks the breaks longest first and records one candidate size per break. While the running
    /// total is below the requirement, each candidate equals the required time minus the real break
    /// time seen so far; the candidate that reaches it is just the accumulated top-up penalties.
    /// The smallest candidate is returned. Example: one 30-min break with no penalty against 45 min
    /// gives 15 min, and an empty list gives the full requirement.
    /// </summary>
    private TimeSpan GetViolationSize(List<BreakEvent> breaksInPeriodOrdered, TimeSpan minimalBreakDuration)
    {
      var breakViolationSizes = new List<TimeSpan>();
      var breaksDutionSum = TimeSpan.Zero;
      var possibleAddedPenalty = TimeSpan.Zero;
      foreach (var breakEvent in breaksInPeriodOrdered)
      {
        var penaltyFromRest = GetPenaltyFromRest(breakEvent.Duration);
        breaksDutionSum += breakEvent.Duration;
        breaksDutionSum += penaltyFromRest;
        possibleAddedPenalty += penaltyFromRest;
        breakViolationSizes.Add(possibleAddedPenalty +
                                (breaksDutionSum < minimalBreakDuration
                                  ? minimalBreakDuration - breaksDutionSum
                                  : TimeSpan.Zero));

        if (breaksDutionSum >= minimalBreakDuration)
        {
          return breakViolationSizes.OrderBy(x => x).First();
        }
      }

      possibleAddedPenalty += minimalBreakDuration - breaksDutionSum;
      breakViolationSizes.Add(possibleAddedPenalty);
      return breakViolationSizes.OrderBy(x => x).First();
    }

    /// <summary>
    /// A break at or below FirstPartialBreakTime is topped up to exactly that length, and the
    /// top-up is its penalty; longer breaks carry none.
    /// </summary>
    private TimeSpan GetPenaltyFromRest(TimeSpan restDuration)
    {
      return restDuration > FirstPartialBreakActivity.FirstPartialBreakTime
        ? TimeSpan.Zero
        : FirstPartialBreakActivity.FirstPartialBreakTime - restDuration;
    }
  }
}
