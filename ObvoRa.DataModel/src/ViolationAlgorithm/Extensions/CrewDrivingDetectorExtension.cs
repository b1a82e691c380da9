/*
 * Checks whether the start-ordered activities, from the index found for periodBegin up to
 * periodEnd, form an acceptable crew-driving period. One pass keeps running totals: time since the
 * first crew-flagged activity, driving plus later non-driving time, and solo driving before any
 * crew driving. It returns false as soon as one of these passes the one-hour limit that the
 * requierDriving mode applies.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    public static class CrewDrivingDetectorExtension
    {
        /// <summary>
        /// Every check against this limit is strictly greater-than, so exactly one hour still
        /// passes.
        /// </summary>
        public static readonly TimeSpan MaxSingleActivityTime = new TimeSpan(1, 0, 0);

        public static bool IsCorrectCrewDrivingPeriod(this List<DriverActivity> driverActivitiesOrdered, DateTime periodBegin, DateTime periodEnd, bool requierDriving, bool ignoreOneMinuteDriving)
        {
            // A negative index means no start point was found, so the window is rejected.
            int curIdx = driverActivitiesOrdered.SortedListGetFirstGreatOrEqualStartTimeBased(periodBegin);
            if (curIdx < 0) {
                return false;
            }
            int last = driverActivitiesOrdered.Count;

            bool hasDriving = false;
            bool crewDrivingSet = false;
            bool crew = false;
            TimeSpan driverWithoutCrew = new TimeSpan(0);
            TimeSpan crewTime = new TimeSpan(0);
            TimeSpan completeTime = new TimeSpan(0);
            
            while (driverActivitiesOrdered[curIdx].StartTime < periodEnd)
            {
                if (driverActivitiesOrdered[curIdx].Crew == true) {
                    crew = true;
                }

                // crewTime counts every activity from the first crew-flagged one onward, whatever
                // its type, because crew never switches back off.
                if (crew) {
                    crewTime += driverActivitiesOrdered[curIdx].Duration;
                }

                if (driverActivitiesOrdered[curIdx].Type == DriverActivity.ActivityTypes.Driving
                    && !IsIgnoredOneMinuteDriving(driverActivitiesOrdered[curIdx], ignoreOneMinuteDriving))
                {
                    driverWithoutCrew += driverActivitiesOrdered[curIdx].Duration;
                    hasDriving = true;

                    if (driverActivitiesOrdered[curIdx].Crew)
                    {
                        crewDrivingSet = true;
                    }

                    // Once crew driving has been seen, non-crew driving fails at once with
                    // requierDriving, and otherwise only after driverWithoutCrew passes an hour.
                    // Before that, crewTime over an hour fails, and solo driving adds to
                    // completeTime.
                    if (crewDrivingSet)
                    {
                        if (driverActivitiesOrdered[curIdx].Crew == false
                            && (requierDriving || driverWithoutCrew > MaxSingleActivityTime))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (crewTime > MaxSingleActivityTime)
                        {
                            return false;
                        }
                        else
                        {
                            if (requierDriving == false && driverWithoutCrew > MaxSingleActivityTime)
                            {
                                return false;
                            }
                            else
                            {
                                completeTime += driverActivitiesOrdered[curIdx].Duration;
                            }
                        }

                    }
                    // Example with requierDriving: solo driving of 40 and then 30 minutes before
                    // any crew driving makes completeTime 70 minutes, so the period is rejected.
                    if (requierDriving && completeTime > MaxSingleActivityTime)
                    {
                        return false;
                    }
                }
                else
                {
                    // Non-driving time after the first counted driving also feeds
                    // driverWithoutCrew, which is never reset.
                    if (hasDriving) {
                        driverWithoutCrew += driverActivitiesOrdered[curIdx].Duration;
                    }
                }

                ++curIdx;
                if (curIdx >= last) {
                    break;
                }
            }
            
            // Reaching here means no limit was broken, so the result only says whether any scanned
            // activity was crew-flagged.
            return crew;
        }

        /// <summary>
        /// True only when the flag is set and the activity is non-crew driving of at most one
        /// minute: 60 seconds is skipped, 61 seconds counts.
        /// </summary>
        private static bool IsIgnoredOneMinuteDriving(DriverActivity activity, bool ignoreOneMinuteDriving)
        {
            if (!ignoreOneMinuteDriving)
            {
                return false;
            }

            if (activity.Crew || activity.Duration > new TimeSpan(0, 1, 0))
            {
                return false;
            }

            return true;
        }

    }
}
