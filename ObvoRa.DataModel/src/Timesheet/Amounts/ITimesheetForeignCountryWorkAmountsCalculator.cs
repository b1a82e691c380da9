/*
 * Computes foreign-country work amounts for a timesheet event in one currency over a calculation
 * date range. Initialize takes the work event, a missing-trip-data calculator and an exchange
 * rate. Calculate and CalculateDayDependentValues both write into a TimesheetForeignCountryAmounts
 * object passed in, the latter for one given day. CanProcessAmounts is asked with the last day of
 * a timesheet part.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// Defines service for minimal wages amounts calculation
    /// </summary>
    public interface ITimesheetForeignCountryWorkAmountsCalculator
    {
        DateTime CalculationStartDate { get; }
        DateTime CalculationEndDate { get; }

        bool CanProcessAmounts(DateTime timesheetPartLastDay);

        CurrencyCode GetCurrency();

        void LoadConfiguration();

        void Initialize(ForeignCountryWorkTimeTimesheetEvent workEvent, MissingTripsDataForMinimalWageCalculator missingTripDataCalculator, decimal exchangeRate);

        void Calculate(ForeignCountryWorkTimeTimesheetEvent workEvent, TimesheetForeignCountryAmounts amounts);
        void CalculateDayDependentValues(ForeignCountryWorkTimeTimesheetEvent workEvent, DateTime day, TimesheetForeignCountryAmounts amounts);
    }
}
