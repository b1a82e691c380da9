/*
 * Checks a batch of days that are to take one new day type against a Sunday-run rule and a holiday
 * rule. It splits the batch into accepted days and error messages. Verifiers are reinitialised on
 * each call, and every day that passes is reported to all of them before the next day is checked,
 * so the result depends on the order of the input list.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Verifiers;
using ObvoRa.DataAccess;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Verifiers
{
    public class TimesheetDayTypesVerifier
    {
        public class DayTypeVerificationResult
        {
            public List<TimesheetDaySettings> DaysToChange { get; set; }
            public List<string> Errors { get; set; }
        }

        private readonly List<IDayTypeChangeVerifier> _verifiers;

        public TimesheetDayTypesVerifier(IUnitOfWorkFactory unitOfWorkFactory, TimesheetModel timesheet, Driver driver)
        {
			_verifiers = new List<IDayTypeChangeVerifier>()
			{
				new SundayWorkingTimeVerifier(unitOfWorkFactory, timesheet, driver),
				new FreeDayForHolidayVerifier(timesheet, unitOfWorkFactory)
			};
		}

        public DayTypeVerificationResult VerifyNewDaysType(List<TimesheetDaySettings> daysToChange, DriverDayType newDayType)
        {
            var result = new DayTypeVerificationResult()
            {
                DaysToChange = new List<TimesheetDaySettings>(),
                Errors = new List<string>(),
            };

            _verifiers.ForEach(x => x.InitVerifier());

            foreach (var day in daysToChange)
            {
                // ToList runs every verifier for the day, so all failure messages are gathered,
                // not just the first one.
                var verificationResults = _verifiers.Select(x => x.CanChangeDayType(day.DayDate, newDayType)).ToList();

                if (verificationResults.Any(x => x.CanChangeDayType == false))
                {
                    result.Errors.AddRange(verificationResults.Where(x => x.CanChangeDayType == false).Select(x => x.VerificationResultMessage));
                    continue;
                }

                // Marking the accepted day lets later days in this batch count it; the Sunday
                // verifier then treats it as a working Sunday.
                _verifiers.ForEach(x => x.SetPotencialChangeDay(day.DayDate, newDayType));
                result.DaysToChange.Add(day);
            }

            return result;
        }
    }
}
