/*
 * Converts timesheet day settings between the model type and the database entity, in both
 * directions, with list overloads that map each item in order. Enum fields are stored as ints, and
 * a missing work-period list becomes an empty list either way. On the way back to the model, a
 * stored null IsWorkingDay is replaced by a value worked out from the holiday calendar and the
 * weekday, so the holiday source is needed only when reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Timesheet;

namespace ObvoRa.DataModel.Extensions
{
    public static class TimesheetDaySettingsExtension
    {
        /// <summary>
        /// Copies every setting onto a new entity, tying it to the given timesheet part id. Each
        /// work-time period is copied into a fresh WorkTimePeriodEntity, so the entity does not
        /// share period objects with the model.
        /// </summary>
        public static TimesheetDaySettingsEntity ConvertToEntity(this TimesheetExtendedDaySettings daySettings, int timesheetPartEntityId)
        {
            return new TimesheetDaySettingsEntity
            {
                DayOrigin = (int)daySettings.DayOrigin,
                DayType = (int)daySettings.DayType,
                EventDay = daySettings.DayDate,
                IsWorkingDay = daySettings.IsWorkingDay,
                IsScheduledWorkingDay = daySettings.IsScheduledWorkingDay,
                IsFourthWorkingSunday = daySettings.IsFourthWorkingSunday,
                IsDayWithWarnings = daySettings.IsDayWithWarnings,
                TypeModificationSource = daySettings.TypeModificationSource,
                ModificationDate = daySettings.ModificationDate,
                IsShortBreakAboveSchedule = daySettings.IsShortBreakAboveSchedule,
                TimesheetPartEntityId = timesheetPartEntityId,
                WorkTimePeriods = daySettings.WorkTimePeriods?.Select(x => new WorkTimePeriodEntity()
                {
                    WorkTimeStart = x.WorkTimeStart,
                    WorkTimeEnd = x.WorkTimeEnd,
                    IsRegularWorkTime = x.IsRegularWorkTime
                }).ToList() ?? new List<WorkTimePeriodEntity>(),
            };
        }

        /// <summary>
        /// Every produced entity gets the same part id; output order matches input order.
        /// </summary>
        public static List<TimesheetDaySettingsEntity> ConvertToEntity(this List<TimesheetExtendedDaySettings> dayDatas, int timesheetPartEntityId)
        {
            return dayDatas.Select(dayData => dayData.ConvertToEntity(timesheetPartEntityId)).ToList();
        }

        /// <summary>
        /// The part id held on the entity is not carried into the model. The unit-of-work factory
        /// is used only when IsWorkingDay was stored as null.
        /// </summary>
        public static TimesheetExtendedDaySettings ConvertToModel(this TimesheetDaySettingsEntity daySettings,
            IUnitOfWorkFactory unitOfWorkFactory)
        {
            var result = new TimesheetExtendedDaySettings
            {
                DayOrigin = (TimesheetDayOrigin)daySettings.DayOrigin,
                DayType = (Containers.Driver.DriverDayType)daySettings.DayType,
                DayDate = daySettings.EventDay,
                TypeModificationSource = daySettings.TypeModificationSource,
                IsScheduledWorkingDay = daySettings.IsScheduledWorkingDay,
                IsFourthWorkingSunday = daySettings.IsFourthWorkingSunday,
                IsShortBreakAboveSchedule = daySettings.IsShortBreakAboveSchedule,
                IsDayWithWarnings = daySettings.IsDayWithWarnings,
                ModificationDate = daySettings.ModificationDate,
                WorkTimePeriods = daySettings.WorkTimePeriods?.Select(x => new WorkTimePeriod()
                {
                    WorkTimeStart = x.WorkTimeStart,
                    WorkTimeEnd = x.WorkTimeEnd,
                    IsRegularWorkTime = x.IsRegularWorkTime
                }).ToList() ?? new List<WorkTimePeriod>(),
            };

            // A missing value counts as a working day unless the date is a holiday or a Saturday.
            // For example, a non-holiday Saturday gives false, a holiday Wednesday gives false,
            // and a non-holiday Sunday gives true, because only Saturday is excluded here.
            if (daySettings.IsWorkingDay == null)
            {
                result.IsWorkingDay = !HolidayChecker.GetInstance(unitOfWorkFactory).IsHoliday(result.DayDate) &&
                                      result.DayDate.DayOfWeek != DayOfWeek.Saturday;
            }
            else
            {
                result.IsWorkingDay = daySettings.IsWorkingDay.Value;
            }

            return result;
        }

        public static List<TimesheetExtendedDaySettings> ConvertToModel(this List<TimesheetDaySettingsEntity> daySettings, IUnitOfWorkFactory unitOfWorkFactory)
        {
            return daySettings.Select(day => day.ConvertToModel(unitOfWorkFactory)).ToList();
        }
    }
}
