/*
 * Holds one driver and the services needed to compute timesheet amounts. On each CalculateAmounts
 * call it builds a new TimesheetAmountsCalculator from those services and the driver, then
 * forwards the timesheet, configuration, month payroll model, activities and already calculated
 * parts to it. No calculator state carries over between calls, and when no driver was supplied
 * nothing is computed.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetAmountsGenerator
    {
        private readonly IModelCreator _modelCreator;
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IViolationRetriever violationRetriever;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly ICountriesDictionary _countriesDictionary;
        private readonly IQuarterExchangeRateModel _quarterExchangeRateModel;
        private readonly IMonthPayrollModel _monthPayrollModel;
        private readonly ILicenseVerifierService _licenseVerifierService;
        /// <summary>
        /// May be null; CalculateAmounts checks it before doing any work.
        /// </summary>
        private readonly Driver _timesheetDriver;
        /// <summary>
        /// Passed unchanged to every calculator this generator creates.
        /// </summary>
        private readonly bool _isAmountOptimalizationEnabled;

        public TimesheetAmountsGenerator(Driver timesheetDriver, IModelCreator modelCreator, IDriverContractReaderModel contractReader,
            IUnitOfWorkFactory unitOfWorkFactory, IViolationRetriever violationRetriever, IActivitiesLoader activitiesLoader, IDriverPlacesLoader driverPlacesLoader,
            ICountriesDictionary countriesDictionary, IQuarterExchangeRateModel quarterExchangeRateModel, IMonthPayrollModel monthPayrollModel, ILicenseVerifierService licenseVerifierService, bool isAmountOptimalizationEnabled)
        {
            _modelCreator = modelCreator;
            _timesheetDriver = timesheetDriver;
            _contractReader = contractReader;
            _unitOfWorkFactory = unitOfWorkFactory;
            _driverPlacesLoader = driverPlacesLoader;
			_countriesDictionary = countriesDictionary;
			_quarterExchangeRateModel = quarterExchangeRateModel;
            _monthPayrollModel = monthPayrollModel;
            _licenseVerifierService = licenseVerifierService;
            this.violationRetriever = violationRetriever;
            _activitiesLoader = activitiesLoader;
            _isAmountOptimalizationEnabled = isAmountOptimalizationEnabled;
        }

        /// <summary>
        /// Returns without touching the timesheet or the parts when the driver is null, so callers
        /// cannot tell a skipped run from a run that changed nothing.
        /// </summary>
        public void CalculateAmounts(TimesheetModel timesheet, TimesheetConfiguration configuration, List<DriverActivity> activitiesInPeriod, List<TimesheetPartModel> calculatedParts)
        {
            if (_timesheetDriver == null)
            {
                return;
            }
            var amountsCalculator = new TimesheetAmountsCalculator(_modelCreator, _unitOfWorkFactory, violationRetriever, _activitiesLoader, _driverPlacesLoader, _countriesDictionary, _quarterExchangeRateModel, _licenseVerifierService, _timesheetDriver, _isAmountOptimalizationEnabled);
            // The month payroll model reaches the calculator as a call argument rather than
            // through its constructor, unlike the other services.
            amountsCalculator.CalculateAmounts(timesheet, configuration, _monthPayrollModel, activitiesInPeriod, calculatedParts);
        }
    }
}
