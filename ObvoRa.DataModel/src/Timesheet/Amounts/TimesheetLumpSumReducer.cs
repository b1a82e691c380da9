/*
 * Produces the lump-sum rates a contract earns for a settlement period. The contract's rates are
 * first prorated by the working days in the period against the working days in the whole month.
 * The prorated copy then passes through the leave reducer and then the sick-leave reducer, each of
 * which lowers it in place. When every working day in the period is a leave or sick leave, the
 * method returns Copy(0.0m) at once, unless absence reduction is disabled.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Extensions;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetLumpSumReducer
    {
        private readonly TimesheetWorkingHours _workingHoursCalculator;
        private readonly TimesheetConfiguration _configuration;
        private readonly List<ITimesheetLumpSumRateReducer> _rateReducers = new List<ITimesheetLumpSumRateReducer>();

        public TimesheetLumpSumReducer(IDriverContractReaderModel contractReader, DataModel.Models.Timesheet.ITimesheetDriverConfigurationModel timesheetConfiguration, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _configuration = timesheetConfiguration.Configuration;
            _workingHoursCalculator = new TimesheetWorkingHours(contractReader, unitOfWorkFactory, _configuration);

            // Leave reduction runs before sick-leave reduction, and both act on the same prorated
            // object.
            _rateReducers.Add(new TimesheetLumpSumLeaveDayReducer(_configuration));
            _rateReducers.Add(new TimesheetLumpSumSickLeaveDayReducer(_configuration));
        }

        public DriverLumpSumRates GetReducedLumpSumForContract(DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract)
        {
            if (!_configuration.DontReduceComponentsOnAbsence
                && _workingHoursCalculator.IsAllWorkingDaysWithLeavesOrSickLeaves(periodStartDate, periodEndDate, timesheetPart, false, contract.LumpSumOptions))
            {
                return contract.LumpSumRates.Copy(0.0m);
            }

            var rates = GerRatesReducedForPeriod(periodStartDate, periodEndDate, timesheetPart, contract.LumpSumRates);

            foreach (var rateReducer in _rateReducers)
            {
                rateReducer.ReduceLumpSumRate(rates, periodStartDate, periodEndDate, timesheetPart, contract);
            }

            return rates;
        }

        public DriverLumpSumRates GerRatesReducedForPeriod(DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverLumpSumRates rates)
        {
            if (rates == null)
                return null;

            // The month bounds come from periodStartDate alone, so a period that crosses into the
            // next month is still measured against the start month.
            int allDaysInMonth = _workingHoursCalculator.GetWorkingDays(
                new DateTime(periodStartDate.Year, periodStartDate.Month, 1),
                new DateTime(periodStartDate.Year, periodStartDate.Month, DateTime.DaysInMonth(periodStartDate.Year, periodStartDate.Month)),
                timesheetPart.TimesheetPartDays);

            int periodDays = _workingHoursCalculator.GetWorkingDays(periodStartDate, periodEndDate, timesheetPart.TimesheetPartDays);

            // A negative working-day count is treated as zero.
            if (periodDays < 0)
                periodDays = 0;

            // A month with no working days yields Copy(0.0m) instead of dividing by zero.
            if (allDaysInMonth == 0)
            {
                return rates.Copy(0.0m);
            }

            // For example, 10 working days out of 20 in the month copies the rates with a factor
            // of 0.5.
            return rates.Copy((decimal)periodDays / allDaysInMonth);
        }
    }
}
