/*
 * Produces a period-specific copy of a contract's additional rates. The copy is made with flags
 * for absence-covered periods, then prorated by working days in the period over working days in
 * the month. For prepared timesheet parts, it is then passed through the leave and sick-leave
 * reducers, which change it in place. The contract's own rates are read, not modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Models.Timesheet;


namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetAdditionalRatesReducer
    {
        private readonly TimesheetWorkingHours _workingHoursCalculator;
        private readonly TimesheetConfiguration _configuration;
        /// <summary>
        /// The leave reducer runs before the sick-leave reducer, and both act on the same object,
        /// so the second sees the first one's results.
        /// </summary>
        private readonly List<ITimesheetAdditionalRatesReducer> _rateReducers = new List<ITimesheetAdditionalRatesReducer>();

        public TimesheetAdditionalRatesReducer(IDriverContractReaderModel contractReader, ITimesheetDriverConfigurationModel timesheetConfiguration, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _configuration = timesheetConfiguration.Configuration;
            _workingHoursCalculator = new TimesheetWorkingHours(contractReader, unitOfWorkFactory, _configuration);

            _rateReducers.Add(new TimesheetAdditionalRatesLeaveDayReducer(_configuration));
            _rateReducers.Add(new TimesheetAdditionalRatesSickLeaveDayReducer(_configuration));
        }

        public DriverAdditionalRates GetReducedAdditionalRatesForContract(DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract)
        {
            // The flag is true only when reductions are allowed, the part has days, and every
            // working day in the period is leave or sick leave under the given options. Both flags
            // are passed to Copy.
            var reduceWorkEuRate = !_configuration.DontReduceComponentsOnAbsence &&
                                   timesheetPart.TimesheetPartDays.Any() &&
                                   _workingHoursCalculator.IsAllWorkingDaysWithLeavesOrSickLeaves(
                                       periodStartDate, periodEndDate, timesheetPart, false, contract.AdditionalRatesOptions);

            var reduceLumpSum = !_configuration.DontReduceComponentsOnAbsence &&
                                timesheetPart.TimesheetPartDays.Any() &&
                                _workingHoursCalculator.IsAllWorkingDaysWithLeavesOrSickLeaves(
                                       periodStartDate, periodEndDate, timesheetPart, false, contract.LumpSumOptions);

            var clonedRates = contract.AdditionalRates.Copy(reduceWorkEuRate, reduceLumpSum);

            // When both flags hold, the flagged copy is returned without proration or reducers.
            if (reduceWorkEuRate && reduceLumpSum) return clonedRates;

            var ratesReducedForPeriod = GerRatesReducedForPeriod(periodStartDate, periodEndDate, timesheetPart, clonedRates);

            // Unprepared parts get proration only.
            if (!timesheetPart.IsPrepared) return ratesReducedForPeriod;

            foreach (var reducer in _rateReducers)
            {
                reducer.ReduceAdditionalRates(ratesReducedForPeriod, periodStartDate, periodEndDate, timesheetPart, contract);
            }

            return ratesReducedForPeriod;
        }

        public DriverAdditionalRates GerRatesReducedForPeriod(DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverAdditionalRates additinalRates)
        {
            // The month is the one containing periodStartDate. For example, with 21 working days
            // in the month and 7 in the period, the rates are copied with factor 7/21, about
            // 0.3333.
            var workingDaysInMonth = _workingHoursCalculator.GetWorkingDays(new DateTime(periodStartDate.Year, periodStartDate.Month, 1),
                new DateTime(periodStartDate.Year, periodStartDate.Month, DateTime.DaysInMonth(periodStartDate.Year, periodStartDate.Month)), timesheetPart.TimesheetPartDays);

            var workingDaysInPeriod = _workingHoursCalculator.GetWorkingDays(periodStartDate, periodEndDate, timesheetPart.TimesheetPartDays);
            // A negative period count is clamped to zero, so the factor is never negative.
            if (workingDaysInPeriod < 0)
            {
                workingDaysInPeriod = 0;
            }

            // A month without working days gives factor 0, which also avoids dividing by zero.
            if (workingDaysInMonth == 0)
                return additinalRates.Copy(0.0m);

            return additinalRates.Copy((decimal) workingDaysInPeriod / (decimal) workingDaysInMonth);
        }

    }
}
