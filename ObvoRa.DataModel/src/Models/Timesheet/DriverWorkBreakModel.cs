/*
 * Works out how long a break a driver needs in one day, by comparing driving and working time with
 * limits held as static values on the violation algorithm classes. GetRequiredBreakDuration checks
 * the tiers in falling order of 90, 45 and 30 minutes, and the first match wins. The 30-minute
 * tier is reached only through IsRestWithDriving and CheckWorkInDayForBreak, whose results both
 * depend on AllowWorkBreakInDaysWithDriving.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;

namespace ObvoRa.DataModel.Models.Timesheet
{
    public class DriverWorkBreakModel
    {
        public bool RequireValidCrewOnAvailabilityBreak { get; set; }
        public bool AllowWorkBreakInDaysWithDriving { get; set; }

        public bool IsRestWithDriving(List<BreakEvent> breaksInDays, TimeSpan drivingInDay, DailyRestActivity nextDailyRest)
        {
            // With the flag off, any driving at all counts as a driving day, so the 30-minute
            // work-break tier can never apply to that day.
            if (!AllowWorkBreakInDaysWithDriving)
            {
                return drivingInDay > TimeSpan.Zero;
            }

            // With the flag on, a day counts as a driving day only when driving exceeds
            // MaxDrivingWithoutBreak.
            if (drivingInDay > DrivingWithoutBreakViolationAlgo.MaxDrivingWithoutBreak)
            {
                return true;
            }

            return false;
        }

        public bool CheckWorkInDayForBreak(TimeSpan workInDay, TimeSpan drivingInDay)
        {
            // Driving time adds to work time only when the flag is set. For example, 5h work plus
            // 2h driving is compared as 7h with the flag on and as 5h with it off.
            if (workInDay + (AllowWorkBreakInDaysWithDriving ? drivingInDay : TimeSpan.Zero) < DailyWorkingTimeWithoutBreakViolationAlgo.WorkingDurationRequiringBreak)
            {
                return false;
            }

            return true;
        }

        public TimeSpan GetRequiredBreakDuration(TimeSpan drivingInDay, TimeSpan workInDay, List<BreakEvent> breaksInDay, DailyRestActivity nextDailyRest)
        {
            // The longest break is checked first, so a day above the permissible daily driving
            // time gets 90 minutes even though it also meets the 45-minute conditions.
            if (drivingInDay > DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTime)
            {
                return TimeSpan.FromMinutes(90);
            }

            if (drivingInDay > DrivingWithoutBreakViolationAlgo.MaxDrivingWithoutBreak || workInDay + drivingInDay > DailyWorkingTimeWithoutBreakViolationAlgo.DailyWorkingBorderLimit)
            {
                return TimeSpan.FromMinutes(45);
            }

            // Returns 30 minutes only for a day that is not a driving day and whose work reaches
            // WorkingDurationRequiringBreak; all other days get zero.
            if (!IsRestWithDriving(breaksInDay, drivingInDay, nextDailyRest))
            {
                if (CheckWorkInDayForBreak(workInDay, drivingInDay))
                {
                    return TimeSpan.FromMinutes(30);
                }
            }

            return TimeSpan.Zero;
        }
    }
}
