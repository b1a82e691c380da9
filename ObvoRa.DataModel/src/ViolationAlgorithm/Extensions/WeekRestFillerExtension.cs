/*
 * Tops up weekly rests so that each pair of consecutive weeks holds at least the minimum number of
 * rests the determinants demand for a two-week period. For every pair it gathers candidate rests
 * from the driver activities across both weeks and trims each candidate against rests already
 * assigned, including those of the week before the pair. It then tries to gain rests by splitting
 * partial regular rests whose separation leaves room for a reduced rest, and finally adds the
 * longest remaining candidates. Week rest lists are changed in place, so rests added to the second
 * week of a pair count again when that week becomes the first week of the next pair.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationsCharges;

namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    public static class WeekRestFillerExtension
    {
        /// <summary>
        /// Weeks are visited as overlapping pairs (0,1), (1,2) and so on; with fewer than two weeks
        /// nothing happens.
        /// </summary>
        public static void FillWithRestsEnsuringRestQuantity(this List<WeekActivity> weekActivities, List<DriverActivity> sortedDriverActivities, IWeekRestViolationDeterminants weekRestViolationDeterminants)
        {
            for (var i = 0; i < weekActivities.Count - 1; i++)
            {
                var currentWeekActivity = weekActivities[i];
                var nextWeekActivity = weekActivities[i + 1];
                // The third week is null for the last pair and only serves as the place where free
                // space split off the second week may land.
                var nextWeekActivity2 = (i + 2 < weekActivities.Count)
                    ? weekActivities[i + 2]
                    : null;

                var twoWeekRests = new List<WeeklyRestActivity>();
                twoWeekRests.AddRange(currentWeekActivity.WeekRests);
                twoWeekRests.AddRange(nextWeekActivity.WeekRests);
                twoWeekRests = twoWeekRests.OrderBy(x => x.StartTime).ToList();

                // Example: a minimum of 2 with one rest across both weeks gives 1 missing; zero or
                // a negative value leaves the pair untouched.
                var missingNumberOfRests = weekRestViolationDeterminants.MinimalNumberOfWeekRestsPerTwoWeekPeriod - twoWeekRests.Count();
                if (missingNumberOfRests > 0)
                {
                    //Add two week regular rests which overlap weeks to provide proper filling
                    if (i-1 >= 0)
                    {
                        // The week before the pair joins only the trimming list, not the count, so
                        // candidates overlapping a rest that straddles the earlier border are cut
                        // back too.
                        twoWeekRests.AddRange(weekActivities[i - 1].WeekRests);
                        twoWeekRests = twoWeekRests.OrderBy(x => x.StartTime).ToList();
                    }

                    var noRestPeriodStartTime = currentWeekActivity.StartTime;
                    var noRestPeriodEndTime = nextWeekActivity.EndTime;
                    // Candidates are the rests found between the start of the first week and the
                    // end of the second.
                    var missingRests = sortedDriverActivities.SortedListGetAlllRestsBetweenCutAtBeginBorder(noRestPeriodStartTime, noRestPeriodEndTime);
                    // A snapshot is iterated because RemoveWeekRests removes candidates from
                    // missingRests and adds split pieces to it; pieces added this way are not
                    // trimmed again by this loop.
                    foreach (var rest in missingRests.ToList())
                    {
                        RemoveWeekRests(twoWeekRests, rest, missingRests);
                    }

                    //There may be (probably are) parts of regular rests which are not assigned to any of the weeks. Set them maximal possible duration (which is maximum the difference between regular and reduced rest) and then fill weeks with leftover renudced rests
                    missingNumberOfRests = ProcessFreeSpaceFromSplittedRegularRests(currentWeekActivity, nextWeekActivity, missingNumberOfRests);
                    // After both calls the count may already be zero, in which case Take below
                    // selects nothing.
                    missingNumberOfRests = ProcessFreeSpaceFromSplittedRegularRests(nextWeekActivity, nextWeekActivity2, missingNumberOfRests);

                    // Longest candidates first, at most as many as are still missing; fewer are
                    // added when there are not enough candidates.
                    var missingRestsTop = missingRests.OrderByDescending(x => x.Duration).Take(missingNumberOfRests);
                    foreach (var rest in missingRestsTop)
                    {
                        WeeklyRestActivity missingRestActivity = new WeeklyReducedRestActivity
                            {
                            StartTime = rest.StartTime,
                            EndTime = rest.EndTime,
                            RestActivityEndTime = rest.EndTime
                        };

                        // A candidate at least as long as a regular weekly rest is recorded as
                        // regular instead of reduced.
                        if (missingRestActivity.Duration >= WeeklyRegularRestActivity.WeeklyRegularRestTime)
                        {
                            missingRestActivity = new WeeklyRegularRestActivity
                        {
                            StartTime = rest.StartTime,
                            EndTime = rest.EndTime,
                            RestActivityEndTime = rest.EndTime
                        };
                        }

                        foreach (var weekRest in twoWeekRests)
                        {
                            // An assigned rest whose end falls inside the new rest, while its real
                            // rest part ends no later than the new start, has its end pulled back
                            // to the new start so the two do not overlap.
                            if (weekRest.EndTime >= missingRestActivity.StartTime && weekRest.EndTime <= missingRestActivity.EndTime && weekRest.RealRestEndTime <= missingRestActivity.StartTime)
                            {
                                weekRest.EndTime = missingRestActivity.StartTime;
                            }
                        }

                        // The new rest goes to the first week when it overlaps it, and to the
                        // second week when it starts inside it; when weeks meet end to start, a
                        // rest starting in the first week and running into the second is kept only
                        // in the first.
                        if (currentWeekActivity.StartTime <= missingRestActivity.EndTime &&
                            missingRestActivity.StartTime < currentWeekActivity.EndTime)
                        {
                            currentWeekActivity.WeekRests.Add(missingRestActivity);
                        }

                        if (nextWeekActivity.StartTime <= missingRestActivity.StartTime &&
                            missingRestActivity.StartTime < nextWeekActivity.EndTime)
                        {
                            nextWeekActivity.WeekRests.Add(missingRestActivity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns each partial regular rest of the first week whose gap between parts is at least a
        /// reduced weekly rest into a regular rest of exactly the regular length from the same
        /// start, plus a reduced rest covering the remaining span; each conversion lowers the
        /// missing count by one. Example: 2 missing with one qualifying partial rest returns 1. The
        /// list is snapshotted because the loop replaces entries in WeekRests.
        /// </summary>
        private static int ProcessFreeSpaceFromSplittedRegularRests(WeekActivity firstWeekActivity, WeekActivity secondWeekActivity, int missingNumberOfRests)
        {
            foreach (var partialRegularRest in firstWeekActivity.WeekRests.Where(x => x is WeeklyPartialRegularRestActivity).Cast<WeeklyPartialRegularRestActivity>().ToList())
            {
                if (missingNumberOfRests == 0)
                {
                    return 0;
                }
                if (partialRegularRest.SeparationDuration >= WeeklyReducedRestActivity.WeeklyReducedRestTime)
                {
                    var extendedCurrentWeekRestActivity = new WeeklyRegularRestActivity
                    {
                        StartTime = partialRegularRest.StartTime,
                        EndTime = partialRegularRest.StartTime + WeeklyRegularRestActivity.WeeklyRegularRestTime,
                        RestActivityEndTime = partialRegularRest.RestActivityEndTime
                    };
                    var freeSpaceRestActivity = new WeeklyReducedRestActivity
                    {
                        StartTime = partialRegularRest.StartTime + WeeklyRegularRestActivity.WeeklyRegularRestTime,
                        EndTime = partialRegularRest.EndTime,
                        RestActivityEndTime = partialRegularRest.RestActivityEndTime
                    };

                    firstWeekActivity.WeekRests.Remove(partialRegularRest);
                    firstWeekActivity.WeekRests.Add(extendedCurrentWeekRestActivity);
                    // The reduced remainder stays in the first week if it starts before that week
                    // ends, or if there is no following week to receive it.
                    if (freeSpaceRestActivity.StartTime < firstWeekActivity.EndTime || secondWeekActivity == null)
                    {
                        firstWeekActivity.WeekRests.Add(freeSpaceRestActivity);
                    }
                    else
                    {
                        secondWeekActivity.WeekRests.Add(freeSpaceRestActivity);
                    }
                    missingNumberOfRests--;
                }
            }

            return missingNumberOfRests;
        }

        /// <summary>
        /// Trims one candidate against every assigned rest it overlaps, using RealRestEndTime as
        /// the end of each assigned rest; it changes restToCheck in place and may remove it from
        /// rests or add a piece to rests.
        /// </summary>
        private static void RemoveWeekRests(List<WeeklyRestActivity> twoWeekRests, DriverActivity restToCheck, List<DriverActivity> rests)
        {
            foreach (var twoWeekRest in twoWeekRests)
            {
                if (twoWeekRest.RealRestEndTime > restToCheck.StartTime && twoWeekRest.StartTime < restToCheck.EndTime)
                {
                    if (restToCheck.StartTime >= twoWeekRest.StartTime &&
                        restToCheck.EndTime <= twoWeekRest.RealRestEndTime)
                    {
                        // A candidate lying within an assigned rest is already covered, so it is
                        // dropped from the candidates.
                        rests.Remove(restToCheck);
                        return;
                    }
                    // The assigned rest covers the candidate's start, so the candidate now begins
                    // where that rest really ends.
                    if (twoWeekRest.StartTime <= restToCheck.StartTime && twoWeekRest.RealRestEndTime < restToCheck.EndTime)
                    {
                        restToCheck.StartTime = twoWeekRest.RealRestEndTime;
                    }
                    else if (twoWeekRest.StartTime > restToCheck.StartTime && twoWeekRest.RealRestEndTime >= restToCheck.EndTime)
                    {
                        // The assigned rest covers the candidate's end, so the candidate is cut
                        // short at that rest's start.
                        restToCheck.EndTime = twoWeekRest.StartTime;
                    }
                    else if (twoWeekRest.StartTime > restToCheck.StartTime && twoWeekRest.RealRestEndTime < restToCheck.EndTime)
                    {
                        // The assigned rest lies strictly inside the candidate. Example: candidate
                        // 10:00–20:00 and assigned 12:00–14:00 give a new piece 10:00–12:00 added
                        // to rests, while the candidate becomes 14:00–20:00 and keeps being
                        // checked against later assigned rests.
                        var leftoverRestActivity = (DriverActivity)restToCheck.Clone();
                        leftoverRestActivity.EndTime = twoWeekRest.StartTime;
                        rests.Add(leftoverRestActivity);

                        restToCheck.StartTime = twoWeekRest.RealRestEndTime;
                    }
                }
            }
        }
    }
}
