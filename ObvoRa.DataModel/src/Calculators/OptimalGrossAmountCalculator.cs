/*
 * Finds how much reward can be added to a driver's timesheet part before the gross amount subject
 * to ZUS exceeds the average pay. It returns that extra amount, or zero if the part is already
 * over. Calculate checks the current payroll model, then runs a digit-by-digit search on a copy of
 * the part, with one pass per step size from 1000 down to 0.01. Each pass calls
 * GetPredictedAdditionForSteps, which keeps raising a single fixed reward rate through
 * GetZusGrossAmountForStep. That method rebuilds the part's amounts, lump-sum settlement and
 * payroll model for every trial amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Calculators
{
    public class OptimalGrossAmountCalculator
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly IViolationRetriever _violationRetriever;
        private readonly ITimesheetDriverConfigurationModel _timesheetConfiguration;
        private readonly IForeignAmountsConfigurationCache _foreignAmountsConfigurationCache;
        private readonly MonthPayrollCalculator _payrollCalculator;
        private readonly bool _payDecemberInJanuary;
        /// <summary>
        /// Both fields are set on each Calculate call before the search. GetZusGrossAmountForStep
        /// uses them, so the helpers depend on Calculate having run.
        /// </summary>
        private DriverContractReaderModel _contractReader;
        private CountriesDictionary _countriesDictionary;

        public OptimalGrossAmountCalculator(IModelCreator modelCreator,
            IUnitOfWorkFactory unitOfWorkFactory,
            ITimesheetDriverConfigurationModel configurationModel,
            IActivitiesLoader activitiesLoader,
            IDriverPlacesLoader driverPlacesLoader,
            IViolationRetriever violationRetriever)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _timesheetConfiguration = configurationModel;
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;
            _violationRetriever = violationRetriever;
            _foreignAmountsConfigurationCache = _modelCreator.Create<ForeignAmountsConfigurationCache>();
            // Read once at construction and passed to every payroll computation.
            _payDecemberInJanuary = _modelCreator.Create<PayDecemberTimesheetInJanuaryConfiguration>().Value;
            // The payroll calculator gets an empty lump-sum settlement, while each trial builds
            // its own settlement in GetZusGrossAmountForStep.
            var emptySettlement = new LumpSumSettlementModel(_unitOfWorkFactory, modelCreator, new List<TimesheetModel>());
            _payrollCalculator = new MonthPayrollCalculator(_modelCreator, _timesheetConfiguration.Configuration, emptySettlement);
        }

        public decimal Calculate(Driver driver, TimesheetPartModel timesheetPart)
        {
            var monthPayrollModel = _payrollCalculator.GetModelForPart(
                driver,
                timesheetPart,
                _payDecemberInJanuary,
                timesheetPart.ForeignTripsAmount ?? 0.0M,
                timesheetPart.EuropePartsSum ?? 0.0M,
                timesheetPart.EuropePartsPitSum ?? 0.0M,
                timesheetPart.PolishTripsAmount ?? 0.0M,
                timesheetPart.TripCosts);

            // The part is already above the average pay, so no reward fits and the result is zero.
            if (monthPayrollModel.GrossAmountsForZus > monthPayrollModel.AveragePay)
            {
                return 0.0M;
            }

            _contractReader = _modelCreator.Create<DriverContractReaderModel, Driver>(driver);
            _countriesDictionary = new CountriesDictionary(_unitOfWorkFactory);
            // Changes are made on the copy. bonus holds the total found so far across all passes.
            var modelToChange = timesheetPart.Copy();
            var bonus = 0.0M;

            // The steps are 1000, 100, 10, 1, 0.1 and 0.01, so there are six passes. Each pass
            // adds the largest multiple of its step that keeps the ZUS gross within average pay,
            // given the total so far. For example, if the limit is reached at a reward of 2345.67
            // and gross rises with the reward, the passes add 2000, 300, 40, 5, 0.6 and 0.07.
            for (var i = 1000.0M; i >= 0.01M; i /= 10.0M)
            {
                bonus += GetPredictedAdditionForSteps(driver, i, modelToChange, bonus, monthPayrollModel.AveragePay);
            }

            return bonus;
        }

        private decimal GetPredictedAdditionForSteps(Driver driver, decimal step, TimesheetPartModel timesheetPart, decimal calculatedBonus, decimal averagePay)
        {
            var bonus = 0.0M;
            // Gets the reward component on the last part amount, creating it with a single zero
            // fixed hourly rate if the part has none. Last throws when PartAmounts is empty.
            var rewardComponent = timesheetPart.PartAmounts.Last().AllAdditionalAmounts.GetOrCreateAmountsForEvent<TimesheetRewardAmountComponent>(
                () => new TimesheetRewardAmountComponent(new List<ITimesheetRate>
                {
                    new TimesheetFixedRate(0.0M, true)
                }, TimesheetAmountCalculationUnitType.Hour, TimeSpan.Zero));
            // The first trial uses only the total found in earlier passes.
            var zusGrossAmount = GetZusGrossAmountForStep(driver, bonus, timesheetPart, calculatedBonus, rewardComponent);
            while (zusGrossAmount <= averagePay)
            {
                bonus += step;
                zusGrossAmount = GetZusGrossAmountForStep(driver, bonus, timesheetPart, calculatedBonus, rewardComponent);
            }

            // bonus is still zero when the earlier total alone already exceeds the limit.
            // Otherwise one step is taken back, to the last amount that kept the gross within
            // average pay.
            if (zusGrossAmount == averagePay || bonus == 0.0M)
            {
                return bonus;
            }

            return bonus - step;
        }

        private decimal GetZusGrossAmountForStep(Driver driver, decimal bonus, TimesheetPartModel timesheetPart, decimal calculatedBonus, TimesheetRewardAmountComponent rewardComponent)
        {
            // The trial amount replaces any earlier rate, so the component carries one fixed rate
            // equal to the earlier total plus this pass's bonus.
            rewardComponent.Rates.ClearRates();
            rewardComponent.Rates.AddRate(new TimesheetFixedRate(calculatedBonus + bonus, true));
            timesheetPart.PartAmounts.Last().RefreshMinimalRate();
            // A fresh foreign-work calculator with a new quarter exchange rate model fills the
            // bonus component from the updated rates.
            var foreignAmountsCalculator = new TimesheetForeignCountriesWorkAmountsCalculator(_unitOfWorkFactory, _modelCreator, _contractReader, _violationRetriever, _activitiesLoader, _driverPlacesLoader, _countriesDictionary, new QuarterExchangeRateModel(_unitOfWorkFactory), _timesheetConfiguration.Configuration);
            foreignAmountsCalculator.CreateAndFillBonusComponent(timesheetPart);
            // The settlement is initialised for the part, then the lump sum is settled, the EU
            // work amount to pay is refreshed and the settlement is cleared. All of this happens
            // before the payroll model is rebuilt from the part's refreshed amounts.
            var settlement = new LumpSumSettlementModel(_unitOfWorkFactory, _modelCreator, new List<TimesheetModel>());
            timesheetPart.ReloadRates(driver, settlement, _timesheetConfiguration.Configuration);
            settlement.InitModelForTimesheet(driver, timesheetPart, _timesheetConfiguration.Configuration.ShowAmountsCoveredByLumpsum);
            timesheetPart.SettleLumpSum(driver, settlement, _timesheetConfiguration.Configuration.EuWorkAdditionalPaymentSplitProportionally, _timesheetConfiguration.Configuration);
            timesheetPart.RefreshEuWorkToPayAmountComponent(driver, settlement, _timesheetConfiguration.Configuration);
            timesheetPart.ClearLumpSumSettlement(driver, settlement, _timesheetConfiguration.Configuration);
            var monthPayrollModel = _payrollCalculator.GetModelForPart(
                driver,
                timesheetPart,
                _payDecemberInJanuary,
                timesheetPart.ForeignTripsAmount ?? 0.0M,
                timesheetPart.EuropePartsSum ?? 0.0M,
                timesheetPart.EuropePartsPitSum ?? 0.0M,
                timesheetPart.PolishTripsAmount ?? 0.0M,
                timesheetPart.TripCosts);
            // The search uses only the ZUS gross from this model.
            return monthPayrollModel.GrossAmountsForZus;
        }
    }
}
