/*
 * Sets a timesheet part's laundry addition and medical insurance deduction from the driver's
 * contracts. BeforeProcessing zeroes both amounts, then looks at the contracts active in the
 * part's month. The monthly laundry addition comes from TimesheetDeductionReducer, and the
 * deduction from the first contract with it enabled. ProcessDay then adds the daily laundry amount
 * for each qualifying day on top of what BeforeProcessing left in AdditionAmount.
 */
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetAdditionDeductionCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReaderModel;

        public TimesheetAdditionDeductionCalculator(IDriverContractReaderModel contractReaderModel)
        {
            _contractReaderModel = contractReaderModel;
        }

        protected override void BeforeProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // Reset first so a repeated run does not build on earlier totals; with no contracts in
            // the month both amounts stay zero.
            timesheetPart.AdditionAmount = 0.0m;
            timesheetPart.DeductionAmount = 0.0m;
            var driverContractModels = _contractReaderModel.FindActiveContracts(timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.ToMonthLastDay());
            if (!driverContractModels.Any()) return;
            // For a monthly laundry addition, only the first matching contract counts, reduced
            // over the whole month.
            if (driverContractModels.Any(x => x.IsAdditionForLaundryEnabled && x.AdditionForLaundryType == DataAccess.Entities.DriverContractEntity.AdditionType.Month))
            {
                var driverContractModel = driverContractModels.First(x => x.IsAdditionForLaundryEnabled && x.AdditionForLaundryType == DataAccess.Entities.DriverContractEntity.AdditionType.Month);
                TimesheetDeductionReducer reducer = new TimesheetDeductionReducer(configuration);
                // Replaces, rather than adds to, the zero set above; ProcessDay's daily additions
                // are then added to this value.
                timesheetPart.AdditionAmount = reducer.GetReducedDeductionForContract(driverContractModel.AdditionForLaundry, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.ToMonthLastDay(), timesheetPart, driverContractModel);
            }
            if (driverContractModels.Any((x => x.IsDeductionForMedicalInsuranceEnabled)))
            {
                // A flat amount taken from the first enabled contract in the order returned, not
                // summed: with contracts of 30 and 40 enabled, the deduction is 30.
                timesheetPart.DeductionAmount = driverContractModels.First(x => x.IsDeductionForMedicalInsuranceEnabled).DeductionForMedicalInsurance;
            }
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetConfiguration configuration)
        {
            // Each day uses the contract active on that date, which may differ from the month's
            // first matching contract.
            var driverContractModel = _contractReaderModel.FindActiveContract(dayData.DayDate);
            if (driverContractModel == null) return;
            // The daily laundry addition is added once per working day or returned-overtime
            // day, using the contract active on that day. With two such days at 5.00 each, the
            // month total grows by 10.00.
            if (dayData.DayType.IsWorkingDayType() || dayData.DayType.IsDayWithReturnedOverhours())
            {
                if (driverContractModel.IsAdditionForLaundryEnabled && driverContractModel.AdditionForLaundryType == DataAccess.Entities.DriverContractEntity.AdditionType.Day)
                    timesheetPart.AdditionAmount = (timesheetPart.AdditionAmount ?? 0.0m) + driverContractModel.AdditionForLaundry;
            }
        }
    }
}
