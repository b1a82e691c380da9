/*
 * Works out the netto amount, bonus and amount to pay for one or more monthly parts of a driver's
 * timesheet, changing each part in place. Calculate picks either every month of the period or only
 * the active part, depending on the configuration. Without the TimesheetBonusMode license it only
 * copies gross amounts from the month payroll. With the license, each part gets an expected netto
 * rate, a list of earlier months of the same year period, a netto component from the salary
 * calculator, and a bonus from a gross-salary or optimal-gross calculator.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Calculators;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.License;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetNettoAmountsCalculator
    {
        private readonly ILicenseVerifierService _licenseVerifierService;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly IViolationRetriever _violationRetriever;
        /// <summary>
        /// When true, parts whose netto rate is zero or negative get a bonus from
        /// OptimalGrossAmountCalculator instead of keeping a null bonus.
        /// </summary>
        private readonly bool _isAmountOptimalizationEnabled;

        public TimesheetNettoAmountsCalculator(ILicenseVerifierService licenseVerifierService, IUnitOfWorkFactory unitOfWorkFactory,
            IModelCreator modelCreator, IActivitiesLoader activitiesLoader, IDriverPlacesLoader driverPlacesLoader,
            IViolationRetriever violationRetriever,
            bool isAmountOptimalizationEnabled)
        {
            _licenseVerifierService = licenseVerifierService;
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;
            _violationRetriever = violationRetriever;
            _isAmountOptimalizationEnabled = isAmountOptimalizationEnabled;
        }

        public void Calculate(TimesheetModel timesheet, List<TimesheetPartModel> previousCalculatedParts, TimesheetDriverConfigurationModel configurationModel, IMonthPayrollModel monthPayrollModel)
        {
            var driver = timesheet.Driver;
            // Without the bonus-mode license only AmountToPay is set, and the netto, bonus and
            // Polish trips fields of the parts are left untouched.
            if (!_licenseVerifierService.CheckLicense(ProductFeature.TimesheetBonusMode))
            {
                foreach (var part in GetPartsToCalculate(timesheet, configurationModel.Configuration))
                {
                    var monthPayroll = monthPayrollModel.GetModelForPart(driver, part);
                    part.AmountToPay = monthPayroll.GrossAmounts;
                }
                return;
            }

            // One contract reader is built per call and shared by every part's calculators.
            var contractReaderModel = _modelCreator.Create<DriverContractReaderModel, Containers.Driver.Driver>(driver);
            foreach (var part in GetPartsToCalculate(timesheet, configurationModel.Configuration))
            {
                var monthPayroll = monthPayrollModel.GetModelForPart(driver, part);

                // Both bonus calculators are created per part, and the gross one is tied to the
                // part's MonthFirstDay.
                var grossSalaryCarlculator = new GrossSalaryCarlculator(part.MonthFirstDay, monthPayrollModel, contractReaderModel, _modelCreator, _unitOfWorkFactory, configurationModel, _activitiesLoader, _driverPlacesLoader, _violationRetriever);
                var optimalGrossSalaryCarlculator = new OptimalGrossAmountCalculator(_modelCreator, _unitOfWorkFactory, configurationModel, _activitiesLoader, _driverPlacesLoader, _violationRetriever);
                // For a part the user edited, this returns the part's own ExpectedNettoAmount, so
                // writing it back only turns a null into 0.
                var nettoRate = GetNettoRateForPart(driver, part, contractReaderModel);
                part.ExpectedNettoAmount = nettoRate;
                // Earlier months of the year period, which the netto and gross calculators below
                // both use.
                var previousCalculatedPartsFiltered = GetAmountForPreviousMonths(driver, part, previousCalculatedParts);
                part.NettoAmountComponent = SalaryCalculatorFactory
                    .CreateCalculator(part.MonthFirstDay, monthPayrollModel, contractReaderModel, configurationModel.Configuration.PpkConfiguration, _modelCreator)
                    .Calculate(driver, part, previousCalculatedPartsFiltered);
                part.PolishTripsAmount = monthPayroll.PolishTripsSum;
                // Runs only after NettoAmountComponent and PolishTripsAmount are assigned, so the
                // refreshed final amount takes both of them into account.
                part.RefreshFinalNettoAmount();

                // A bonus is computed only from a positive rate. For example, a rate of 0 leaves
                // the bonus null unless the optimisation branch below replaces it.
                part.CalculatedBonus = nettoRate > 0.0M
                    ? grossSalaryCarlculator.Calculate(timesheet.Driver, part, nettoRate, previousCalculatedPartsFiltered)
                    : null;

                if (nettoRate <= 0.0M && _isAmountOptimalizationEnabled)
                {
                    part.CalculatedBonus = optimalGrossSalaryCarlculator.Calculate(timesheet.Driver, part);
                }

                part.AmountToPay = monthPayroll.GrossAmounts;
            }
        }

        /// <summary>
        /// User-edited parts keep the amount that was entered, and a missing value counts as 0.
        /// Other parts read the expected netto from the contract through
        /// TimesheetExpectedNettoModel.
        /// </summary>
        private decimal GetNettoRateForPart(Containers.Driver.Driver driver, TimesheetPartModel timesheetPart, DriverContractReaderModel contractReaderModel)
        {
            if (timesheetPart.IsNettoAmountModifiedByUser)
            {
                return timesheetPart.ExpectedNettoAmount ?? 0.0M;
            }

            var expectedNettoReader = new TimesheetExpectedNettoModel(_unitOfWorkFactory, contractReaderModel, _activitiesLoader);
            return expectedNettoReader.GetExpectedNettoForPart(driver, timesheetPart);
        }

        /// <summary>
        /// Decides how many parts are recalculated: every part of the timesheet, or a one-item list
        /// with the active part.
        /// </summary>
        private List<TimesheetPartModel> GetPartsToCalculate(TimesheetModel timesheetModel, Timesheet.Configuration.TimesheetConfiguration configuration)
        {
            if (configuration.CalculateAllMonthsForPeriod)
            {
                return timesheetModel.TimesheetParts.ToList();
            }

            return new List<TimesheetPartModel> { timesheetModel.ActiveTimesheetPart };
        }

        /// <summary>
        /// Returns the stored netto amounts from the start of the part's year period up to the day
        /// before its month. Any month that is also in previousCalculatedParts is replaced by that
        /// recalculated part. For example, for a March part in a period starting in January, it
        /// returns January and February, and if February was recalculated earlier in the same run,
        /// that object is used.
        /// </summary>
        private List<TimesheetPartModel> GetAmountForPreviousMonths(Containers.Driver.Driver driver, TimesheetPartModel timesheetPart, List<TimesheetPartModel> previousCalculatedParts)
        {
            var parts = new List<TimesheetPartModel>();

            // The start date of the year period depends on the setting that pays the December
            // timesheet in January.
            var payDecemberTimesheetInJanuaryConfiguration = _modelCreator.Create<PayDecemberTimesheetInJanuaryConfiguration, ConfigurationName>();
            var payDecemberTimesheetInJanuary = payDecemberTimesheetInJanuaryConfiguration.Value;

            var periodStartDate = timesheetPart.GetYearPeriod(payDecemberTimesheetInJanuary).YearStartDate;
            // The day before the part's first day, for example 1 March becomes the last day of
            // February, so the part's own month is left out.
            var previousMonthLastDay = timesheetPart.MonthFirstDay.AddDays(-1);
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new TimesheetStorage(unitOfWork, _unitOfWorkFactory, _modelCreator, driver);
                var partNettoAmounts = storage.LoadTimesheetPartNettoAmounts(periodStartDate, previousMonthLastDay);
                foreach (var part in partNettoAmounts)
                {
                    // Months are matched only by MonthFirstDay; if there are duplicates, the first
                    // one wins.
                    var recalculatedTimesheetPart = previousCalculatedParts.FirstOrDefault(x => x.MonthFirstDay == part.MonthFirstDay);
                    if (recalculatedTimesheetPart != null)
                    {
                        parts.Add(recalculatedTimesheetPart);
                        continue;
                    }

                    parts.Add(part);
                }
            }

            return parts;
        }
    }
}
