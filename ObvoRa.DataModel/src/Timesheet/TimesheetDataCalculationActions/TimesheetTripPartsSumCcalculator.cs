/*
 * Copies the payroll model's trip sums for the driver onto each timesheet part: Polish trips,
 * Europe parts and their PIT sum, and foreign trip parts. Trip costs are copied as well, unless
 * the part is flagged as having modified trip costs, in which case its own value is kept.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetTripPartsSumCcalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IMonthPayrollModel _monthPayrollModel;
        private readonly Driver _driver;

        public TimesheetTripPartsSumCcalculator(IMonthPayrollModel monthPayrollModel, Driver driver)
        {
            _monthPayrollModel = monthPayrollModel;
            _driver = driver;
        }

        /// <summary>
        /// Runs once per part rather than once per day.
        /// </summary>
        protected override void ProcessPart(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var model = _monthPayrollModel.GetModelForPart(_driver, timesheetPart);
            timesheetPart.PolishTripsAmount = model.PolishTripsSum;
            timesheetPart.EuropePartsSum = model.EuropePartsSum;
            timesheetPart.EuropePartsPitSum = model.EuropePartPitSum;
            timesheetPart.ForeignTripsAmount = model.TripPartsSum;
            if (!timesheetPart.IsTripCostsModified)
                timesheetPart.TripCosts = model.TripCosts;
        }
    }
}
