/*
 * Saves and loads one driver's timesheet schedule for a single month through the unit of work.
 * Saving stamps the modified days with the database clock, then replaces any stored record for the
 * same driver and month by deleting it and adding a freshly converted entity. Loading fetches the
 * record together with its days and converts it back, or returns null when none exists. Both calls
 * read the driver's DriverId value, so it must be set.
 */
using System;
using System.Linq;

using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Storage
{
    public class DriverScheduleStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly Driver _driver;

        /// <summary>
        /// Only the unit of work is checked here; the driver is stored as given.
        /// </summary>
        public DriverScheduleStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            if (unitOfWork == null)
                throw new Exception("UnitOfWork nie może być nullem");

            _unitOfWork = unitOfWork;
            _driver = driver;
        }

        public void AddOrUpdateMonthSchedule(Timesheet.Schedule.TimesheetMonthSchedule monthSchedule)
        {
            // Database time gives every day modified in this call the same timestamp, taken from
            // the server clock.
            var dateNow = _unitOfWork.GetDatabaseTime();
            foreach (var dSchedule in monthSchedule.DaysSchedule.Where(x => x.IsModified))
                dSchedule.ModificationDate = dateNow;
            // Replacement is done as delete-then-add rather than an in-place update, so the added
            // entity carries the complete month as it stands now.
            var schedule = _unitOfWork.DriverSchedules.GetAll().FirstOrDefault(x => x.DriverEntityId == _driver.DriverId.Value && x.MonthFirstDay == monthSchedule.Month);
            if(schedule != null)
                _unitOfWork.DriverSchedules.Delete(schedule);
            _unitOfWork.DriverSchedules.Add(monthSchedule.ConvertToEntity(_driver));
        }

        public Timesheet.Schedule.TimesheetMonthSchedule GetScheduleForMonth(DateTime monthFirstDay)
        {
            var driverSchedule =
                _unitOfWork.DriverSchedules.IncludeRelation(x => x.ScheduleDays)
                    .GetAll().FirstOrDefault(x => x.DriverEntityId == _driver.DriverId.Value && x.MonthFirstDay == monthFirstDay);

            // The year comes from monthFirstDay and is passed to the conversion alongside the
            // driver.
            return driverSchedule == null ? null : driverSchedule.ConvertToModel(monthFirstDay.Year, _driver);
        }
    }
}
