/*
 * Holds the settings that drive timesheet calculation, printing and rounding, filled with defaults
 * by the constructor, while TimesheetDayConfiguration holds the day type and optional start and
 * end times for one configured day. The constructor builds five default activity-to-event mappings
 * and sets the default flags and times. It turns on some overtime-rate and short-break options
 * only when the database was initially created at or above given versions. NightTimeEndHour and
 * WorkTimeLimitIntervalEndTime are derived from their start values rather than stored.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Models.Versions;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class TimesheetConfiguration
    {
        /// <summary>
        /// When versionModel or its initial version is null, each Version comparison below
        /// evaluates to false, so the version-gated options keep their type defaults of false and
        /// the zero value of ShortBreakMode.
        /// </summary>
        public TimesheetConfiguration(IObvoRaVersionModel versionModel)
        {
            // The two Rest windows, 0:00–0:14 and 0:15–8:44, meet without overlapping, while both
            // Availability entries span the whole day up to 23:59; OrderIndex numbers the five
            // entries from 1 to 5.
            ActivitiesToEventsMappingsConfiguration = new List<ActivityToEventMappingsConfiguration>
            {
                new ActivityToEventMappingsConfiguration
                {
                    ActivityToMapType = ActivityToMapType.Rest,
                    OrderIndex = 1,
                    TimeFrom = new TimeSpan(0, 00, 0),
                    TimeTo = new TimeSpan(0, 14, 0),
                    MappingActivityDestination = MappingActivityDestination.Driving
                },
                new ActivityToEventMappingsConfiguration
                {
                    ActivityToMapType = ActivityToMapType.Rest,
                    OrderIndex = 2,
                    TimeFrom = new TimeSpan(0, 15, 0),
                    TimeTo = new TimeSpan(8, 44, 0),
                    MappingActivityDestination = MappingActivityDestination.Duty50
                },
                new ActivityToEventMappingsConfiguration
                {
                    ActivityToMapType = ActivityToMapType.Availability,
                    OrderIndex = 3,
                    TimeFrom = new TimeSpan(0, 00, 0),
                    TimeTo = new TimeSpan(23, 59, 0),
                    MappingActivityDestination = MappingActivityDestination.Duty100
                },
                new ActivityToEventMappingsConfiguration
                {
                    ActivityToMapType = ActivityToMapType.AvailabilityInCrew,
                    OrderIndex = 4,
                    TimeFrom = new TimeSpan(0, 00, 0),
                    TimeTo = new TimeSpan(23, 59, 0),
                    MappingActivityDestination = MappingActivityDestination.Duty50
                },
                new ActivityToEventMappingsConfiguration
                {
                    ActivityToMapType = ActivityToMapType.Work,
                    OrderIndex = 5,
                    TimeFrom = new TimeSpan(15, 00, 0),
                    TimeTo = new TimeSpan(23, 59, 0),
                    MappingActivityDestination = MappingActivityDestination.Rest
                }
            };

            // Properties not set here keep their type defaults; for example, ScheduleMode,
            // StartDayFromSchedule, ReturnDuty100, BreaksMapping, ShortBreakType and the leave
            // modes start as false or their zero value.
            FitWorkingDays = true;
            RecompenseOverhours = true;
            RecompenseWorkOnFreeDay = true;
            Duty50ToWorkTime = false;            
            SetLeaveForWorkingDaysWithNoWork = false;
            CalculateAllMonthsForPeriod = false;
            OverhoursAtTheRequest = false;
            NotPaidLeaveAlywasReducePayment = true;
            PrintForeignTimesheetToPayAmount = true;
            ShowAmountsCoveredByLumpsum = LumpSumAmountsCoveredOptions.ShowCovered;
            PlannedHoursRounding = new TimeSpan(0, 15, 0);
            CalculationRounding = new TimeSpan(0, 1, 0);
            UnauthorizedAbsenceReduceMinimalPayment = false;
            ReduceDubledHolidayAdditionalPayment = false;
            PrintTimesheetAmounts = true;
            PrintTimesheetLeaveApplications = true;
            DispalyTimeSpanInDecimalFormat = false;
            HolidayStartTime = new TimeSpan(06, 0, 0);
            // A start of 22:00 makes NightTimeEndHour derive 06:00.
            NightTimeStartHour = new TimeSpan(22, 00, 00);
            // A start of 00:00 makes WorkTimeLimitIntervalEndTime derive 04:00.
            WorkTimeLimitIntervalStartTime = new TimeSpan(00, 00, 00);
            WeekFreeDay = DayOfWeek.Saturday;
            ReturnWeekDaysBeforeOverhours = true;
            UseScheduleFromEmptyDays = true;
            RoundAllTimesheetEvents = false;
            AddDeductionForOvertimeAtRequest = true;
            AddFreeDayForHolidayOnSaturday = true;
            // The limit of 416 hours is held as a TimeSpan of 17 days and 8 hours, so TotalHours
            // gives 416 while Hours gives only 8.
            OverhoursLimit = new TimeSpan(416, 0, 0);
            ReduceBasePaymentOnLeaves = true;
            MapActivitiesForMinimalWork = true;

            if (versionModel?.GetInitialDatabaseVersion() > new Version(2, 1, 184, 0))
            {
                IncludeBonusInOverhoursRate = true;
            }

            // Both EU overtime-rate options share this one version threshold.
            if (versionModel?.GetInitialDatabaseVersion() >= new Version(2, 3, 65, 0))
            {
                IncludeEuAdditionInOverhoursRate = true;
                IncludeEuWorkToPayInOverhoursRate = true;
            }

            if (versionModel?.GetInitialDatabaseVersion() >= new Version(2, 3, 66, 0))
            {
                ShortBreakMode = ShortBreakMode.ByActivities;
            }
        }

        public int ConfigurationId { get; set; }
        public TimesheetScheduleMode ScheduleMode { get; set; }
        public bool StartDayFromSchedule { get; set; }
        public bool FitWorkingDays { get; set; }
        public bool RecompenseOverhours { get; set; }
        public bool RecompenseWorkOnFreeDay { get; set; }        
        public bool Duty50ToWorkTime { get; set; }
        public bool ReturnDuty100 { get; set; }
        public bool SetLeaveForWorkingDaysWithNoWork { get; set; }
        public bool CalculateAllMonthsForPeriod { get; set; }
        public bool OverhoursAtTheRequest { get; set; }
        public bool PostponeNotReturnedOverhours { get; set; }
        public bool PrintForeignTimesheetToPayAmount { get; set; }
        public bool EuWorkAdditionalPaymentSplitProportionally { get; set; }
        public bool AddDeductionForOvertimeAtRequest { get; set; }

        public bool IncludeBonusInOverhoursRate { get; set; }
        public bool IncludeEuAdditionInOverhoursRate { get; set; }
        public bool IncludeEuWorkToPayInOverhoursRate { get; set; }
        public bool ReduceBasePaymentOnLeaves { get; set; }

        public BreaksMappingDestination BreaksMapping { get; set; }
        public bool MapOnlyMinimalBreaks { get; set; }
        public TimeSpan HolidayStartTime { get; set; }
        public TimeSpan NightTimeStartHour { get; set; }
        public TimeSpan NightTimeEndHour
        {
            get
            {
                // Adding eight hours can pass midnight, so only the hours and minutes are kept and
                // the day part and seconds are dropped; a start of 22:00 gives 1.06:00 and returns
                // 06:00.
                TimeSpan time = NightTimeStartHour.Add(new TimeSpan(8, 00, 00));
                return new TimeSpan(time.Hours, time.Minutes, 0);
            }
        }

        public TimeSpan WorkTimeLimitIntervalStartTime { get; set; }
        public TimeSpan WorkTimeLimitIntervalEndTime
        {
            get
            {
                // Same wrap as NightTimeEndHour but with four hours; a start of 22:30 gives
                // 1.02:30 and returns 02:30.
                TimeSpan time = WorkTimeLimitIntervalStartTime.Add(new TimeSpan(4, 00, 00));
                return new TimeSpan(time.Hours, time.Minutes, 0);
            }
        }

        public TimeSpan PlannedHoursRounding { get; set; }
        public TimeSpan CalculationRounding { get; set; }

        public bool UnauthorizedAbsenceReduceMinimalPayment { get; set; }
        public bool ReduceDubledHolidayAdditionalPayment { get; set; }
        public bool NotPaidLeaveAlywasReducePayment { get; set; }

        public bool PrintTimesheetAmounts { get; set; }
        public bool PrintTimesheetLeaveApplications { get; set; }
        public bool DispalyTimeSpanInDecimalFormat { get; set; }

        public bool ReturnWeekDaysBeforeOverhours { get; set; }
        public bool UseScheduleFromEmptyDays { get; set; }
        public bool RoundAllTimesheetEvents { get; set; }
        public bool AddFreeDayForHolidayOnSaturday { get; set; }
        public bool MapActivitiesForMinimalWork { get; set; }
        public bool AddRewardAToBonus { get; set; }

        public LumpSumAmountsCoveredOptions ShowAmountsCoveredByLumpsum { get; set; }

        public DayOfWeek WeekFreeDay { get; set; }
        public TimeSpan OverhoursLimit { get; set; }

        public ShortBreakMode ShortBreakMode { get; set; }
        public ShortBreakType ShortBreakType { get; set; }

        public PpkTaxModeType PpkConfiguration { get; set; }
        public SickLeaveBaseType SickLeaveMode { get; set; }
        public LeaveBaseType LeaveMode { get; set; }

        public bool DontReduceComponentsOnAbsence { get; set; }

        // Additional configuration
        public List<ActivityToEventMappingsConfiguration> ActivitiesToEventsMappingsConfiguration { get; set; }

    }


    public class TimesheetDayConfiguration
    {
        public Containers.Driver.DriverDayType DayType { get; set; }
        public DateTime ConfiguredDay { get; set; }
        public TimeSpan? StartTime { get; set; }
        public TimeSpan? EndTime { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy; the DateTime and TimeSpan? members are values, so
        /// setting them on the clone leaves the original untouched.
        /// </summary>
        public TimesheetDayConfiguration Clone()
        {
            return (TimesheetDayConfiguration) MemberwiseClone();
        }
    }    
}
