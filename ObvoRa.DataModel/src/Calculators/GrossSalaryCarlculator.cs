/*
 * Searches for the gross reward that must be added to a timesheet part so that its final net
 * amount reaches an expected net value. Each trial replaces the rate of a reward component on the
 * part's last amounts with one fixed value and reruns the whole recalculation in
 * GetNettoAmountForStep: foreign work bonus, lump sum settlement, EU work to pay and the net
 * calculation. GetRewardConsumingEuAddition first adds up EU work amounts to pay until they stop
 * changing, then Calculate refines the reward with step sizes shrinking from 1000 to 0.01.
 * Calculate sets _contractReader and _countriesDictionary, which the later steps read, so it must
 * run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Models.Drivers;

namespace ObvoRa.DataModel.Calculators
{
    public class GrossSalaryCarlculator
    {
        /// <summary>
        /// Built by SalaryCalculatorFactory in the constructor and used for the last stage of every
        /// trial in GetNettoAmountForStep.
        /// </summary>
        private readonly INetSalaryCalculator _calculator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly ITimesheetDriverConfigurationModel _timesheetConfiguration;
        private readonly IViolationRetriever _violationRetriever;
        private readonly Timesheet.Amounts.IForeignAmountsConfigurationCache _foreignAmountsConfigurationCache;
        /// <summary>
        /// Set for the given driver at the start of each Calculate call and handed to every foreign
        /// work amounts calculator built in GetNettoAmountForStep; null until Calculate has run
        /// once.
        /// </summary>
        private DriverContractReaderModel _contractReader;
        /// <summary>
        /// Rebuilt on each Calculate call and shared by all trials of that call.
        /// </summary>
        private CountriesDictionary _countriesDictionary;

        public GrossSalaryCarlculator(DateTime monthFirstDay, IMonthPayrollModel monthPayrollModel, IDriverContractReaderModel contractReaderModel, IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory, ITimesheetDriverConfigurationModel configurationModel, IActivitiesLoader activitiesLoader, IDriverPlacesLoader driverPlacesLoader, IViolationRetriever violationRetriever)
        {
            _calculator = SalaryCalculatorFactory.CreateCalculator(monthFirstDay, monthPayrollModel, contractReaderModel, configurationModel.Configuration.PpkConfiguration, modelCreator);
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            _timesheetConfiguration = configurationModel;
            _violationRetriever = violationRetriever;
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;
            // Queried in GetEuWorkToPay to decide which countries' amounts to pay count toward the
            // EU addition.
            _foreignAmountsConfigurationCache = _modelCreator.Create<ForeignAmountsConfigurationCache>();
        }

        /// <summary>
        /// Returns null when no expected net is given. Otherwise it returns the EU addition plus
        /// the refined search result, or just the EU addition when the refined value misses the
        /// expected net by more than MaxNettoDifference.
        /// </summary>
        public decimal? Calculate(Driver driver, TimesheetPartModel timesheetPart, decimal? expectedNetto, List<TimesheetPartModel> previousMonths)
        {
            if (!expectedNetto.HasValue)
            {
                return null;
            }

            _contractReader = _modelCreator.Create<DriverContractReaderModel, Driver>(driver);
            _countriesDictionary = new CountriesDictionary(_unitOfWorkFactory);
            // All trials write rates into the copy and recompute it; the passed timesheetPart is
            // not handed to any later call.
            var timesheetPartCopy = timesheetPart.Copy();
            // The reward component on the last part amounts, created with a zero fixed hourly rate
            // when it is absent; the private methods look it up with the same call.
            var hoursReward = timesheetPartCopy.PartAmounts.Last().AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetRewardAmountComponent(new List<ITimesheetRate> { new TimesheetFixedRate(0m, true, 2) }, TimesheetAmountCalculationUnitType.Hours, TimeSpan.Zero));

            var euConsumingAddition = this.GetRewardConsumingEuAddition(driver, timesheetPartCopy, expectedNetto, previousMonths);
            var predictedReward = euConsumingAddition;

            // Six passes with steps 1000, 100, 10, 1, 0.1 and 0.01. Each pass starts from the sum
            // reached so far and adds the largest multiple of its step whose net stays below the
            // expected value. For example, if adding 100 overshoots but 90 does not, the step-100
            // pass adds 0, the step-10 pass adds 90 and the step-1 pass continues from there.
            for (decimal precision = 1000.0m; precision >= 0.01m; precision = precision / 10.0m)
            {
                var current = predictedReward;
                predictedReward += GetPredictedAdditionForSteps(driver, precision, timesheetPartCopy, current, expectedNetto.Value, previousMonths);
            }

            // This final trial uses the whole predicted reward as bonus with calculatedBonus zero,
            // and it leaves the copy's reward rate at that value. A miss of more than 1.0 makes
            // the EU addition the result.
            if (Math.Abs(this.GetNettoAmountForStep(driver, predictedReward, timesheetPartCopy, 0.0m, hoursReward, previousMonths) - expectedNetto.Value) > MaxNettoDifference)
            {
                predictedReward = euConsumingAddition;
            }

            return predictedReward;
        }

        /// <summary>
        /// Adds EU work amounts to pay into the reward until they drop to zero or repeat. For
        /// example, amounts of 500, then 200, then 0 give rates 500, 700 and 700 and a result of
        /// 700. Amounts of 500 then 500 return 500, because the repeated value is not added.
        /// </summary>
        private decimal GetRewardConsumingEuAddition(Driver driver, TimesheetPartModel timesheetPart, decimal? expectedNetto, List<TimesheetPartModel> previousMonths)
        {
            if (!expectedNetto.HasValue)
            {
                return 0.0m;
            }

            var rewardComponent = timesheetPart.PartAmounts.Last().AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetRewardAmountComponent(new List<ITimesheetRate> { new TimesheetFixedRate(0m, true, 2) }, TimesheetAmountCalculationUnitType.Hours, TimeSpan.Zero));
            // Starts at -1 so that a first amount of zero or more never counts as a repeat.
            var leastFailingEu = -1.0m;
            var returnValue = 0.0m;
            var previous = 0.0m;
            // Recomputes the part with a zero reward so that the first GetEuWorkToPay reads
            // amounts without any reward in them.
            this.GetNettoAmountForStep(driver, 0.0m, timesheetPart, 0.0m, rewardComponent, previousMonths);
            do
            {
                previous = GetEuWorkToPay(driver, timesheetPart);
                // Sets the rate to the sum so far plus the new amount, so the next GetEuWorkToPay
                // sees the effect of this addition.
                this.GetNettoAmountForStep(driver, returnValue, timesheetPart, previous, rewardComponent, previousMonths);
                if (previous == leastFailingEu)
                {
                    return returnValue;
                }

                returnValue += previous;
                leastFailingEu = previous;
            }
            while (previous > 0);

            return returnValue;
        }

        /// <summary>
        /// The loop stops at the first multiple of step whose net, with calculatedBonus added, is
        /// at or above expectedNetto. It then steps back once unless it hit the value exactly. When
        /// zero already reaches the expected net, the result is zero.
        /// </summary>
        private decimal GetPredictedAdditionForSteps(Driver driver, decimal step, TimesheetPartModel timesheetPart, decimal calculatedBonus, decimal expectedNetto, List<TimesheetPartModel> previousMonths)
        {
            decimal current = 0.0m;
            var rewardComponent = timesheetPart.PartAmounts.Last().AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetRewardAmountComponent(new List<ITimesheetRate> { new TimesheetFixedRate(0m, true, 2) }, TimesheetAmountCalculationUnitType.Hours, TimeSpan.Zero));

            var calculatedNetto = this.GetNettoAmountForStep(driver, current, timesheetPart, calculatedBonus, rewardComponent, previousMonths);
            while (calculatedNetto < expectedNetto)
            {
                current += step;
                calculatedNetto = this.GetNettoAmountForStep(driver, current, timesheetPart, calculatedBonus, rewardComponent, previousMonths);
            }

            if (calculatedNetto == expectedNetto || current == 0.0m)
            {
                return current;
            }

            return current - step;
        }

        /// <summary>
        /// Replaces the reward rates with one fixed rate of calculatedBonus plus bonus, recomputes
        /// timesheetPart in place and returns its final net, or zero when that is null. Each call
        /// builds a new foreign work amounts calculator, exchange rate model and lump sum
        /// settlement model, and runs settle, refresh EU work to pay and clear in the same order as
        /// GetEuWorkToPay.
        /// </summary>
        private decimal GetNettoAmountForStep(Driver driver, decimal bonus, TimesheetPartModel timesheetPart, decimal calculatedBonus, TimesheetRewardAmountComponent rewardComponent, List<TimesheetPartModel> previousMonths)
        {
            rewardComponent.Rates.ClearRates();
            rewardComponent.Rates.AddRate(new TimesheetFixedRate((calculatedBonus + bonus), true, 2));
            timesheetPart.PartAmounts.Last().RefreshMinimalRate();
            var foreignWorkAmountsCalculator = new TimesheetForeignCountriesWorkAmountsCalculator(_unitOfWorkFactory, _modelCreator, _contractReader, _violationRetriever, _activitiesLoader, _driverPlacesLoader, _countriesDictionary, new QuarterExchangeRateModel(_unitOfWorkFactory), _timesheetConfiguration.Configuration);
            foreignWorkAmountsCalculator.CreateAndFillBonusComponent(timesheetPart);
            var lumpSumSettlementModel = new LumpSumSettlementModel(_unitOfWorkFactory, _modelCreator, new List<TimesheetModel>());
            timesheetPart.ReloadRates(driver, lumpSumSettlementModel, _timesheetConfiguration.Configuration);
            lumpSumSettlementModel.InitModelForTimesheet(driver, timesheetPart, _timesheetConfiguration.Configuration.ShowAmountsCoveredByLumpsum);
            timesheetPart.SettleLumpSum(driver, lumpSumSettlementModel, _timesheetConfiguration.Configuration.EuWorkAdditionalPaymentSplitProportionally, _timesheetConfiguration.Configuration);
            timesheetPart.RefreshEuWorkToPayAmountComponent(driver, lumpSumSettlementModel, _timesheetConfiguration.Configuration);
            timesheetPart.ClearLumpSumSettlement(driver, lumpSumSettlementModel, _timesheetConfiguration.Configuration);
            // The net calculation comes after every refresh above, so it reads the part in its
            // updated state.
            timesheetPart.NettoAmountComponent = _calculator.Calculate(driver, timesheetPart, previousMonths);
            timesheetPart.RefreshFinalNettoAmount();

            return timesheetPart.FinalNettoAmount ?? 0.0m;
        }

        /// <summary>
        /// Sums the homeland currency amounts to pay of the foreign countries whose configuration
        /// has IncludeBonusFromContract set. Returns zero when printing foreign amounts to pay is
        /// off or the part has no amounts. The lump sum settlement is made only to read these
        /// amounts and is cleared again before returning; the net is not recomputed.
        /// </summary>
        private decimal GetEuWorkToPay(Driver driver, TimesheetPartModel timesheetPart)
        {
            if (!_timesheetConfiguration.Configuration.PrintForeignTimesheetToPayAmount || !timesheetPart.PartAmounts.Any())
            {
                return 0.0m;
            }

            var lumpSumSettlementModel = new LumpSumSettlementModel(_unitOfWorkFactory, _modelCreator, new List<TimesheetModel>());
            lumpSumSettlementModel.InitModelForTimesheet(driver, timesheetPart, _timesheetConfiguration.Configuration.ShowAmountsCoveredByLumpsum);
            timesheetPart.SettleLumpSum(driver, lumpSumSettlementModel, _timesheetConfiguration.Configuration.EuWorkAdditionalPaymentSplitProportionally, _timesheetConfiguration.Configuration);
            timesheetPart.RefreshEuWorkToPayAmountComponent(driver, lumpSumSettlementModel, _timesheetConfiguration.Configuration);

            var euWorkToPay = 0.0m;
            foreach (var foreignCountryAmount in timesheetPart.ForeignCountryAmountsContainer)
            {
                if (_foreignAmountsConfigurationCache.IsIncludeBonusFromContractSet(foreignCountryAmount.Country))
                {
                    euWorkToPay += foreignCountryAmount.AmountInHomelandCurrencyToPay;
                }
            }

            timesheetPart.ClearLumpSumSettlement(driver, lumpSumSettlementModel, _timesheetConfiguration.Configuration);

            return euWorkToPay;
        }

        /// <summary>
        /// Largest accepted difference between the final trial net and the expected net before
        /// Calculate falls back to the EU addition.
        /// </summary>
        private static readonly decimal MaxNettoDifference = 1.0m;
    }
}
