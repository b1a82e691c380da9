/*
 * Computes foreign-country pay amounts for a driver's timesheet and then derives per-country
 * additions in each country's currency. CalculateForTimesheet picks the parts (months) to process,
 * empties each part's foreign-amounts container, and builds a minimal-wage helper for that part.
 * It groups the part's amounts by contract, and for each group and each foreign-country work event
 * it asks the factory for a calculator, which fills a per-country amounts component. Components
 * with nothing positive are then removed. The surviving components receive EU-work, overtime,
 * night-work, duty, all-rates lump-sum and bonus/reward additions, each split between eligible
 * countries. The addition steps read AmountInHomelandCurrencyToPay from the surviving components,
 * so they must run after the country calculation and the removal step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// Keeps only shared services and configuration in fields. Per-part objects, such as the
    /// minimal-wage helper and the country calculators, are created or fetched inside
    /// CalculateForTimesheet for each part.
    /// </summary>
    public class TimesheetForeignCountriesWorkAmountsCalculator
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly IQuarterExchangeRateModel _quarterExchangeRateModel;
        /// <summary>
        /// Answers, per country, which additions apply: EU work, overtime, duty, night work and
        /// bonus from contract. Every CreateAndFill method filters countries through it.
        /// </summary>
        private readonly IForeignAmountsConfigurationCache _foreignAmountsConfigurationCache;
        private readonly CurrencyDictionary _currencyDictionary;
        /// <summary>
        /// Passed to every new TimesheetForeignCountryAmounts as the homeland, next to the foreign
        /// currency and the exchange rate.
        /// </summary>
        private readonly Country _homeland;
        /// <summary>
        /// Used only when building the minimal-wage helper for a part.
        /// </summary>
        private readonly Country _europe;
        private readonly TimesheetForeignCountryWorkAmountsCalculatorFactory _countryWorkCalculatorFactory;

        /// <summary>
        /// contractReader and violationRetriever are not stored; they only reach the
        /// country-calculator factory. The currency dictionary and the foreign-amounts
        /// configuration cache are built here, not injected.
        /// </summary>
        public TimesheetForeignCountriesWorkAmountsCalculator(
            IUnitOfWorkFactory unitOfWorkFactory,
            IModelCreator modelCreator,
            IDriverContractReaderModel contractReader,
            IViolationRetriever violationRetriever, 
            IActivitiesLoader activitiesLoader, 
            IDriverPlacesLoader driverPlacesLoader,
            ICountriesDictionary countriesDictionary,
            IQuarterExchangeRateModel quarterExchangeRateModel,
            TimesheetConfiguration timesheetConfiguration)
        {
            _homeland = countriesDictionary.Homeland;
            _europe = countriesDictionary.Europe;
            _timesheetConfiguration = timesheetConfiguration;
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;
            _quarterExchangeRateModel = quarterExchangeRateModel;

            _countryWorkCalculatorFactory = new TimesheetForeignCountryWorkAmountsCalculatorFactory(
                _unitOfWorkFactory, _modelCreator, contractReader, violationRetriever, countriesDictionary);
            _currencyDictionary = new CurrencyDictionary(unitOfWorkFactory);
            // Created through the model creator, so the cache gets whatever dependencies the
            // creator supplies.
            _foreignAmountsConfigurationCache = _modelCreator.Create<ForeignAmountsConfigurationCache>();
        }

        /// <summary>
        /// activitiesInPeriod is handed unchanged to the factory for every country calculator. The
        /// timesheet's parts are changed in place, and nothing is returned.
        /// </summary>
        public void CalculateForTimesheet(TimesheetModel timesheet, List<DriverActivity> activitiesInPeriod)
        {
            // Depending on configuration, either every part of the timesheet or only the active
            // part is recalculated.
            var partsToCalculate = GetPartsToCalculate(timesheet, _timesheetConfiguration);
            foreach (var part in partsToCalculate)
            {
                // Starts each part from an empty container. Without this, a second run would add
                // to components left by an earlier calculation.
                part.ForeignCountryAmountsContainer.ClearAllComponents();

                // Supplies the list of countries worked in. Each item carries the country and a
                // per-date cell value.
                var foreignCountrytimesheetEvent = part.GetEvent<ForeignCountryContainerTimesheetEvent>();

                // One helper per part, tied to the timesheet's driver. It is initialised with the
                // part before any country calculator receives it through Initialize.
                var minWageCalculator = new MissingTripsDataForMinimalWageCalculator(
                        new TripAllowanceLoader(_unitOfWorkFactory),
                        _modelCreator.Create<CurrencyTableCache>(),
                        _modelCreator, _unitOfWorkFactory,
                        _activitiesLoader, _driverPlacesLoader, _europe,
                        timesheet.Driver);

                minWageCalculator.Init(part);

                // Each group is a run of consecutive part amounts under one contract. The country
                // events are walked once per group, so one country can end up with several
                // components, for example one per contract.
                foreach (var timesheetPart in GetAmountsToCalculate(part))
                {
                    foreach (var foreignCountryEvent in foreignCountrytimesheetEvent.ForeignCountryWorkTimeItems)
                    {
                        // The factory decides from the country, part and contract group whether a
                        // calculator exists.
                        var calculator = _countryWorkCalculatorFactory.GetCalculator(
                            foreignCountryEvent.Country, part, timesheetPart, activitiesInPeriod);
                        // A null calculator means the country is skipped for this contract group.
                        if (calculator != null)
                        {
                            // The steps run in a fixed order. Configuration loads first, then the
                            // quarterly rate is read for the part's first month day and the
                            // calculator's currency, and then Initialize receives the event,
                            // helper and rate.
                            calculator.LoadConfiguration();

                            var quarterExchangeRate = _quarterExchangeRateModel.GetQuarterExchangeRate(
                                        part.MonthFirstDay,
                                        calculator.GetCurrency());

                            calculator.Initialize(foreignCountryEvent, minWageCalculator, quarterExchangeRate);
                            // The eligibility check uses the end date of the last amounts in the
                            // contract group, which is the end of that contract's span within the
                            // part.
                            if (calculator.CanProcessAmounts(timesheetPart.Last().PeriodEndDate))
                            {
                                ProcessWorkForTimesheetPart(calculator, foreignCountryEvent, part, quarterExchangeRate);
                            }
                        }
                    }
                }

                // Runs before the addition steps so that countries with nothing to pay get no
                // share and do not count in the equal split.
                ClearEmptyAmounts(part);

                CreateAndFillEuWorkComponent(part);
                CreateAndFillLumpSumForOvertimeComponent(part);
                CreateAndFillLumpSumForNightWorkComponent(part);
                CreateAndFillLumpSumForDutyComponent(part);
                CreateAndFillLumpSumForAllRatesComponent(part);
                CreateAndFillBonusComponent(part);
            }
        }

        /// <summary>
        /// Walks PartAmounts in order and starts a new group whenever the last entry of the current
        /// group reports that the next entry comes from a new contract. Example: for A, B and C,
        /// where B is from a new contract relative to A and C is not relative to B, the result is
        /// [[A], [B, C]]. Empty PartAmounts yields an empty list, so no country calculation runs
        /// for that part.
        /// </summary>
        private List<List<TimesheetAmounts>> GetAmountsToCalculate(TimesheetPartModel timesheetPart)
        {
            var timesheetParts = new List<List<TimesheetAmounts>>();
            foreach (var timesheetPartAmounts in timesheetPart.PartAmounts)
            {
                if (timesheetParts.Any() == false
                    || timesheetParts.Last().Last().IsAmountFromNewContract(timesheetPartAmounts))
                {
                    timesheetParts.Add(new List<TimesheetAmounts>());
                }
                timesheetParts.Last().Add(timesheetPartAmounts);
            }

            return timesheetParts;
        }

        private void ClearEmptyAmounts(TimesheetPartModel timesheetPart)
        {
            // The container is copied with ToList because components are removed inside the loop.
            foreach (var amount in timesheetPart.ForeignCountryAmountsContainer.ToList())
            {
                // A component is removed when every sub-amount is zero or negative. A component
                // with no sub-components is removed too, because All is true on an empty sequence.
                if (amount.GetAllComponents().All(x => x.Amount <= 0))
                {
                    timesheetPart.ForeignCountryAmountsContainer.RemoveComponent(amount);
                }
            }
        }

        /// <summary>
        /// Gets or creates the country component for the calculator's start date, lets the
        /// calculator fill totals, and then adds the values for each worked day.
        /// </summary>
        private void ProcessWorkForTimesheetPart(ITimesheetForeignCountryWorkAmountsCalculator calculator, ForeignCountryWorkTimeTimesheetEvent workEvent, TimesheetPartModel timesheetPart, decimal exchangeRate)
        {
            // Components are looked up by country and calculation start date. When a new one is
            // needed, the lambda sets its currency, homeland, exchange rate, period and driver
            // work years.
            var amounts = timesheetPart.ForeignCountryAmountsContainer.GetOrCreateAmountsComponent(workEvent.Country, calculator.CalculationStartDate,
                () => new TimesheetForeignCountryAmounts(workEvent.Country, calculator.GetCurrency(), _homeland, exchangeRate)
                {
                    PeriodStartDate = calculator.CalculationStartDate,
                    PeriodEndDate = calculator.CalculationEndDate,
                    DriverWorkYears = GetDriverWorkYears(timesheetPart),
                });

            // Totals are calculated before the per-day pass below.
            calculator.Calculate(workEvent, amounts);

            // The loop includes both the start date and the end date. Every date in the
            // component's period must exist in TimesheetDateToValue, or the indexer fails.
            for (var date = amounts.PeriodStartDate; date <= amounts.PeriodEndDate; date = date.AddDays(1))
            {
                // Days with a zero time value count as not worked there and get no day-dependent
                // values.
                if (workEvent.TimesheetDateToValue[date].CellValue.Value != new TimeSpan(0, 0, 0))
                {
                    calculator.CalculateDayDependentValues(workEvent, date, amounts);
                }
            }
        }

        /// <summary>
        /// Picks the countries flagged for the EU-work addition and gives each its share of the
        /// homeland EU-work rate. With proportional split, the share is the country's homeland pay
        /// divided by the sum: pay of 300 and 100 gives 0.75 and 0.25. If all pays are zero, each
        /// of n countries gets 1/n. Without proportional split, every country gets the full rate.
        /// </summary>
        private void CreateAndFillEuWorkComponent(TimesheetPartModel timesheetPart)
        {
            // This query is deferred and is enumerated twice, once for the sum and once by ToList.
            var configurationForEu = timesheetPart.ForeignCountryAmountsContainer.Where(x => _foreignAmountsConfigurationCache.IsIncludeEuWorkAdditionSet(x.Country));
            var baseAmountsSum = configurationForEu.Select(x => x.AmountInHomelandCurrencyToPay).Sum();
            var foreignCountryAmountsForEu = configurationForEu.ToList();
            var countOfCountries = foreignCountryAmountsForEu.Count();

            foreach (var foreignCountryAmounts in foreignCountryAmountsForEu)
            {
                decimal amountPercentage = 1.0m;
                if (_timesheetConfiguration.EuWorkAdditionalPaymentSplitProportionally)
                {
                    amountPercentage = baseAmountsSum > 0 ? foreignCountryAmounts.AmountInHomelandCurrencyToPay / baseAmountsSum : 1.0m / countOfCountries;
                }

                // One EU-work component is added per part amounts that has an EU-work amount. Its
                // calculation unit is copied from the homeland component.
                foreach (var amounts in timesheetPart.PartAmounts)
                {
                    var euWorkAmount = amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetEuWorkAmountComponent>();
                    if (euWorkAmount != null)
                    {
                        // The homeland rate is scaled by the share and divided by the country's
                        // quarterly exchange rate, giving a foreign amount rounded to 2 decimals
                        // away from zero. For 400 * 0.75 / 4.0 the result is 75.00. A zero or negative
                        // exchange rate yields 0.
                        var exchangeRateForeign = new TimesheetForeignCurrencyRate(foreignCountryAmounts.CountryCurrencyExchangeRate > 0 ? Math.Round(euWorkAmount.Rates.First().RateValue * amountPercentage / foreignCountryAmounts.CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero) : 0,
                        foreignCountryAmounts.CountryCurrency, 2);
                        foreignCountryAmounts.AdditionalAmountsForEuWork.Add(new TimesheetAmountsForeignCountryEuWorkComponent(foreignCountryAmounts.Country, exchangeRateForeign, euWorkAmount.CalculationUnit));
                    }
                }
            }
        }

        /// <summary>
        /// For each country flagged for overtime, adds the 50%, 100% and rate-based overtime lump
        /// sums of a part amounts, applies the share and converts to foreign currency. Example: 600
        /// * 0.5 / 4.0 = 75.00.
        /// </summary>
        private void CreateAndFillLumpSumForOvertimeComponent(TimesheetPartModel timesheetPart)
        {
            var configuration = timesheetPart.ForeignCountryAmountsContainer.Where(x => _foreignAmountsConfigurationCache.IsIncludeOvertimeAdditionSet(x.Country));
            var baseAmountsSum = configuration.Select(x => x.AmountInHomelandCurrencyToPay).Sum();
            var foreignCountryAmounts = configuration.ToList();
            var countOfCountries = foreignCountryAmounts.Count();

            foreach (var foreignCountryAmounts1 in foreignCountryAmounts)
            {
                decimal amountPercentage = 1.0m;
                if (_timesheetConfiguration.EuWorkAdditionalPaymentSplitProportionally)
                {
                    amountPercentage = baseAmountsSum > 0 ? foreignCountryAmounts1.AmountInHomelandCurrencyToPay / baseAmountsSum : 1.0m / countOfCountries;
                }

                // Each part amounts with a positive sum replaces this value rather than adding to
                // it. The kept value comes from the last such part amounts.
                decimal amount = 0;
                foreach (var amounts in timesheetPart.PartAmounts)
                {
                    var amount100 = amounts.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumOvertime100AmountComponent>();
                    var amount50 = amounts.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumOvertime50AmountComponent>();
                    var amountAll = amounts.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumOvertimeRateAmountComponent>();

                    var withoutRateUp = (amount50?.Amount ?? 0) + (amount100?.Amount ?? 0) + (amountAll?.Amount ?? 0);
                    if (withoutRateUp > 0)
                    {
                        amount = foreignCountryAmounts1.CountryCurrencyExchangeRate > 0 ? Math.Round(withoutRateUp * amountPercentage / foreignCountryAmounts1.CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero) : 0;
                    }
                }

                // At most one Fixed component is added per country, and only when the converted
                // value is positive. A zero or negative exchange rate yields 0, so no component is
                // added.
                if (amount > 0)
                {
                    var exchangeRateForeign = new TimesheetForeignCurrencyRate(amount, foreignCountryAmounts1.CountryCurrency, 2);
                    foreignCountryAmounts1.AdditionalAmountsForOvertimeLumpSum.Add(new TimesheetAmountsForeignCountryOvertimeLumpSumComponent(foreignCountryAmounts1.Country, exchangeRateForeign, TimesheetAmountCalculationUnitType.Fixed));
                }
            }
        }


        /// <summary>
        /// Follows the overtime pattern but uses the duty flag and the 50%, 100% and base duty
        /// lump-sum components.
        /// </summary>
        private void CreateAndFillLumpSumForDutyComponent(TimesheetPartModel timesheetPart)
        {
            var configuration = timesheetPart.ForeignCountryAmountsContainer.Where(x => _foreignAmountsConfigurationCache.IsIncludeDutyAdditionSet(x.Country));
            var baseAmountsSum = configuration.Select(x => x.AmountInHomelandCurrencyToPay).Sum();
            var foreignCountryAmounts = configuration.ToList();
            var countOfCountries = foreignCountryAmounts.Count();

            foreach (var foreignCountryAmounts1 in foreignCountryAmounts)
            {
                decimal amountPercentage = 1.0m;
                if (_timesheetConfiguration.EuWorkAdditionalPaymentSplitProportionally)
                {
                    amountPercentage = baseAmountsSum > 0 ? foreignCountryAmounts1.AmountInHomelandCurrencyToPay / baseAmountsSum : 1.0m / countOfCountries;
                }

                // As with overtime, a later part amounts with a positive duty sum overwrites the
                // earlier value.
                decimal amount = 0;
                foreach (var amounts in timesheetPart.PartAmounts)
                {
                    var componentAmount50 = amounts.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumDuty50AmountComponent>();
                    var componentAmount100 = amounts.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumDuty100AmountComponent>();
                    var componentAmountAll = amounts.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumDutyAmountComponent>();

                    var withoutRateUp = (componentAmount50?.Amount ?? 0) + (componentAmount100?.Amount ?? 0) + (componentAmountAll?.Amount ?? 0);
                    if (withoutRateUp > 0)
                    {
                        amount = foreignCountryAmounts1.CountryCurrencyExchangeRate > 0 ? Math.Round(withoutRateUp * amountPercentage / foreignCountryAmounts1.CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero) : 0;
                    }
                }

                if (amount > 0)
                {
                    var exchangeRateForeign = new TimesheetForeignCurrencyRate(amount, foreignCountryAmounts1.CountryCurrency, 2);
                    foreignCountryAmounts1.AdditionalAmountsForDutyLumpSum.Add(new TimesheetAmountsForeignCountryDutyLumpSumComponent(foreignCountryAmounts1.Country, exchangeRateForeign, TimesheetAmountCalculationUnitType.Fixed));
                }
            }
        }

        /// <summary>
        /// Follows the same pattern with the night-work flag and its single night-work lump-sum
        /// component.
        /// </summary>
        private void CreateAndFillLumpSumForNightWorkComponent(TimesheetPartModel timesheetPart)
        {
            var configuration = timesheetPart.ForeignCountryAmountsContainer.Where(x => _foreignAmountsConfigurationCache.IsIncludeNightWorkAdditionSet(x.Country));
            var baseAmountsSum = configuration.Select(x => x.AmountInHomelandCurrencyToPay).Sum();
            var foreignCountryAmounts = configuration.ToList();
            var countOfCountries = foreignCountryAmounts.Count();

            foreach (var foreignCountryAmounts1 in foreignCountryAmounts)
            {
                decimal amountPercentage = 1.0m;
                if (_timesheetConfiguration.EuWorkAdditionalPaymentSplitProportionally)
                {
                    amountPercentage = baseAmountsSum > 0 ? foreignCountryAmounts1.AmountInHomelandCurrencyToPay / baseAmountsSum : 1.0m / countOfCountries;
                }

                decimal amount = 0;
                foreach (var amounts in timesheetPart.PartAmounts)
                {
                    var totalComponentAmount = amounts.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumNightWorkAmountComponent>()?.Amount ?? 0;

                    if (totalComponentAmount > 0)
                    {
                        amount = foreignCountryAmounts1.CountryCurrencyExchangeRate > 0 ? Math.Round(totalComponentAmount * amountPercentage / foreignCountryAmounts1.CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero) : 0;
                    }
                }

                if (amount > 0)
                {
                    var exchangeRateForeign = new TimesheetForeignCurrencyRate(amount, foreignCountryAmounts1.CountryCurrency,
                        2);
                    foreignCountryAmounts1.AdditionalAmountsForNightWorkLumpSum.Add(
                        new TimesheetAmountsForeignCountryNightWorkLumpSumComponent(foreignCountryAmounts1.Country,
                            exchangeRateForeign, TimesheetAmountCalculationUnitType.Fixed));
                }
            }
        }

        /// <summary>
        /// Eligible countries are those with any of the overtime, duty or night-work flags. Each
        /// one gets its share of the all-rates lump sum, converted to its currency.
        /// </summary>
        private void CreateAndFillLumpSumForAllRatesComponent(TimesheetPartModel timesheetPart)
        {
            // A country flagged for several of these additions is still counted once here.
            var configuration = timesheetPart.ForeignCountryAmountsContainer.Where(x => _foreignAmountsConfigurationCache.IsIncludeOvertimeAdditionSet(x.Country)
            || _foreignAmountsConfigurationCache.IsIncludeDutyAdditionSet(x.Country)
            || _foreignAmountsConfigurationCache.IsIncludeNightWorkAdditionSet(x.Country));

            var baseAmountsSum = configuration.Select(x => x.AmountInHomelandCurrencyToPay).Sum();
            var foreignCountryAmounts = configuration.ToList();
            var countOfCountries = foreignCountryAmounts.Count();

            foreach (var foreignCountryAmounts1 in foreignCountryAmounts)
            {
                decimal amountPercentage = 1.0m;
                if (_timesheetConfiguration.EuWorkAdditionalPaymentSplitProportionally)
                {
                    amountPercentage = baseAmountsSum > 0 ? foreignCountryAmounts1.AmountInHomelandCurrencyToPay / baseAmountsSum : 1.0m / countOfCountries;
                }

                decimal amount = 0;
                foreach (var amounts in timesheetPart.PartAmounts)
                {
                    var totalComponentAmount = amounts.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumAllRatesAmountComponent>()?.Amount ?? 0;

                    if (totalComponentAmount > 0)
                    {
                        amount = foreignCountryAmounts1.CountryCurrencyExchangeRate > 0 ? Math.Round(totalComponentAmount * amountPercentage / foreignCountryAmounts1.CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero) : 0;
                    }
                }

                if (amount > 0)
                {
                    var exchangeRateForeign = new TimesheetForeignCurrencyRate(amount, foreignCountryAmounts1.CountryCurrency,
                        2);
                    foreignCountryAmounts1.AdditionalAmountsForAllRatesLumpSum.Add(
                        new TimesheetAmountsForeignCountryLumpSumComponent(foreignCountryAmounts1.Country,
                            exchangeRateForeign, TimesheetAmountCalculationUnitType.Fixed));
                }
            }
        }

        /// <summary>
        /// Public so that it can also run alone on a part. It first clears bonus and reward
        /// additions for flagged countries, so a repeat call does not duplicate them.
        /// </summary>
        public void CreateAndFillBonusComponent(TimesheetPartModel timesheetPart)
        {
            foreach (var foreignCountryAmount in timesheetPart.ForeignCountryAmountsContainer)
            {
                if (_foreignAmountsConfigurationCache.IsIncludeBonusFromContractSet(foreignCountryAmount.Country))
                {
                    foreignCountryAmount.AdditionalAmountsForBonus.Clear();
                    foreignCountryAmount.AdditionalAmountsForReward.Clear();
                }
            }
            var configuration = timesheetPart.ForeignCountryAmountsContainer.Where(x => _foreignAmountsConfigurationCache.IsIncludeBonusFromContractSet(x.Country));
            var baseAmountsSum = configuration.Select(x => x.AmountInHomelandCurrencyToPay).Sum();
            // Counts the same countries as the configuration filter above. The count is only used
            // for the equal split when the pay sum is zero.
            var countOfCountries = timesheetPart.ForeignCountryAmountsContainer.Count(x => _foreignAmountsConfigurationCache.IsIncludeBonusFromContractSet(x.Country));

            foreach (var amount in timesheetPart.ForeignCountryAmountsContainer)
            {
                if (_foreignAmountsConfigurationCache.IsIncludeBonusFromContractSet(amount.Country))
                {
                    decimal amountPercentage = 1.0m;
                    if (_timesheetConfiguration.EuWorkAdditionalPaymentSplitProportionally)
                    {
                        amountPercentage = baseAmountsSum > 0 ? amount.AmountInHomelandCurrencyToPay / baseAmountsSum : 1.0m / countOfCountries;
                    }

                    // Unlike the lump-sum methods, the bonus is added up across all part amounts
                    // into a single bonus component.
                    decimal allRate = 0;
                    foreach (var amounts in timesheetPart.PartAmounts)
                    {

                        var bonusAmountComponent = amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetBonusAmountComponent>();

                        if (bonusAmountComponent != null && bonusAmountComponent.Amount > 0)
                        {
                            // Each part's bonus rate is scaled by the share and converted
                            // separately, and each result is rounded to 2 decimals before it is
                            // summed.
                            allRate += amount.CountryCurrencyExchangeRate > 0 ? Math.Round(bonusAmountComponent.Rates.First().RateValue * amountPercentage / amount.CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero) : 0;
                        }

                        // For German components, AdditionalBonusesSum is also converted and added,
                        // without applying amountPercentage.
                        if (amount.Country.NationId == NationalityCodesConverter.GermanyCountryCode)
                        {
                            if (amounts.AdditionalBonusesSum > 0)
                            {
                                allRate += amount.CountryCurrencyExchangeRate > 0 ? Math.Round(amounts.AdditionalBonusesSum / amount.CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero) : 0;
                            }
                        }

                        var rewardAmountComponent = amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetRewardAmountComponent>();

                        // Rewards are not added up. Each part amounts with a positive reward adds
                        // its own Fixed reward component.
                        if (rewardAmountComponent != null && rewardAmountComponent.Amount > 0)
                        {
                            var exchangeRatePl = new TimesheetForeignCurrencyRate(amount.CountryCurrencyExchangeRate > 0 ? Math.Round(rewardAmountComponent.Rates.First().RateValue * amountPercentage / amount.CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero) : 0, amount.CountryCurrency, 2);
                            amount.AdditionalAmountsForReward.Add(new TimesheetAmountsForeignCountryRewardComponent(amount.Country, exchangeRatePl, TimesheetAmountCalculationUnitType.Fixed));
                        }
                    }

                    // A bonus component is added only when the accumulated converted value is
                    // positive.
                    if (allRate > 0)
                    {
                        var exchangeRateForeign = new TimesheetForeignCurrencyRate(allRate, amount.CountryCurrency, 2);
                        amount.AdditionalAmountsForBonus.Add(new TimesheetAmountsForeignCountryBonusComponent(amount.Country, exchangeRateForeign, TimesheetAmountCalculationUnitType.Fixed));
                    }

                }
            }
        }

        /// <summary>
        /// Returns a new list in both cases, so the caller's loop does not depend on the
        /// timesheet's own collection.
        /// </summary>
        private List<TimesheetPartModel> GetPartsToCalculate(TimesheetModel timesheetModel, TimesheetConfiguration configuration)
        {
            if (configuration.CalculateAllMonthsForPeriod)
            {
                return timesheetModel.TimesheetParts.ToList();
            }

            return new List<TimesheetPartModel>() { timesheetModel.ActiveTimesheetPart };
        }

        /// <summary>
        /// Returns the work years of the first part amounts whose period covers the month's first
        /// day, or 0 when none does.
        /// </summary>
        private int GetDriverWorkYears(TimesheetPartModel timesheetPart)
        {
            foreach (var partAmounts in timesheetPart.PartAmounts)
            {
                if (partAmounts.PeriodStartDate <= timesheetPart.MonthFirstDay && partAmounts.PeriodEndDate >= timesheetPart.MonthFirstDay)
                {
                    return partAmounts.DriverWorkYears;
                }
            }

            return 0;
        }

    }
}
