/*
 * Loads the current driver's timesheet day settings for one calendar month and converts each
 * stored entry into a model object, passing the factory along to the conversion.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Storage
{
    public class TimesheetDaySettingsStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly Driver _driver;

        public TimesheetDaySettingsStorage(IUnitOfWork unitOfWork, IUnitOfWorkFactory unitOfWorkFactory, Driver driver)
        {
            // Only the unit of work is checked here; the factory and driver are stored as given.
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
            _unitOfWorkFactory = unitOfWorkFactory;
            _driver = driver;
        }

        public List<TimesheetExtendedDaySettings> LoadTimesheetDaysForMonth(DateTime dayInMonth)
        {
            // Both bounds fall at midnight, so the range covers day 1 through the month's last
            // day, e.g. 29 for February in a leap year.
            var firstDayInMonth = new DateTime(dayInMonth.Year, dayInMonth.Month, 1);
            var lastDayInMonth = new DateTime(dayInMonth.Year, dayInMonth.Month, DateTime.DaysInMonth(dayInMonth.Year, dayInMonth.Month));

            // The relations are included so the driver filter can reach the timesheet, and the
            // first ToList runs the query before ConvertToModel is applied in memory.
            return _unitOfWork.TimesheetDaySettingsRepository
                .IncludeRelation(x => x.TimesheetPartEntity)
                .IncludeRelation(x => x.TimesheetPartEntity.TimesheetEntity)
                .Find(x => x.EventDay >= firstDayInMonth && x.EventDay <= lastDayInMonth && x.TimesheetPartEntity.TimesheetEntity.DriverEntityId == _driver.DriverId.Value)
                .ToList()
                .Select(x => x.ConvertToModel(_unitOfWorkFactory))
                .ToList();
        }
    }
}
