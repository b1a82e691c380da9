/*
 * Blocks setting a day to Wn, Wx or Ws when that day is a Sunday or a holiday known to
 * HolidayChecker, and lets every other change pass. It keeps no state, so its init and
 * potential-change steps do nothing. Each check depends only on the date and the new type.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Verifiers;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;
using System;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Verifiers
{
    public class FreeDayForHolidayVerifier : IDayTypeChangeVerifier
    {
        private readonly TimesheetModel _timesheet;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

		public FreeDayForHolidayVerifier(TimesheetModel timesheet, IUnitOfWorkFactory unitOfWorkFactory)
		{
			_timesheet = timesheet;
		    _unitOfWorkFactory = unitOfWorkFactory;
		}

		public DayTypeChangeVerificationResult CanChangeDayType(DateTime dayToVerify, DriverDayType newDayType)
		{
			// Types other than Wn, Wx and Ws are outside this rule and always pass.
			if (newDayType != DriverDayType.Wn && newDayType != DriverDayType.Wx && newDayType != DriverDayType.Ws)
			    return new DayTypeChangeVerificationResult()
			    {
			        CanChangeDayType = true,
                };

		    // The Sunday test runs first, so a Sunday is rejected without asking the holiday
		    // checker. The message carries the rejected date in yyyy-MM-dd form.
		    if (dayToVerify.DayOfWeek == DayOfWeek.Sunday || HolidayChecker.GetInstance(_unitOfWorkFactory).IsHoliday(dayToVerify))
			{
			    return new DayTypeChangeVerificationResult()
			    {
			        CanChangeDayType = false,
			        VerificationResultMessage = string.Format(Resources.TimesheetDayTypesVerifier_CantReturnHolidayOnDifferentHoliday,
			            dayToVerify.ToString("yyyy-MM-dd"))
			    };
			}

		    return new DayTypeChangeVerificationResult()
		    {
		        CanChangeDayType = true,
		    };
		}

		/// <summary>
		/// Empty, because this verifier reads no timesheet data up front.
		/// </summary>
		public void InitVerifier()
		{
		}

		public void SetPotencialChangeDay(DateTime potencialChangedDay, DriverDayType newDayType)
		{
		}

		private TimesheetPartModel GetTimesheetPartForDay(DateTime day)
		{
			return _timesheet.TimesheetParts.First(x => x.MonthFirstDay <= day && day <= x.MonthFirstDay.ToMonthLastDay());
		}
	}
}
