/*
 * Produces timesheet models for a driver. Load first asks TimesheetStorage for a saved timesheet
 * of the selected month and, if none comes back, builds an unsaved one. A new timesheet gets one
 * empty part per month of the settlement period that contains the selected month, and the selected
 * month's part becomes active. Each storage read opens a connection for the current thread and
 * disposes it once the result is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private readonly IModelCreator _modelCreator;

        private readonly Driver _driver;

        private readonly TimesheetSettlementPeriodConfiguration _timesheetSettlementPeriodConfiguration;

        public TimesheetLoader(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, Driver driver, 
            TimesheetSettlementPeriodConfiguration timesheetSettlementPeriodConfiguration)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _driver = driver;
            _timesheetSettlementPeriodConfiguration = timesheetSettlementPeriodConfiguration;
        }

        /// <summary>
        /// With a null driver, storage is skipped, so the result is always a fresh timesheet built
        /// around that null driver.
        /// </summary>
        public TimesheetModel Load(DateTime selectedMonthFirstDay)
        {
            TimesheetModel loadTimesheet = this.TryLoadTimesheet(selectedMonthFirstDay);
            if (loadTimesheet != null) return loadTimesheet;

            return CreateNewTimesheet(selectedMonthFirstDay);
        }

        /// <summary>
        /// Parts are added in month order from the period start. ActiveTimesheetPart is set only
        /// when a generated date equals selectedMonthFirstDay exactly, so a date carrying a time of
        /// day stays unmatched. Example: for a period from 1 Jan to 31 Mar with 1 Feb selected,
        /// parts are created for 1 Jan, 1 Feb and 1 Mar, and the 1 Feb part is active.
        /// </summary>
        public TimesheetModel CreateNewTimesheet(DateTime selectedMonthFirstDay)
        {
            var newTimesheet = new TimesheetModel(_driver);

            foreach (DateTime day in GetPeriodDays(selectedMonthFirstDay))
            {
                TimesheetPartModel timesheetPart = this.CreateEmptyPart(day, newTimesheet);
                newTimesheet.TimesheetParts.Add(timesheetPart);

                if (day == selectedMonthFirstDay)
                    newTimesheet.ActiveTimesheetPart = timesheetPart;
            }

            return newTimesheet;
        }

        private TimesheetModel TryLoadTimesheet(DateTime selectedMonthFirstDay)
        {
            if (_driver == null) return null;

            using (IUnitOfWork connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var timesheetStorage = new TimesheetStorage(connection, _unitOfWorkFactory, _modelCreator, _driver);
                return timesheetStorage.LoadTimesheet(selectedMonthFirstDay);
            }
        }

        /// <summary>
        /// Without a driver this returns an empty list and does not query storage.
        /// </summary>
        public List<TimesheetModel> LoadTimesheetsForPeriod(DateTime periodStartTime, DateTime periodEndTime)
        {
            if (_driver == null) return new List<TimesheetModel>();

            using (IUnitOfWork connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var timesheetStorage = new TimesheetStorage(connection, _unitOfWorkFactory, _modelCreator, _driver);
                return timesheetStorage.GetTimesheetsForPeriod(periodStartTime, periodEndTime, true);
            }
        }

        /// <summary>
        /// The part points back to its timesheet but is not added to it, so the caller must add it
        /// to TimesheetParts.
        /// </summary>
        public TimesheetPartModel CreateEmptyPart(DateTime selectedMonthFirstDay, TimesheetModel timesheet)
        {
            return new TimesheetPartModel
            {
                MonthFirstDay = selectedMonthFirstDay,
                IsPrepared = false,
                Timesheet = timesheet
            };
        }

        private IEnumerable<DateTime> GetPeriodDays(DateTime selectedMonthFirstDay)
        {
            var periodConfig = _timesheetSettlementPeriodConfiguration.GetPeriodConfigurationForDate(selectedMonthFirstDay);
            return GetListFromPeriod(periodConfig.PeriodStartDate, periodConfig.PeriodEndDate);
        }

        /// <summary>
        /// Lazily yields dates one month apart, starting at from and including to. AddMonths clamps
        /// to the month's last day, so a start on 31 Jan gives 28 or 29 Feb, and every later step
        /// keeps that smaller day.
        /// </summary>
        private IEnumerable<DateTime> GetListFromPeriod(DateTime from, DateTime to)
        {
            DateTime date = from;
            while (date <= to)
            {
                yield return date;
                date = date.AddMonths(1);
            }
        }
    }
}
