/*
 * Pairs weekly reduced rests with recompense periods and records a violation for each one left
 * uncovered. Processs reads the weekly reduced rests from PostAlgorithmEventsOrdered and the daily
 * reduced and partial regular rests from the events it is given. Mobility-package rests are then
 * handled in consecutive pairs, the other rests go through a cascade of finders, and a second pass
 * may reshape a reduced rest. Every recompense found is written to the rest's RecompenseDate,
 * appended to the event list and added to a shared AlgorithmRests, so each later search sees it;
 * reshaped rests are applied to that same AlgorithmRests and exposed through WeeklyRestReplacement
 * and DailyRestReplacement. A last step searches again for recompenses placed after an open-ended
 * final candidate.
 */
#region using Statements

using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationsCharges;

#endregion

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
  /// <summary>
  /// Per-run results live in fields that Processs resets, so an instance serves one run at a time
  /// and its results are read after Processs returns.
  /// </summary>
  public class WeekRestRecompenseAlgo : IPostViolationProcessAlgo
  {
    /// <summary>
    /// Finder algorithm passed to most finders built below; the nearest finder in
    /// FindNearestRecompenseWithStandardAlgorithm builds its own algorithm instead.
    /// </summary>
    private readonly WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;
    private readonly DailyRestViolationAlgo _dailyRestViolationAlgo;
    /// <summary>
    /// Rebuilt empty on each Processs call and exposed through AlgorithmEvents.
    /// </summary>
    private List<WeekRecompenseActivity> _algorithmEvents;
    /// <summary>
    /// Rebuilt empty on each Processs call and exposed through Violations.
    /// </summary>
    private List<IDriverViolation> _violations;

    /// <summary>
    /// The two flags pick the strategy: recompenseWeekRestInFirstFreeSpace switches to
    /// nearest-first searches and start-time ordering, and combinePenalties is passed on only to
    /// the finder that modifies regular daily rests.
    /// </summary>
    public WeekRestRecompenseAlgo(IWeekRestViolationChecker weekRestViolationChecker, WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo, DailyRestViolationAlgo dailyRestViolationAlgo, bool recompenseWeekRestInFirstFreeSpace, bool combinePenalties)
    {
      _weekRestViolationChecker = weekRestViolationChecker;
      _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
      _dailyRestViolationAlgo = dailyRestViolationAlgo;
      _recompenseWeekRestInFirstFreeSpace = recompenseWeekRestInFirstFreeSpace;
      _combinePenalties = combinePenalties;
    }
    private readonly IWeekRestViolationChecker _weekRestViolationChecker;

    /// <summary>
    /// Daily reduced rests serve as recompense candidates, and partial regular daily rests may be
    /// reshaped to make room.
    /// </summary>
    public IEnumerable<EventCondition> AlgorithmConditions
    {
      get
      {
        yield return new DailyReducedRest();
        yield return new DailyPartialRegularRest();
      }
    }
    /// <summary>
    /// Must be assigned before Processs is called. Its weekly reduced rests are the rests to
    /// recompense, and its rests seed the occupancy held in AlgorithmRests.
    /// </summary>
    public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }
    public List<IDriverViolation> PostAlgorithmViolations { get; set; }
    public IEnumerable<BaseEvent> AlgorithmEvents => _algorithmEvents;
    public IEnumerable<IDriverViolation> Violations => _violations;
    /// <summary>
    /// Replacements of weekly rests reported by the modify and split finders, filled during
    /// Processs.
    /// </summary>
    public List<WeeklyRestReplace> WeeklyRestReplacement { get; private set; }
    public List<DailyRestReplace> DailyRestReplacement { get; private set; }

    /// <summary>
    /// Kept for the finder that modifies regular daily rests, which needs the raw activities.
    /// </summary>
    private List<DriverActivity> _driverActivities;

    public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
    {
      _algorithmEvents = new List<WeekRecompenseActivity>();
      _violations = new List<IDriverViolation>();
      _driverActivities = driverActivities;
      WeeklyRestReplacement = new List<WeeklyRestReplace>();
      DailyRestReplacement = new List<DailyRestReplace>();

      // Shared occupancy model: every recompense and replacement below is registered here so that
      // later searches see it.
      var postAlgorithmRests = new AlgorithmRests(PostAlgorithmEventsOrdered);

      // Exact type comparison, so subclasses of these activity types are not picked up.
      var weeklyReducedRestsOrdered = PostAlgorithmEventsOrdered.FindAll(i => i.GetType() == typeof(WeeklyReducedRestActivity)).Cast<WeeklyReducedRestActivity>().ToList();
      // Daily reduced rests are the places where a recompense may be taken; ToList makes a fresh
      // list, so later removals do not touch algorithmEventsOrdered.
      var goodCandidatesForRecompensate = algorithmEventsOrdered.Where(i => i.GetType() == typeof(DailyReducedRestActivity)).ToList();
      var allPartialRegularRests = algorithmEventsOrdered.Where(i => i.GetType() == typeof(DailyPartialRegularRestActivity)).Cast<DailyPartialRegularRestActivity>().ToList();

      // mobility rests
      var weeklyReducedMobilityRestsOrdered = weeklyReducedRestsOrdered.Where(x => x.IsMobilityPackageRest).OrderBy(x => x.StartTime).ToList();
      // The loop stops one short of the end because each rest is paired with its successor, so the
      // last mobility rest is only handled as the second of a pair. Example: with A, B and C where
      // A and B have a next rest, pairs (A,B) and (B,C) are tried, and B is skipped as first if
      // the (A,B) pass already gave it a recompense.
      for (int i = 0; i < weeklyReducedMobilityRestsOrdered.Count - 1; i++)
      {
        var first = weeklyReducedMobilityRestsOrdered[i];
        if (first.HasNextMobilityPackageRest)
        {
          if (!first.RecompenseDate.HasValue)
          {
            var second = weeklyReducedMobilityRestsOrdered[i + 1];
            if (_recompenseWeekRestInFirstFreeSpace)
            {
              FindRecompenseInFirstFreeSpaceForMobilityPackageReducedRest(first, second, goodCandidatesForRecompensate, postAlgorithmRests);
            }
            else
            {
              FindRecompenseForMobilityPackageReducedRest(first, second, goodCandidatesForRecompensate, postAlgorithmRests);
            }
          }
        }
      }
      // A mobility rest still without a recompense date after pairing gets its violation here,
      // because the later passes only take rests that are not mobility rests.
      weeklyReducedRestsOrdered.Where(x => x.IsMobilityPackageRest && !x.RecompenseDate.HasValue).ForEach(x => _violations.Add(NoRecompenseCreateViolation(x)));

      // regular rests
      weeklyReducedRestsOrdered = weeklyReducedRestsOrdered.Where(x => !x.IsMobilityPackageRest).ToList();
      if (_recompenseWeekRestInFirstFreeSpace)
      {
        weeklyReducedRestsOrdered = weeklyReducedRestsOrdered.OrderBy(x => x.StartTime).ToList();
      }
      else
      {
        // Default order: latest week first, and within a week the shortest rest first.
        weeklyReducedRestsOrdered = weeklyReducedRestsOrdered.OrderByDescending(x => x.FirstDayOfWeekTheRestBelongsTo).ThenBy(x => x.Duration).ToList();
      }

      // The backup keeps every rest seen by the first pass, since the working list loses its items
      // as they are processed.
      var weeklyReducedRestsOrderedBackup = weeklyReducedRestsOrdered.ToList();
      while (weeklyReducedRestsOrdered.Any())
      {
        var first = weeklyReducedRestsOrdered.First();
        // Rests that FindRecompenseWithModifyRegularAlgorithm inserts into the working list are
        // not yet in the backup; adding them here lets the second pass and the final step see
        // them.
        if (!weeklyReducedRestsOrderedBackup.Contains(first))
        {
          weeklyReducedRestsOrderedBackup.Add(first);
        }
        FindRecompenseForReducedRest(first, goodCandidatesForRecompensate, weeklyReducedRestsOrdered, postAlgorithmRests, allPartialRegularRests);
        // Each iteration removes the rest it processed; a replacement inserted by the
        // modify-regular finder stays in the list for a later iteration.
        weeklyReducedRestsOrdered.Remove(first);
      }

      // Modify reduced rests ...
      weeklyReducedRestsOrdered = weeklyReducedRestsOrderedBackup.Where(x => !x.RecompenseDate.HasValue).OrderBy(x => x.StartTime).ToList();
      while (weeklyReducedRestsOrdered.Any())
      {
        var first = weeklyReducedRestsOrdered.First();
        FindRecompenseForReducedRestByModifyReducedRest(first, goodCandidatesForRecompensate, weeklyReducedRestsOrdered, postAlgorithmRests, allPartialRegularRests);
        weeklyReducedRestsOrdered.Remove(first);
      }

      // Reduced rests replaced during the passes are swapped for their replacements in the backup,
      // so the final step works on the current rests; both rests must be WeeklyReducedRestActivity
      // because ReplaceRestInCollection casts them.
      WeeklyRestReplacement.Where(x => x.ToReplaceWeeklyRest is WeeklyReducedRestActivity).ForEach(x => ReplaceRestInCollection(weeklyReducedRestsOrderedBackup, x.ToReplaceWeeklyRest, x.ReplaceWithWeeklyRest));

      TryToMoveRecompenseFromLastNoDataRest(weeklyReducedRestsOrderedBackup, goodCandidatesForRecompensate, postAlgorithmRests, allPartialRegularRests);
    }

    /// <summary>
    /// Takes the candidate whose EndTime is DateTime.MaxValue, removes it from the candidate list
    /// and searches again for every rest whose recompense starts after that candidate's start,
    /// using the nearest-first standard search. Rests without a recompense date drop out, because a
    /// lifted comparison with null is false. A rest keeps its earlier recompense when no new one is
    /// found.
    /// </summary>
    private void TryToMoveRecompenseFromLastNoDataRest(List<WeeklyReducedRestActivity> weeklyReducedRestsOrderedBackup, List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, List<DailyPartialRegularRestActivity> allPartialRegularRests)
    {
      // Only the first open-ended candidate is considered; without one nothing is moved.
      BaseEvent lastActivity = goodCandidatesForRecompensate.FirstOrDefault(x => x.EndTime == DateTime.MaxValue);
      if (lastActivity == null) return;

      goodCandidatesForRecompensate.Remove(lastActivity);

      foreach (var weeklyRest in weeklyReducedRestsOrderedBackup.Where(x => x.RecompenseDate > lastActivity.StartTime).ToList())
      {
        FindRecompenseForReducedRestWithStandardAlgorithm(weeklyRest, goodCandidatesForRecompensate, postAlgorithmRests, allPartialRegularRests);
      }
    }

    private readonly bool _recompenseWeekRestInFirstFreeSpace;
    private readonly bool _combinePenalties;

    /// <summary>
    /// Searches each rest of a mobility pair on its own, the first with the nearest finder and the
    /// second with the standard finder. The first is searched before the second, so the second
    /// search already sees the first recompense in postAlgorithmRests.
    /// </summary>
    private void FindRecompenseInFirstFreeSpaceForMobilityPackageReducedRest(WeeklyReducedRestActivity firstRest, WeeklyReducedRestActivity secondRest, List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests)
    {
      if (firstRest == null || secondRest == null) return;
      
      // A rest that already has a recompense date gets zero duration, which skips its search
      // below.
      var firstRecompenseDuration = firstRest.RecompenseDate == null ? firstRest.GetRecompenseDuration() : TimeSpan.Zero;
      var secondRecompenseDuration = secondRest.RecompenseDate == null ? secondRest.GetRecompenseDuration() : TimeSpan.Zero;

      var finder = new WeekRestNearestRecompenseFinder(_weekRestRecompenseFinderAlgo);

      if (firstRecompenseDuration > TimeSpan.Zero)
      {
        var result = finder.FindRecompense(goodCandidatesForRecompensate, postAlgorithmRests, firstRecompenseDuration, firstRest);
        if (result != null)
        {
          firstRest.RecompenseDate = result.StartTime;

          _algorithmEvents.Add(result);
          postAlgorithmRests.AddRest(result);
        }
      }

      if (secondRecompenseDuration > TimeSpan.Zero)
      {
        var result = new WeekRestRecompenseFinder(_weekRestRecompenseFinderAlgo).FindRecompense(goodCandidatesForRecompensate, postAlgorithmRests, secondRecompenseDuration, secondRest);

        if (result != null)
        {
          secondRest.RecompenseDate = result.StartTime;

          _algorithmEvents.Add(result);
          postAlgorithmRests.AddRest(result);
        }
      }

    }

    /// <summary>
    /// Tries the joint mobility-package finder on both rests first; if it returns a result,
    /// whichever parts it filled are applied and nothing else runs, even when one part is null.
    /// Only a null result leads to the fallback, which searches each rest separately with the
    /// standard finder.
    /// </summary>
    private void FindRecompenseForMobilityPackageReducedRest(WeeklyReducedRestActivity firstRest, WeeklyReducedRestActivity secondRest, List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests)
    {
      if (firstRest == null || secondRest == null) return;

      var firstRecompenseDuration = firstRest.RecompenseDate == null ? firstRest.GetRecompenseDuration() : TimeSpan.Zero;
      var secondRecompenseDuration = secondRest.RecompenseDate == null ? secondRest.GetRecompenseDuration() : TimeSpan.Zero;

      if (firstRecompenseDuration > TimeSpan.Zero || secondRecompenseDuration > TimeSpan.Zero)
      {
        var result = new WeekRestMobilityPackageRecompenseFinder().FindRecompense(goodCandidatesForRecompensate,
          postAlgorithmRests, firstRecompenseDuration, firstRest, secondRecompenseDuration, secondRest);

        if (result != null)
        {
          if (result.FirstRecompense != null)
          {
            firstRest.RecompenseDate = result.FirstRecompense?.StartTime;

            _algorithmEvents.Add(result.FirstRecompense);
            postAlgorithmRests.AddRest(result.FirstRecompense);
          }
          if (result.SecondRecompense != null)
          {
            secondRest.RecompenseDate = result.SecondRecompense.StartTime;

            _algorithmEvents.Add(result.SecondRecompense);
            postAlgorithmRests.AddRest(result.SecondRecompense);
          }
          return;
        }

        // Simple way ...
        var firstMobilityRestEnumerater = firstRest;
        var firstMobilityRestEnumeraterRecompenseDuration = firstRecompenseDuration;
        var secondMobilityRestEnumeraterd = secondRest;
        var secondMobilityRestEnumeraterdRecompenseDuration = secondRecompenseDuration;

        // The swap decides which rest is searched first: the shorter one, unless the second has a
        // following mobility rest, in which case the second always goes first. Example: first 24
        // h, second 30 h, no next rest: swap, so the 24 h rest is searched first; with 30 h then
        // 24 h there is no swap and the 24 h second rest still goes first.
        if (firstRest.Duration < secondRest.Duration && !secondRest.HasNextMobilityPackageRest)
        {
          firstMobilityRestEnumerater = secondRest;
          firstMobilityRestEnumeraterRecompenseDuration = secondRecompenseDuration;
          secondMobilityRestEnumeraterd = firstRest;
          secondMobilityRestEnumeraterdRecompenseDuration = firstRecompenseDuration;
        }

        var finder = new WeekRestRecompenseFinder(_weekRestRecompenseFinderAlgo);
        // The rest in the second role is searched first, and its recompense is registered before
        // the other rest is searched.
        var ret = finder.FindRecompense(goodCandidatesForRecompensate, postAlgorithmRests, secondMobilityRestEnumeraterdRecompenseDuration, secondMobilityRestEnumeraterd);
        if (ret != null)
        {
          secondMobilityRestEnumeraterd.RecompenseDate = ret.StartTime;

          _algorithmEvents.Add(ret);
          postAlgorithmRests.AddRest(ret);
        }

        ret = finder.FindRecompense(goodCandidatesForRecompensate, postAlgorithmRests, firstMobilityRestEnumeraterRecompenseDuration, firstMobilityRestEnumerater);
        if (ret != null)
        {
          firstMobilityRestEnumerater.RecompenseDate = ret.StartTime;

          _algorithmEvents.Add(ret);
          postAlgorithmRests.AddRest(ret);
        }
      }
    }

    /// <summary>
    /// First-pass cascade: the standard search, then, for rests that are not mobility rests, the
    /// modify-regular finder and then the split-regular finder, stopping at the first hit. No
    /// violation is recorded here, because rests left without a recompense are handled by the
    /// second pass. A rest whose recompense duration is not positive is skipped.
    /// </summary>
    private void FindRecompenseForReducedRest(WeeklyReducedRestActivity weeklyReducedRestActivity, List<BaseEvent> goodCandidatesForRecompensate, List<WeeklyReducedRestActivity> weeklyReducedRestsOrdered, AlgorithmRests postAlgorithmRests, List<DailyPartialRegularRestActivity> allPartialRegularRests)
    {
      if (weeklyReducedRestActivity == null) return;
      
      var originalRecompenseSize = weeklyReducedRestActivity.GetRecompenseDuration();
      if (originalRecompenseSize > TimeSpan.Zero)
      {
        WeekRecompenseActivity recompenseActivity = FindRecompenseWithStandardAlgorithm(goodCandidatesForRecompensate, postAlgorithmRests, originalRecompenseSize, weeklyReducedRestActivity);
        if (recompenseActivity == null && !weeklyReducedRestActivity.IsMobilityPackageRest)
        {
          recompenseActivity = FindRecompenseWithModifyRegularAlgorithm(goodCandidatesForRecompensate, postAlgorithmRests, originalRecompenseSize, weeklyReducedRestActivity, weeklyReducedRestsOrdered);
        }

        if (recompenseActivity == null && !weeklyReducedRestActivity.IsMobilityPackageRest)
        {
          recompenseActivity = FindRecompenseWithSplitRegularAlgorithm(goodCandidatesForRecompensate, postAlgorithmRests, originalRecompenseSize, weeklyReducedRestActivity);
        }

        if (recompenseActivity != null)
        {
          weeklyReducedRestActivity.RecompenseDate = recompenseActivity.StartTime;

          _algorithmEvents.Add(recompenseActivity);
          postAlgorithmRests.AddRest(recompenseActivity);
        }
      }
    }

    /// <summary>
    /// Second-pass cascade for rests without a recompense that are not mobility rests: reshape
    /// another reduced rest, then, for rests starting after FirstAmountsChangeDate, reshape a
    /// regular daily rest with dontAllowViolationChange false. If both fail, a
    /// NoWeekRestRecompenseViolation is added; mobility rests and rests with a duration that is not
    /// positive get neither a search nor a violation here.
    /// </summary>
    private void FindRecompenseForReducedRestByModifyReducedRest(WeeklyReducedRestActivity weeklyReducedRestActivity, List<BaseEvent> goodCandidatesForRecompensate, List<WeeklyReducedRestActivity> weeklyReducedRestsOrdered, AlgorithmRests postAlgorithmRests, List<DailyPartialRegularRestActivity> allPartialRegularRests)
    {
      if (weeklyReducedRestActivity == null || weeklyReducedRestActivity.RecompenseDate != null) return;

      var originalRecompenseSize = weeklyReducedRestActivity.GetRecompenseDuration();
      if (originalRecompenseSize > TimeSpan.Zero && !weeklyReducedRestActivity.IsMobilityPackageRest)
      {
        WeekRecompenseActivity recompenseActivity = FindRecompenseWithModifyReducedAlgorithm(goodCandidatesForRecompensate, postAlgorithmRests, originalRecompenseSize,
          weeklyReducedRestActivity, weeklyReducedRestsOrdered, allPartialRegularRests);

        if (recompenseActivity == null && weeklyReducedRestActivity.StartTime > ViolationAmountsChangesHistory.FirstAmountsChangeDate)
        {
          recompenseActivity = FindRecompenseModyfiRegularDailyRest(goodCandidatesForRecompensate, postAlgorithmRests, originalRecompenseSize,
            weeklyReducedRestActivity, allPartialRegularRests, false);
        }

        if (recompenseActivity != null)
        {
          weeklyReducedRestActivity.RecompenseDate = recompenseActivity.StartTime;

          _algorithmEvents.Add(recompenseActivity);
          postAlgorithmRests.AddRest(recompenseActivity);
        }
        else
        {
          _violations.Add(NoRecompenseCreateViolation(weeklyReducedRestActivity));
        }
      }
    }

    /// <summary>
    /// Re-search used by TryToMoveRecompenseFromLastNoDataRest: the nearest-first standard search,
    /// then the split-regular finder, then the daily-rest modifier with dontAllowViolationChange
    /// true for rests after FirstAmountsChangeDate. The last two steps are skipped for mobility
    /// rests.
    /// </summary>
    private void FindRecompenseForReducedRestWithStandardAlgorithm(WeeklyReducedRestActivity weeklyReducedRestActivity, List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, List<DailyPartialRegularRestActivity> allPartialRegularRests)
    {
      if (weeklyReducedRestActivity == null) return;

      var originalRecompenseSize = weeklyReducedRestActivity.GetRecompenseDuration();
      if (originalRecompenseSize > TimeSpan.Zero)
      {
        var recompenseActivity = FindNearestRecompenseWithStandardAlgorithm(goodCandidatesForRecompensate,
          postAlgorithmRests, originalRecompenseSize, weeklyReducedRestActivity);

        if (recompenseActivity == null && !weeklyReducedRestActivity.IsMobilityPackageRest)
        {
          recompenseActivity = FindRecompenseWithSplitRegularAlgorithm(goodCandidatesForRecompensate, postAlgorithmRests, originalRecompenseSize, weeklyReducedRestActivity);
        }

        if (recompenseActivity == null && weeklyReducedRestActivity.StartTime > ViolationAmountsChangesHistory.FirstAmountsChangeDate && !weeklyReducedRestActivity.IsMobilityPackageRest)
        {
          recompenseActivity = FindRecompenseModyfiRegularDailyRest(goodCandidatesForRecompensate, postAlgorithmRests, originalRecompenseSize,
            weeklyReducedRestActivity, allPartialRegularRests, true);
        }

        if (recompenseActivity != null)
        {
          // Events already recorded for this rest are removed from the event list, matched by the
          // start of the rest they belong to, before the new recompense is recorded.
          if (weeklyReducedRestActivity.RecompenseDate != null)
          { 
            _algorithmEvents.RemoveAll(x => x.RestStartTimeTheRecompenseBelongsTo == weeklyReducedRestActivity.StartTime);
          }
          weeklyReducedRestActivity.RecompenseDate = recompenseActivity.StartTime;

          _algorithmEvents.Add(recompenseActivity);
          postAlgorithmRests.AddRest(recompenseActivity);
        }
      }
    }

    /// <summary>
    /// The flag picks either the nearest-first finder or the standard finder built on the injected
    /// algorithm.
    /// </summary>
    private WeekRecompenseActivity FindRecompenseWithStandardAlgorithm(List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRestActivity)
    {
      if (_recompenseWeekRestInFirstFreeSpace)
      {
        return FindNearestRecompenseWithStandardAlgorithm(goodCandidatesForRecompensate, postAlgorithmRests, recompenseSize, weeklyReducedRestActivity);
      }
      else
      {
        WeekRestRecompenseFinder weekRestRecompenseFinder = new WeekRestRecompenseFinder(_weekRestRecompenseFinderAlgo);
        return weekRestRecompenseFinder.FindRecompense(goodCandidatesForRecompensate, postAlgorithmRests, recompenseSize, weeklyReducedRestActivity);
      }
    }

    /// <summary>
    /// Builds a fresh nearest-finder algorithm rather than using the injected one.
    /// </summary>
    private WeekRecompenseActivity FindNearestRecompenseWithStandardAlgorithm(List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRestActivity)
    {
      return new WeekRestNearestRecompenseFinder(new WeekRestNearestRecompenseFinderAlgo()).FindRecompense(goodCandidatesForRecompensate, postAlgorithmRests, recompenseSize, weeklyReducedRestActivity);
    }

    /// <summary>
    /// Reshapes a regular daily rest to make room. The replacement is recorded and applied to
    /// postAlgorithmRests only when a recompense was found and the finder reports a
    /// DailyRestReplace.
    /// </summary>
    private WeekRecompenseActivity FindRecompenseModyfiRegularDailyRest(List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRestActivity,
      List<DailyPartialRegularRestActivity> allPartialRegularRests, bool dontAllowViolationChange)
    {
      var weekRestRecompenseFinderModifyRegularDailyRest = new WeekRecompenseFinderModyfiRegularDailyRest(_dailyRestViolationAlgo, _weekRestRecompenseFinderAlgo, allPartialRegularRests, _combinePenalties);
      var ret = weekRestRecompenseFinderModifyRegularDailyRest.FindRecompense(_driverActivities, goodCandidatesForRecompensate, postAlgorithmRests, recompenseSize, weeklyReducedRestActivity, dontAllowViolationChange);

      if (ret != null && weekRestRecompenseFinderModifyRegularDailyRest.DailyRestReplace != null)
      {
        DailyRestReplacement.Add(weekRestRecompenseFinderModifyRegularDailyRest.DailyRestReplace);
        postAlgorithmRests.ReplaceRest(weekRestRecompenseFinderModifyRegularDailyRest.DailyRestReplace.ToReplaceDailyRest, weekRestRecompenseFinderModifyRegularDailyRest.DailyRestReplace.ReplaceWithDailyRest);
      }
      return ret;
    }

    /// <summary>
    /// Reshapes a regular weekly rest. On success the replacement is recorded and applied to
    /// postAlgorithmRests together with any extra regular rest the finder added, and it is inserted
    /// into the working list so that a later first-pass iteration processes it.
    /// </summary>
    private WeekRecompenseActivity FindRecompenseWithModifyRegularAlgorithm(List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRestActivity, List<WeeklyReducedRestActivity> weeklyReducedRestsOrdered)
    {
      var weekRestRecompenseFinderModifyRegular = new WeekRestRecompenseFinderModifyRegular(_weekRestViolationChecker, _weekRestRecompenseFinderAlgo, _recompenseWeekRestInFirstFreeSpace);
      var ret = weekRestRecompenseFinderModifyRegular.FindRecompense(goodCandidatesForRecompensate, postAlgorithmRests, recompenseSize, weeklyReducedRestActivity);

      if (ret != null)
      {
        WeeklyRestReplacement.Add(weekRestRecompenseFinderModifyRegular.WeeklyRestReplacement);

        var toReplaceWeeklyRest = weekRestRecompenseFinderModifyRegular.WeeklyRestReplacement.ToReplaceWeeklyRest;
        var replaceWithWeeklyRest = weekRestRecompenseFinderModifyRegular.WeeklyRestReplacement.ReplaceWithWeeklyRest;
        postAlgorithmRests.ReplaceRest(toReplaceWeeklyRest, replaceWithWeeklyRest);

        if (weekRestRecompenseFinderModifyRegular.WeeklyRestReplacement.AddedRedundandRegularRest != null)
        {
          postAlgorithmRests.AddRest(weekRestRecompenseFinderModifyRegular.WeeklyRestReplacement.AddedRedundandRegularRest);
        }

        // The replacement must be a WeeklyReducedRestActivity, or this cast throws.
        weeklyReducedRestsOrdered.AddItemKeepDurationOrder((WeeklyReducedRestActivity)replaceWithWeeklyRest);
      }

      return ret;
    }

    /// <summary>
    /// Split finder; on success only the replacement is recorded and applied, and the working list
    /// is left unchanged.
    /// </summary>
    private WeekRecompenseActivity FindRecompenseWithSplitRegularAlgorithm(List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRestActivity)
    {
      var weekRestRecompenseFinderSplitRegular = new WeekRestRecompenseFinderSplitRegular(_weekRestRecompenseFinderAlgo, _recompenseWeekRestInFirstFreeSpace);
      var ret = weekRestRecompenseFinderSplitRegular.FindRecompense(goodCandidatesForRecompensate, postAlgorithmRests, recompenseSize, weeklyReducedRestActivity);

      if (ret != null)
      {
        WeeklyRestReplacement.Add(weekRestRecompenseFinderSplitRegular.WeeklyRestReplacement);

        var toReplaceWeeklyRest = weekRestRecompenseFinderSplitRegular.WeeklyRestReplacement.ToReplaceWeeklyRest;
        var replaceWithWeeklyRest = weekRestRecompenseFinderSplitRegular.WeeklyRestReplacement.ReplaceWithWeeklyRest;
        postAlgorithmRests.ReplaceRest(toReplaceWeeklyRest, replaceWithWeeklyRest);
      }

      return ret;
    }

    /// <summary>
    /// Reshapes another reduced rest. On success the replaced rest is swapped for its replacement
    /// in postAlgorithmRests and in the working list, its old recompense or violation is undone,
    /// and a recompense is then sought for the replacement through both passes.
    /// </summary>
    private WeekRecompenseActivity FindRecompenseWithModifyReducedAlgorithm(List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRestActivity, List<WeeklyReducedRestActivity> weeklyReducedRestsOrdered,
                    List<DailyPartialRegularRestActivity> allPartialRegularRests)
    {
      var weekRestRecompenseFinderModifyReduced = new WeekRestRecompenseFinderModifyReduced(_weekRestRecompenseFinderAlgo);
      var ret = weekRestRecompenseFinderModifyReduced.FindRecompense(goodCandidatesForRecompensate, postAlgorithmRests, recompenseSize, weeklyReducedRestActivity);

      if (ret != null)
      {
        WeeklyRestReplacement.Add(weekRestRecompenseFinderModifyReduced.WeeklyRestReplacement);

        var toReplaceWeeklyRest = weekRestRecompenseFinderModifyReduced.WeeklyRestReplacement.ToReplaceWeeklyRest;
        var replaceWithWeeklyRest = weekRestRecompenseFinderModifyReduced.WeeklyRestReplacement.ReplaceWithWeeklyRest;
        postAlgorithmRests.ReplaceRest(toReplaceWeeklyRest, replaceWithWeeklyRest);
        ReplaceRestInCollection(weeklyReducedRestsOrdered, toReplaceWeeklyRest, replaceWithWeeklyRest);

        // Clears the recompense event or the no-recompense violation of the replaced rest, since
        // both describe a rest that is no longer in use.
        RemoveOutOfDateRecompense(toReplaceWeeklyRest as WeeklyReducedRestActivity, postAlgorithmRests);

        // Neu verteilen ...
        FindRecompenseForReducedRest(replaceWithWeeklyRest as WeeklyReducedRestActivity, goodCandidatesForRecompensate, weeklyReducedRestsOrdered, postAlgorithmRests, allPartialRegularRests);
        // Returns at once if the call above already set a recompense date; otherwise it tries
        // again and records a violation for the replacement if nothing fits.
        FindRecompenseForReducedRestByModifyReducedRest(replaceWithWeeklyRest as WeeklyReducedRestActivity, goodCandidatesForRecompensate, weeklyReducedRestsOrdered, postAlgorithmRests, allPartialRegularRests);
        // After the swap, the Remove of the original rest in Process finds nothing, so removing
        // the replacement here keeps that loop from visiting it again.
        weeklyReducedRestsOrdered.Remove(replaceWithWeeklyRest as WeeklyReducedRestActivity);
      }
      return ret;
    }

    /// <summary>
    /// Undoes what was recorded for a replaced rest. With no recompense, it removes the violation
    /// that has the same start and end; otherwise it removes the first event starting at the
    /// recompense date and takes that event out of postAlgorithmRests by replacing it with null.
    /// </summary>
    private void RemoveOutOfDateRecompense(WeeklyReducedRestActivity oldRest, AlgorithmRests postAlgorithmRests)
    {
      if (oldRest == null) return;

      if (oldRest.RecompenseDate == null)
      {
        var foundViolation = _violations.FirstOrDefault(x => x.ViolationStartTime == oldRest.StartTime && x.ViolationEndTime == oldRest.EndTime && x is NoWeekRestRecompenseViolation);
        if (foundViolation != null)
        {
          _violations.Remove(foundViolation);
        }

        return;
      }

      var found = _algorithmEvents.FirstOrDefault(x => x != null && oldRest.RecompenseDate.Value == x.StartTime);
      if (found != null)
      {
        _algorithmEvents.Remove(found);
        postAlgorithmRests.ReplaceRest(found, null);
      }
    }

    /// <summary>
    /// Swaps by reference at the same index, so the list order is kept, and does nothing when the
    /// rest to replace is absent. Both arguments must be WeeklyReducedRestActivity, or the casts
    /// throw.
    /// </summary>
    private void ReplaceRestInCollection(List<WeeklyReducedRestActivity> weeklyReducedRestsOrdered, WeeklyRestActivity toReplaceRest, WeeklyRestActivity replaceWithRest)
    {
      WeeklyReducedRestActivity toReplace = (WeeklyReducedRestActivity)toReplaceRest;
      WeeklyReducedRestActivity replaceWith = (WeeklyReducedRestActivity)replaceWithRest;
      var index = weeklyReducedRestsOrdered.IndexOf(toReplace);
      if (index >= 0)
      {
        weeklyReducedRestsOrdered[index] = replaceWith;
      }
    }

    /// <summary>
    /// The violation spans the rest's own interval. Its size is the recompense duration still owed,
    /// and the expected duration is the regular weekly rest time.
    /// </summary>
    private IDriverViolation NoRecompenseCreateViolation(WeeklyReducedRestActivity weeklyReducedRestActivity)
    {
      TimeSpan recompenseSize = weeklyReducedRestActivity.GetRecompenseDuration();
      
      return new NoWeekRestRecompenseViolation()
                                {
                                  ViolationStartTime = weeklyReducedRestActivity.StartTime,
                                  ViolationEndTime = weeklyReducedRestActivity.EndTime,
                                  ViolationSize = recompenseSize,
                                  ExpectedRestDuration = WeeklyRegularRestActivity.WeeklyRegularRestTime,
                                };
    }

  }
}
