/*
 * Translates the timesheet configuration and its list of activity-to-event mapping rules between
 * the stored entity form and the calculation model. The ConvertToModel and ConvertToEntity methods
 * mirror each other field for field. The shapes differ only in that enums are stored as int or
 * short and the overhours limit as a tick count. Each top-level conversion hands the mapping list
 * to its list overload, which converts the items one by one in order. A field added to one side
 * has to be added to both converters, or it is lost when a configuration is saved and loaded
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Models.Versions;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Extensions
{
    public static class TimesheetConfigurationExtension
    {
        /// <summary>
        /// The version model is not part of the entity. The caller supplies it, and it is handed to
        /// the TimesheetConfiguration constructor before any property is set.
        /// </summary>
        public static TimesheetConfiguration ConvertToModel(this TimesheetConfigurationEntity entity,
            IObvoRaVersionModel versionModel)
        {
            // Integer columns are cast straight to TimesheetScheduleMode, SickLeaveBaseType,
            // LeaveBaseType and PpkTaxModeType. A C# cast does not check the value, so a number
            // with no matching member passes through as an unnamed enum value. OverhoursLimit is
            // rebuilt from ticks: 72,000,000,000 ticks become a limit of 2 hours. Flags, rounding
            // settings and times of day are copied as they are, and the mapping list goes through
            // the list overload below.
            return new TimesheetConfiguration(versionModel)
            {
                ConfigurationId = entity.TimesheetConfigurationEntityId,
                FitWorkingDays = entity.FitWorkingDays,
                RecompenseOverhours = entity.RecompenseOverhours,
                RecompenseWorkOnFreeDay = entity.RecompenseWorkOnFreeDay,
                Duty50ToWorkTime = entity.Duty50ToWorkTime,
                ReturnDuty100 = entity.ReturnDuty100,
                SetLeaveForWorkingDaysWithNoWork = entity.SetLeaveForWorkingDaysWithNoWork,
                CalculateAllMonthsForPeriod = entity.CalculateAllMonthsForPeriod,
                OverhoursAtTheRequest = entity.OverhoursAtTheRequest,
                PrintForeignTimesheetToPayAmount = entity.PrintForeignTimesheetToPayAmount,
                EuWorkAdditionalPaymentSplitProportionally = entity.EuWorkAdditionalPaymentSplitProportionally,
                BreaksMapping = entity.BreaksMapping,
                ReduceDubledHolidayAdditionalPayment = entity.ReduceDubledHolidayAdditionalPayment,
                UnauthorizedAbsenceReduceMinimalPayment = entity.UnauthorizedAbsenceReduceMinimalPayment,
                PrintTimesheetAmounts = entity.PrintTimesheetAmounts,
                PrintTimesheetLeaveApplications = entity.PrintTimesheetLeaveApplications,
                DispalyTimeSpanInDecimalFormat = entity.DispalyTimeSpanInDecimalFormat,
                NotPaidLeaveAlywasReducePayment = entity.NotPaidLeaveAlywasReducePayment,
                ShowAmountsCoveredByLumpsum = entity.ShowAmountsCoveredByLumpsum,
                CalculationRounding = entity.CalculationRounding,
                PlannedHoursRounding = entity.PlannedHoursRounding,
                HolidayStartTime = entity.HolidayStartTime,
                NightTimeStartHour = entity.NightTimeStartHour,
                WorkTimeLimitIntervalStartTime = entity.WorkTimeLimitIntervalStartTime,
                ScheduleMode = (TimesheetScheduleMode) entity.ScheduleMode,
                StartDayFromSchedule = entity.StartDayFromSchedule,
                ActivitiesToEventsMappingsConfiguration =
                    entity.ActivitisToEventsMappingsConfigurations.ConvertToModel(),
                WeekFreeDay = entity.WeekFreeDay,
                ReturnWeekDaysBeforeOverhours = entity.ReturnWeekDaysBeforeOverhours,
                PostponeNotReturnedOverhours = entity.PostponeNotReturnedOverhours,
                UseScheduleFromEmptyDays = entity.UseScheduleFromEmptyDays,
                RoundAllTimesheetEvents = entity.RoundAllTimesheetEvents,
                AddDeductionForOvertimeAtRequest = entity.AddDeductionForOvertimeAtRequest,
                OverhoursLimit = TimeSpan.FromTicks(entity.OverhoursLimit),
                MapOnlyMinimalBreaks = entity.MapOnlyMinimalBreaks,
                IncludeBonusInOverhoursRate = entity.IncludeBonusInOverhoursRate,
                IncludeEuAdditionInOverhoursRate = entity.IncludeEuAdditionInOverhoursRate,
                IncludeEuWorkToPayInOverhoursRate = entity.IncludeEuWorkToPayInOverhoursRate,
                ShortBreakMode = entity.ShortBreakMode,
                AddFreeDayForHolidayOnSaturday = entity.AddFreeDayForHolidayOnSaturday,
                ReduceBasePaymentOnLeaves = entity.ReduceBasePaymentOnLeaves,
                MapActivitiesForMinimalWork = entity.MapActivitiesForMinimalWork,
                SickLeaveMode = (SickLeaveBaseType) entity.SickLeaveMode,
                LeaveMode = (LeaveBaseType) entity.LeaveMode,
                ShortBreakType = entity.ShortBreakType,
                PpkConfiguration = (PpkTaxModeType) entity.PpkTaxMode,
                AddRewardAToBonus = entity.AddRewardAToBonus
            };
        }

        /// <summary>
        /// Converts a list of stored mapping rules and keeps their list order. The OrderIndex
        /// values are copied, not used to sort.
        /// </summary>
        public static List<ActivityToEventMappingsConfiguration> ConvertToModel(
            this List<ActivityToEventMappingsConfigurationEntity> entities)
        {
            return entities.Select(entity => entity.ConvertToModel()).ToList();
        }

        /// <summary>
        /// Turns the two stored type IDs back into the ActivityToMapType and
        /// MappingActivityDestination enums by unchecked casts. The times, the order index and the
        /// IgnoreRests and SplitActivity flags are copied unchanged.
        /// </summary>
        public static ActivityToEventMappingsConfiguration ConvertToModel(
            this ActivityToEventMappingsConfigurationEntity entity)
        {
            // Built with the parameterless constructor, and no notification flag is touched,
            // unlike the settlement period models.
            return new ActivityToEventMappingsConfiguration
            {
                ActivityToMapType = (ActivityToMapType) entity.ActivityToMapTypeId,
                ConfigurationName = entity.ConfigurationName,
                MappingActivityDestination = (MappingActivityDestination) entity.MappingActivityDestinationId,
                TimeFrom = entity.TimeFrom,
                TimeTo = entity.TimeTo,
                OrderIndex = entity.OrderIndex,
                IgnoreRests = entity.IgnoreRests,
                SplitActivity = entity.SplitActivity
            };
        }

        /// <summary>
        /// The inverse of the entity-to-model conversion. Enums are written back as int for
        /// ScheduleMode and as short for SickLeaveMode, LeaveMode and PpkTaxMode, the same widths
        /// ConvertToModel casts from. OverhoursLimit is stored as TimeSpan.Ticks, so 90 minutes
        /// become 54,000,000,000.
        /// </summary>
        public static TimesheetConfigurationEntity ConvertToEntity(this TimesheetConfiguration model)
        {
            // No version information is written, so the version model has to be supplied again
            // whenever this entity is turned back into a model.
            return new TimesheetConfigurationEntity()
            {
                TimesheetConfigurationEntityId = model.ConfigurationId,
                FitWorkingDays = model.FitWorkingDays,
                RecompenseOverhours = model.RecompenseOverhours,
                RecompenseWorkOnFreeDay = model.RecompenseWorkOnFreeDay,
                Duty50ToWorkTime = model.Duty50ToWorkTime,
                ReturnDuty100 = model.ReturnDuty100,
                SetLeaveForWorkingDaysWithNoWork = model.SetLeaveForWorkingDaysWithNoWork,
                CalculateAllMonthsForPeriod = model.CalculateAllMonthsForPeriod,
                OverhoursAtTheRequest = model.OverhoursAtTheRequest,
                PrintForeignTimesheetToPayAmount = model.PrintForeignTimesheetToPayAmount,
                EuWorkAdditionalPaymentSplitProportionally = model.EuWorkAdditionalPaymentSplitProportionally,
                BreaksMapping = model.BreaksMapping,
                ReduceDubledHolidayAdditionalPayment = model.ReduceDubledHolidayAdditionalPayment,
                UnauthorizedAbsenceReduceMinimalPayment = model.UnauthorizedAbsenceReduceMinimalPayment,
                PrintTimesheetAmounts = model.PrintTimesheetAmounts,
                PrintTimesheetLeaveApplications = model.PrintTimesheetLeaveApplications,
                DispalyTimeSpanInDecimalFormat = model.DispalyTimeSpanInDecimalFormat,
                NotPaidLeaveAlywasReducePayment = model.NotPaidLeaveAlywasReducePayment,
                ShowAmountsCoveredByLumpsum = model.ShowAmountsCoveredByLumpsum,
                CalculationRounding = model.CalculationRounding,
                PlannedHoursRounding = model.PlannedHoursRounding,
                HolidayStartTime = model.HolidayStartTime,
                NightTimeStartHour = model.NightTimeStartHour,
                WorkTimeLimitIntervalStartTime = model.WorkTimeLimitIntervalStartTime,
                ScheduleMode = (int) model.ScheduleMode,
                StartDayFromSchedule = model.StartDayFromSchedule,
                ActivitisToEventsMappingsConfigurations = model.ActivitiesToEventsMappingsConfiguration.ConvertToEntity(),
                WeekFreeDay = model.WeekFreeDay,
                ReturnWeekDaysBeforeOverhours = model.ReturnWeekDaysBeforeOverhours,
                PostponeNotReturnedOverhours = model.PostponeNotReturnedOverhours,
                UseScheduleFromEmptyDays = model.UseScheduleFromEmptyDays,
                RoundAllTimesheetEvents = model.RoundAllTimesheetEvents,
                AddDeductionForOvertimeAtRequest = model.AddDeductionForOvertimeAtRequest,
                OverhoursLimit = model.OverhoursLimit.Ticks,
                MapOnlyMinimalBreaks = model.MapOnlyMinimalBreaks,
                IncludeBonusInOverhoursRate = model.IncludeBonusInOverhoursRate,
                IncludeEuAdditionInOverhoursRate = model.IncludeEuAdditionInOverhoursRate,
                IncludeEuWorkToPayInOverhoursRate = model.IncludeEuWorkToPayInOverhoursRate,
                ShortBreakMode = model.ShortBreakMode,
                AddFreeDayForHolidayOnSaturday = model.AddFreeDayForHolidayOnSaturday,
                ReduceBasePaymentOnLeaves = model.ReduceBasePaymentOnLeaves,
                MapActivitiesForMinimalWork = model.MapActivitiesForMinimalWork,
                SickLeaveMode = (short) model.SickLeaveMode,
                LeaveMode = (short) model.LeaveMode,
                ShortBreakType = model.ShortBreakType,
                PpkTaxMode = (short) model.PpkConfiguration,
                AddRewardAToBonus = model.AddRewardAToBonus
            };
        }

        /// <summary>
        /// Converts each mapping model into a new entity in list order. The resulting list becomes
        /// the configuration entity's mapping collection.
        /// </summary>
        public static List<ActivityToEventMappingsConfigurationEntity> ConvertToEntity(
            this List<ActivityToEventMappingsConfiguration> models)
        {
            return models.Select(entity => entity.ConvertToEntity()).ToList();
        }

        /// <summary>
        /// Each enum is stored as its numeric value: a member declared as 2 is written as
        /// ActivityToMapTypeId 2, and ConvertToModel casts it back the same way.
        /// </summary>
        public static ActivityToEventMappingsConfigurationEntity ConvertToEntity(
            this ActivityToEventMappingsConfiguration model)
        {
            // Only the rule's own values are written. Nothing here links the new entity to a
            // configuration, whereas settlement period items get their parent ID explicitly.
            return new ActivityToEventMappingsConfigurationEntity
            {
                ActivityToMapTypeId = (int) model.ActivityToMapType,
                ConfigurationName = model.ConfigurationName,
                MappingActivityDestinationId = (int) model.MappingActivityDestination,
                TimeFrom = model.TimeFrom,
                TimeTo = model.TimeTo,
                OrderIndex = model.OrderIndex,
                IgnoreRests = model.IgnoreRests,
                SplitActivity = model.SplitActivity
            };
        }
    }
}
