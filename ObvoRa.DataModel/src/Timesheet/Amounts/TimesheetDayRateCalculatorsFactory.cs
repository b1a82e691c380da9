/*
 * Chooses the day-rate calculator for one timesheet day: sick-leave day types first, then leave
 * day types, and the standard calculator for every other day type.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetDayRateCalculatorsFactory
    {
        public static ITimesheetDayRateCalculator GetCalculator(DriverDayType dayType
            , TimesheetPartModel timesheetPart
            , TimesheetConfiguration configuration
            , IDriverContractReaderModel contractReader)
        {
            // Sick leave is tested before leave, so a day type that both checks accept gets the
            // sick-leave calculator.
            if (TimesheetSickLeaveDayRateCalculator.IsSickDayType(dayType))
                return new TimesheetSickLeaveDayRateCalculator(configuration);


            if (TimesheetLeaveDayRateCalculator.IsLeaveDayType(dayType))
                return new TimesheetLeaveDayRateCalculator(configuration);

            return new TimesheetStandardDayRateCalculator(timesheetPart, contractReader);
        }
    }
}
