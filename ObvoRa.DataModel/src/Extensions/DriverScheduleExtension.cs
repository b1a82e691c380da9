/*
 * Converts a driver's monthly timesheet schedule and its day entries to and from storage entities.
 * A month becomes one entity keyed by the driver's id and the month's first day, holding one day
 * entity per scheduled day. Ordinary day entries and day-template entries use the same field
 * mapping. Day types are stored as integers and the nullable schedule duration as a tick count,
 * and both are turned back when reading.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Schedule;
using System.Linq;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverScheduleExtension
    {
        #region Extensions TimesheetMonthSchedule

        /// <summary>
        /// The driver must have a DriverId value, or reading .Value throws. Each day in the month
        /// is converted in order into a new list.
        /// </summary>
        public static DriverScheduleEntity ConvertToEntity(this TimesheetMonthSchedule monthSchedule, Driver driver)
        {
            return new DriverScheduleEntity
            {
                DriverEntityId = driver.DriverId.Value,
                MonthFirstDay = monthSchedule.Month,
                ScheduleDays = monthSchedule.DaysSchedule.ToList().ConvertAll(x => x.ConvertToEntity())
            };
        }

        #endregion

        #region Extensions TimesheetDaySchedule

        /// <summary>
        /// A schedule duration of 8 hours is stored as 288,000,000,000 ticks. A missing duration
        /// stays null rather than becoming zero.
        /// </summary>
        public static DayScheduleEntity ConvertToEntity(this TimesheetDaySchedule daySchedule)
        {
            return new DayScheduleEntity
            {
                DayDate = daySchedule.DayDate,
                DayType = (int)daySchedule.DayType,
                DayStartTime = daySchedule.DayStartTime,
                DayScheduleTime = daySchedule.DayScheduleTime?.Ticks,
                IsTypeModified = daySchedule.IsTypeModified,
                ModificationDate = daySchedule.ModificationDate,
            };
        }

        public static DayTemplateScheduleEntity ConvertToTemplateEntity(this TimesheetDaySchedule daySchedule)
        {
            return new DayTemplateScheduleEntity
            {
                DayDate = daySchedule.DayDate,
                DayType = (int)daySchedule.DayType,
                DayStartTime = daySchedule.DayStartTime,
                DayScheduleTime = daySchedule.DayScheduleTime?.Ticks,
                IsTypeModified = daySchedule.IsTypeModified,
                ModificationDate = daySchedule.ModificationDate,
            };
        }

        public static TimesheetMonthSchedule ConvertToModel(this DriverScheduleEntity entity, int year, Driver driver)
        {
            // The month comes from the stored first day, and any days the new month starts with
            // are replaced by the converted stored days.
            return new TimesheetMonthSchedule(entity.MonthFirstDay)
            {
                DaysSchedule = entity.ScheduleDays.ConvertAll(x => x.ConvertToModel())
            };
        }

        /// <summary>
        /// Reverses the tick encoding, so 288,000,000,000 ticks become 8 hours. The stored integer
        /// is cast back to DriverDayType without a range check.
        /// </summary>
        public static TimesheetDaySchedule ConvertToModel(this DayScheduleEntity entity)
        {
            return new TimesheetDaySchedule
            {
                DayDate = entity.DayDate,
                DayType = (DriverDayType)entity.DayType,
                DayStartTime = entity.DayStartTime,
                DayScheduleTime = entity.DayScheduleTime.HasValue ? (TimeSpan?)TimeSpan.FromTicks(entity.DayScheduleTime.Value) : null,
                IsTypeModified = entity.IsTypeModified,
                ModificationDate = entity.ModificationDate
            };
        }

        public static TimesheetDaySchedule ConvertToModel(this DayTemplateScheduleEntity entity)
        {
            return new TimesheetDaySchedule
            {
                DayDate = entity.DayDate,
                DayType = (DriverDayType)entity.DayType,
                DayStartTime = entity.DayStartTime,
                DayScheduleTime = entity.DayScheduleTime.HasValue ? (TimeSpan?)TimeSpan.FromTicks(entity.DayScheduleTime.Value) : null,
                IsTypeModified = entity.IsTypeModified,
                ModificationDate = entity.ModificationDate
            };
        }

        #endregion
    }
}
