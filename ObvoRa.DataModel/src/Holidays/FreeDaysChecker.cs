/*
 * Decides whether a date is a non-working day by asking the shared holiday checker first and then
 * a weekly free-day check. The weekly checker is built from either a model creator or a timesheet
 * configuration, depending on the constructor.
 */
using System;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Holidays
{
    public class FreeDaysChecker
    {
        private readonly WeekFreeDayChecker _weekFreeDayChecker;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public FreeDaysChecker(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _weekFreeDayChecker = new WeekFreeDayChecker(modelCreator);
            _unitOfWorkFactory = unitOfWorkFactory;
        }
        /// <summary>
        /// This constructor leaves _unitOfWorkFactory null, and IsFreeDay passes that value to
        /// HolidayChecker.GetInstance.
        /// </summary>
        public FreeDaysChecker(TimesheetConfiguration timesheetConfiguration)
        {
            _weekFreeDayChecker = new WeekFreeDayChecker(timesheetConfiguration);
        }

        public bool IsWeekAdditionalFreeDay(DateTime date)
        {
            // The extreme DateTime values return false without consulting the weekly checker.
            if (date == DateTime.MinValue || date == DateTime.MaxValue)
            {
                return false;
            }
            return _weekFreeDayChecker.IsHoliday(date);
        }

        public bool IsFreeDay(DateTime date)
        {
            if (date == DateTime.MinValue || date == DateTime.MaxValue)
            {
                return false;
            }

            // A holiday answer wins; only otherwise does the weekly free-day rule decide.
            if (HolidayChecker.GetInstance(_unitOfWorkFactory).IsHoliday(date))
            {
                return true;
            }

            return _weekFreeDayChecker.IsHoliday(date);
        }
    }
}
