/*
 * Computes, for one foreign country and one timesheet part, the pieces of a driver's minimal-wage
 * comparison: hours at the country's minimal rate, hours at the contract rate converted into the
 * country's currency, additions from the contract, and allowance and accommodation components
 * built from trips. Derived classes supply the country currency and the rate configuration. The
 * expected order is LoadConfiguration, then Initialize to collect the trip parts and
 * accommodations inside the country, then Calculate and CalculateDayDependentValues on a period's
 * amounts. Trip data and the homeland gathered by Initialize stay in instance fields, and the
 * allowance and accommodation builders read them later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.DataModel.Trips.TripParts;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// TMinimalCountryRate is the country-specific configuration. Its flags decide which components
    /// get produced, and its CalculationStartDate can move the start of calculation past the first
    /// local period.
    /// </summary>
    public abstract class TimesheetForeignCountryWorkAmountsCalculatorBase<TMinimalCountryRate> : ITimesheetForeignCountryWorkAmountsCalculator where TMinimalCountryRate : MinimalCountryRateConfigurationBase
    {
        protected readonly Country Country;

        protected readonly TimesheetPartModel TimesheetPart;
        protected TMinimalCountryRate MinimalRateConfiguration;
        protected readonly List<TimesheetAmounts> LocalAmounts;
        protected readonly IUnitOfWorkFactory UnitOfWorkFactory;
        protected readonly IDriverContractReaderModel ContractReader;
        protected readonly IModelCreator ModelCreator;

        /// <summary>
        /// Maps each trip part loaded from the database to its trip, so that GetRatioForTripPart
        /// can tell database parts from parts supplied by MissingTripsDataForMinimalWageCalculator.
        /// </summary>
        private readonly Dictionary<TripPart, Trip> _tripForTripPart = new Dictionary<TripPart, Trip>();
        /// <summary>
        /// Trip parts inside Country from database trips and from other sources. Initialize fills
        /// it and CreateAllowanceComponent reads it.
        /// </summary>
        private readonly List<TripPart> _allTripParts = new List<TripPart>();
        /// <summary>
        /// Initialize replaces this with the filtered list, so after initialization it holds only
        /// what the accommodations filter kept.
        /// </summary>
        protected List<TripAccommodation> AllTripAccomodations = new List<TripAccommodation>();

        /// <summary>
        /// Set in Initialize from the countries dictionary. CreateAllowanceComponent reads its
        /// Currency, so it must not run before Initialize.
        /// </summary>
        private Country _homeland;

        private readonly TripPartRatioCalculator _ratioCalculator;
        private readonly AccommodationsBySourceActivityFilter _accommodationsFilter;
        protected readonly List<DriverActivity> ActivitiesInPeriod;
        private readonly ICountriesDictionary _countriesDictionary;

        /// <summary>
        /// localAmounts must be non-empty: First and Last are called here and in the date
        /// properties, and on an empty list they throw InvalidOperationException.
        /// </summary>
        protected TimesheetForeignCountryWorkAmountsCalculatorBase(Country country
            , TimesheetPartModel timesheetPart
            , List<TimesheetAmounts> localAmounts
            , List<DriverActivity> activitiesInPeriod
            , IUnitOfWorkFactory unitOfWorkFactory
            , IDriverContractReaderModel contractReader, IModelCreator modelCreator
            , IViolationRetriever violationRetriever
            , ICountriesDictionary countriesDictionary)
        {
            _countriesDictionary = countriesDictionary;
            TimesheetPart = timesheetPart;
            Country = country;
            LocalAmounts = localAmounts;
            UnitOfWorkFactory = unitOfWorkFactory;
            ContractReader = contractReader;
            ModelCreator = modelCreator;
            ActivitiesInPeriod = activitiesInPeriod;
            _ratioCalculator = new TripPartRatioCalculator(UnitOfWorkFactory);
            // The filter is scoped to the driver and to the span from the first local period's
            // start to the last one's end.
            _accommodationsFilter =
                new AccommodationsBySourceActivityFilter(violationRetriever
                    , timesheetPart.Timesheet.Driver, LocalAmounts.First().PeriodStartDate
                    , LocalAmounts.Last().PeriodEndDate, activitiesInPeriod);
        }

        /// <summary>
        /// Uses the later of the configured CalculationStartDate and the first local period start,
        /// falling back to the period start when there is no configuration or no configured date.
        /// For example, a configured date of the 10th with periods starting on the 1st gives the
        /// 10th.
        /// </summary>
        public DateTime CalculationStartDate => MinimalRateConfiguration?.CalculationStartDate == null
                    ? LocalAmounts.First().PeriodStartDate
                    : (MinimalRateConfiguration.CalculationStartDate.Value > LocalAmounts.First().PeriodStartDate
                        ? MinimalRateConfiguration.CalculationStartDate.Value
                        : LocalAmounts.First().PeriodStartDate);

        public DateTime CalculationEndDate => LocalAmounts.Last().PeriodEndDate;

        /// <summary>
        /// Must run before Initialize and Calculate, because both read MinimalRateConfiguration
        /// without a null check.
        /// </summary>
        public void LoadConfiguration()
        {
            MinimalRateConfiguration = LoadRateConfiguration();
        }

        /// <summary>
        /// The whole load runs inside one connection scope from the factory, and that connection is
        /// handed to the trip storages.
        /// </summary>
        public void Initialize(ForeignCountryWorkTimeTimesheetEvent workEvent, MissingTripsDataForMinimalWageCalculator missingTripDataCalculator, decimal exchangeRate)
        {
            using (var cm = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                // Only the trip-part list is reset here, so a repeated call does not add the same
                // parts to the allowance twice.
                _allTripParts.Clear();
                _homeland = _countriesDictionary.Homeland;

                var accommodationLoader = new TripAccommodationsInSelectedCountryLoader(UnitOfWorkFactory);
                var tripPartsForSelectedCountryLoader = new TripPartsForSelectedCountryLoader(UnitOfWorkFactory, _homeland);
                var partAllowanceCalculator = new MinimalWageTripAllowanceCalculator(UnitOfWorkFactory, ModelCreator, new CurrencyDictionary(UnitOfWorkFactory));
                var accommodationExchangeRateSetter = new MinimalWageAccommodationsExchangeRateSetter(UnitOfWorkFactory, ModelCreator, new CurrencyDictionary(UnitOfWorkFactory));

                // When allowance, accommodation and extra addition are all switched off, nothing
                // needs trip data and the method returns early. _homeland is already set at that
                // point.
                if (!MinimalRateConfiguration.IncludeAllowanceToPayment
                    && !MinimalRateConfiguration.IncludeAccomodationToPayment
                    && !MinimalRateConfiguration.AddExtraAditionForCountry)
                {
                    return;
                }

                var tripStorage = new TripStorage(cm);
                // When calculation starts on the month's first day, the part's own start time is
                // used if it has one, so a part that begins mid-month is not widened to the whole
                // month. Otherwise the calculation date is converted to UTC.
                var partStart = CalculationStartDate == TimesheetPart.MonthFirstDay ? (TimesheetPart.PartStartTime ?? CalculationStartDate.ConvertToUniversalTime()) : CalculationStartDate.ConvertToUniversalTime();
                // Same rule for the end: only when calculation ends on the month's last day does
                // the part's own end time take precedence.
                var partEnd = CalculationEndDate == TimesheetPart.MonthFirstDay.ToMonthLastDay() ? (TimesheetPart.PartEndTime ?? CalculationEndDate.ConvertToUniversalTime()) : CalculationEndDate.ConvertToUniversalTime();

                // Loads the driver's trips that overlap the UTC window from partStart to partEnd.
                foreach (var trip in tripStorage.LoadTripsContainingPeriod(TimesheetPart.Timesheet.Driver, partStart, partEnd, true, true))
                {
                    var tripItemStorage = new TripItemStorage(cm);
                    // Trip items are loaded for each trip and attached before the country loaders
                    // run on the trip.
                    trip.TripItems = new Caliburn.Micro.BindableCollection<TripItem>(tripItemStorage.LoadAll(trip.Id));

                    // Each part found for Country is recorded against its trip, so its period
                    // ratio can be computed from the trip later.
                    var tripPartsForSelectedCountry = tripPartsForSelectedCountryLoader.LoadAllTripPartsInCountryTerritory(trip, Country);
                    foreach (var tripPart in tripPartsForSelectedCountry)
                    {
                        _tripForTripPart[tripPart] = trip;
                    }

                    _allTripParts.AddRange(tripPartsForSelectedCountry);

                    AllTripAccomodations.AddRange(accommodationLoader.LoadAllAccommodationsInCountryTerritory(trip, workEvent));
                }

                // Parts from other sources are not put in _tripForTripPart. Their allowance is
                // computed here in the country currency at the given exchange rate, and later they
                // count with a ratio of 1.
                var tripPartsFromOtherSources = missingTripDataCalculator.GetTripPartsForCountry(Country);
                tripPartsFromOtherSources.ForEach(x => partAllowanceCalculator.CalculateAllowance(x, GetCurrency(), exchangeRate));
                _allTripParts.AddRange(tripPartsFromOtherSources);

                // Accommodations from other sources get their exchange rate set the same way, then
                // join the database accommodations before filtering.
                var tripAccommodationsFromOtherSources = missingTripDataCalculator.GetTripAccommodationsForCountry(Country);
                tripAccommodationsFromOtherSources.ForEach(x => accommodationExchangeRateSetter.SetExchangeRate(x, GetCurrency(), exchangeRate));
                AllTripAccomodations.AddRange(tripAccommodationsFromOtherSources);

                // The filter runs last, so it sees database and other-source accommodations
                // together.
                AllTripAccomodations = _accommodationsFilter.FilterAccommodations(AllTripAccomodations, MinimalRateConfiguration);
            }
        }

        public bool CanProcessAmounts(DateTime timesheetPartLastDay)
        {
            return ExistsRateForDay(timesheetPartLastDay);
        }

        /// <summary>
        /// Builds the period-level allowance and accommodation components. Day-by-day hours are
        /// handled separately in CalculateDayDependentValues.
        /// </summary>
        public virtual void Calculate(ForeignCountryWorkTimeTimesheetEvent workEvent, TimesheetForeignCountryAmounts amounts)
        {
            // The contract found for the period start decides the skip flags. The comparisons with
            // != true mean that a missing contract or a null flag still includes the component.
            var contractForAmountsStartDate = ContractReader.FindFirstContractValidAfterDate(amounts.PeriodStartDate);

            if (MinimalRateConfiguration.IncludeAllowanceToPayment)
            {
                if (contractForAmountsStartDate?.SkipAllowanceForMinimalAmount != true)
                {
                    amounts.AmountsForForeignCountryAllowance = CreateAllowanceComponent(amounts, MinimalRateConfiguration);
                }
            }

            // The accommodation component is built only when at least one accommodation survived
            // filtering in Initialize.
            if (MinimalRateConfiguration.IncludeAccomodationToPayment && AllTripAccomodations.Count > 0)
            {
                if (contractForAmountsStartDate?.SkipAccommodationForMinimalAmount != true)
                {
                    amounts.AmountsForForeignCountryAccomodation = CreateAccomodationComponent(amounts, MinimalRateConfiguration);
                }
            }
        }

        /// <summary>
        /// Adds one day's hours to the amounts. Total work hours go to the minimal-rate component,
        /// non-overtime hours to the contract-rate component, and overtime hours to whichever
        /// contract-based rate is higher. Contract additions follow after that.
        /// </summary>
        public virtual void CalculateDayDependentValues(ForeignCountryWorkTimeTimesheetEvent workEvent, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            // Days with no country rate, or with no configuration value, add nothing to any
            // component.
            if (!ExistsRateForDay(day))
            {
                return;
            }

            var rateValueForDay = GetMinimalRateConfigurationValue(day, amounts);

            if (rateValueForDay == null)
            {
                return;
            }

            var rateValue = rateValueForDay.RateValue;

            if (rateValueForDay.RateType == MinimalCountryRateType.PerWeek)
            {
                // A weekly rate is converted to an hourly figure as rate / 30 / 8, rounded to 2
                // places away from zero; for example 600.00 per week gives 600 / 30 / 8 = 2.50.
                rateValue = Math.Round((rateValue / 30.0m) / 8.0m, 2, MidpointRounding.AwayFromZero);
            }

            var foreignRate = new TimesheetForeignCurrencyRate(rateValue, rateValueForDay.RateCurrency, ForeignCountryRatePrecision); //keep in foreign currency

            // The day's rate is passed to GetOrCreateAmountsComponent, and the lambda builds a new
            // minimal-payment component only when one is needed. The day's total work hours are
            // added to Duration on whichever component is returned.
            amounts.AmountsForForeignCountryMinimalPayment.GetOrCreateAmountsComponent(foreignRate, () => new TimesheetAmountsForeignCountryMinimalPaymentComponent(Country, foreignRate, TimesheetAmountCalculationUnitType.Hours)).Duration += workEvent.TimesheetDateToValue[day].CellValue.Value;

            AdditionalForeignCountryDayDependentValues(workEvent, rateValue, rateValueForDay.RateCurrency, day, amounts);

            // The contract hourly rate is converted from home currency into the country currency
            // and kept at 2 decimal places.
            var rateFromContract = new TimesheetForeignCurrencyRate(GetContractRateForDayInCountryCurrency(day, amounts), GetCurrency(), 2);

            // Only the non-overtime part of the day goes here. For example, 10 worked hours with 2
            // overtime hours add 8 hours at the contract rate.
            amounts.AmountsForForeignCountryPaymentFromContract
                .GetOrCreateAmountsComponent(rateFromContract, () => new TimesheetAmountsForeignCountryPaymentFromContractComponent(Country, rateFromContract, TimesheetAmountCalculationUnitType.Hours)).Duration +=
                    (workEvent.TimesheetDateToValue[day].CellValue.Value - workEvent.OverhoursChildEvent.TimesheetDateToValue[day].CellValue.Value);

            // The planned-hours minimal rate from the contract is converted the same way, to
            // compare it with the regular contract rate.
            var minimalRateFromContract = new TimesheetForeignCurrencyRate(GetMinimalContractRateForDayInCountryCurrency(day, amounts), GetCurrency(), 2);//keep in foreign currency

            // Overtime hours go to the container picked by GetContainerForOverhours. In the
            // example above, the 2 hours go to the minimal-payment-from-contract component when
            // the minimal rate is higher.
            GetContainerForOverhours(rateFromContract, minimalRateFromContract, amounts).Duration += workEvent.OverhoursChildEvent.TimesheetDateToValue[day].CellValue.Value;

            AdditionalDayDependentValues(workEvent, day, amounts);
        }

        /// <summary>
        /// Hook for derived classes that need extra components at the country's own rate. It
        /// receives the rate after any weekly-to-hourly conversion.
        /// </summary>
        protected virtual void AdditionalForeignCountryDayDependentValues(ForeignCountryWorkTimeTimesheetEvent workEvent
            , decimal foreignCountryRateValue
            , CurrencyCode foreignCountryRateCurrency
            , DateTime day
            , TimesheetForeignCountryAmounts amounts)
        {
        }

        /// <summary>
        /// Each block below runs only when its child event has any values and the configuration
        /// flag for that addition is on. Most blocks also require that neither the matching lump
        /// sum nor the all-rates lump sum is set for the day's part amount. The child event's value
        /// for the day is read by index, so a child event with values must also hold this day.
        /// </summary>
        protected virtual void AdditionalDayDependentValues(ForeignCountryWorkTimeTimesheetEvent workEvent, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            // The part amount for the day supplies the lump-sum settings that can block contract
            // additions.
            var partAmountForPeriod = TimesheetPart.GetPartAmountForDate(day);

            if (workEvent.AdditionForOvertime50ChildEvent.TimesheetDateToValue.Any()
                && MinimalRateConfiguration.IncludeAdditionForOvertimeFromContract && !partAmountForPeriod.LumpSumAmounts.IsOvertimeLumpSumSet() && !partAmountForPeriod.LumpSumAmounts.IsAllRatesLumpSumSet())
            {
                // The addition's hourly rate comes from the contract for this day, turned into a
                // component and converted to the country currency at 2 decimal places.
                var additionForOverhours50Rate = new TimesheetForeignCurrencyRate(amounts
                    .GetRateInCountryCurrencyForComponentFromContrat
                    (day, TimesheetPart, amountsFromContract => new TimesheetAdditionForOvertime50AmountComponent(amountsFromContract)),
                    GetCurrency(), 2);

                amounts.AmountsForForeignCountryAdditionForOverhours50.GetOrCreateAmountsComponent(additionForOverhours50Rate
                    , () => new TimesheetAmountsForeignCountryAdditionForOvertime50Component(Country, additionForOverhours50Rate, TimesheetAmountCalculationUnitType.Hours)).Duration +=
                    workEvent.AdditionForOvertime50ChildEvent.TimesheetDateToValue[day].CellValue.Value;
            }
            if (workEvent.AdditionForOvertime100ChildEvent.TimesheetDateToValue.Any()
                && MinimalRateConfiguration.IncludeAdditionForOvertimeFromContract && !partAmountForPeriod.LumpSumAmounts.IsOvertimeLumpSumSet() && !partAmountForPeriod.LumpSumAmounts.IsAllRatesLumpSumSet())
            {
                var additionForOverhours100Rate = new TimesheetForeignCurrencyRate(amounts.GetRateInCountryCurrencyForComponentFromContrat
                    (day, TimesheetPart, amountsFromContract => new TimesheetAdditionForOvertime100AmountComponent(amountsFromContract)),
                    GetCurrency(), 2);

                amounts.AmountsForForeignCountryAdditionForOverhours100.GetOrCreateAmountsComponent(additionForOverhours100Rate
                    , () => new TimesheetAmountsForeignCountryAdditionForOvertime100Component(Country, additionForOverhours100Rate, TimesheetAmountCalculationUnitType.Hours)).Duration +=
                    workEvent.AdditionForOvertime100ChildEvent.TimesheetDateToValue[day].CellValue.Value;
            }
            // Holiday work checks only the configuration flag. No lump sum blocks it, unlike the
            // other additions.
            if (workEvent.WorkOnHolidayChildEvent.TimesheetDateToValue.Any()
                && MinimalRateConfiguration.IncludeAdditionForWorkOnHolidaysFromContract)
            {
                var workOnHolidayRate = new TimesheetForeignCurrencyRate(amounts.GetRateInCountryCurrencyForComponentFromContrat
                    (day, TimesheetPart, amountsFromContract => new TimesheetSundayOrHolidayWorkAmountComponent(amountsFromContract)),
                    GetCurrency(), 2);

                amounts.AmountsForForeignCountryWorkOnHoliday.GetOrCreateAmountsComponent(workOnHolidayRate
                    , () => new TimesheetAmountsForeignCountryWorkOnHolidayComponent(Country, workOnHolidayRate, TimesheetAmountCalculationUnitType.Hours)).Duration +=
                    workEvent.WorkOnHolidayChildEvent.TimesheetDateToValue[day].CellValue.Value;
            }
            if (workEvent.Duty50ChildEvent.TimesheetDateToValue.Any()
                && MinimalRateConfiguration.IncludeAdditionForDutyFromContract && !partAmountForPeriod.LumpSumAmounts.IsDutyimeLumpSumSet() && !partAmountForPeriod.LumpSumAmounts.IsAllRatesLumpSumSet())
            {
                // Duty and night-work components also take the contract active on this day from
                // ContractReader.
                var duty50Rate = new TimesheetForeignCurrencyRate(amounts
                    .GetRateInCountryCurrencyForComponentFromContrat(day
                        , TimesheetPart, amountsFromContract => new TimesheetDuty50AmountComponent(amountsFromContract, ContractReader.FindActiveContract(day))),
                    GetCurrency(), 2);

                amounts.AmountsForForeignCountryDuty50.GetOrCreateAmountsComponent(duty50Rate
                    , () => new TimesheetAmountsForeignCountryDuty50Component(Country, duty50Rate, TimesheetAmountCalculationUnitType.Hours)).Duration +=
                    workEvent.Duty50ChildEvent.TimesheetDateToValue[day].CellValue.Value;
            }
            if (workEvent.Duty100ChildEvent.TimesheetDateToValue.Any()
                && MinimalRateConfiguration.IncludeAdditionForDutyFromContract
                && !partAmountForPeriod.LumpSumAmounts.IsDutyimeLumpSumSet() && !partAmountForPeriod.LumpSumAmounts.IsAllRatesLumpSumSet())
            {
                var duty100Rate = new TimesheetForeignCurrencyRate(amounts
                        .GetRateInCountryCurrencyForComponentFromContrat(day
                            , TimesheetPart, amountsFromContract => new TimesheetDuty100AmountComponent(amountsFromContract, ContractReader.FindActiveContract(day))),
                        GetCurrency(), 2);

                amounts.AmountsForForeignCountryDuty100.GetOrCreateAmountsComponent(duty100Rate
                    , () => new TimesheetAmountsForeignCountryDuty100Component(Country, duty100Rate, TimesheetAmountCalculationUnitType.Hours)).Duration +=
                    workEvent.Duty100ChildEvent.TimesheetDateToValue[day].CellValue.Value;
            }

            if (workEvent.NightWorkTimesheetChildEvent.TimesheetDateToValue.Any()
                && MinimalRateConfiguration.IncludeAdditionForNightTimeWorkFromContract && !partAmountForPeriod.LumpSumAmounts.IsNightWorkLumpSumSet() && !partAmountForPeriod.LumpSumAmounts.IsAllRatesLumpSumSet())
            {
                var nightWorkRate = new TimesheetForeignCurrencyRate(amounts.GetRateInCountryCurrencyForComponentFromContrat
                    (day, TimesheetPart, amountsFromContract => new TimesheetNightHoursWorkAmountComponent(amountsFromContract, ContractReader.FindActiveContract(day))),
                    GetCurrency(), 2);

                amounts.AmountsForForeignCountryNightWork.GetOrCreateAmountsComponent(nightWorkRate
                    , () => new TimesheetAmountsForeignCountryNightWorkComponent(Country, nightWorkRate, TimesheetAmountCalculationUnitType.Hours)).Duration +=
                    workEvent.NightWorkTimesheetChildEvent.TimesheetDateToValue[day].CellValue.Value;
            }
        }


        /// <summary>
        /// Returns the period hour rate, or the month working-days hour rate when that is present,
        /// divided by the country exchange rate and rounded to 2 places away from zero. For
        /// example, 31.00 / 4.30 = 7.2093 gives 7.21.
        /// </summary>
        protected decimal GetContractRateForDayInCountryCurrency(DateTime day, TimesheetForeignCountryAmounts foreignCountryAmounts)
        {
            // An exchange rate of zero or less returns 0 instead of dividing by it. A 0 is also
            // returned when no part amount covers the day.
            if (foreignCountryAmounts.CountryCurrencyExchangeRate <= 0.0m)
            {
                return 0.0m;
            }

            // The first part amount whose period contains the day decides the rate, with both ends
            // of the period included.
            foreach (var partAmount in TimesheetPart.PartAmounts)
            {
                if (partAmount.PeriodStartDate <= day && partAmount.PeriodEndDate >= day)
                {
                    return Math.Round((partAmount.MonthWorkingDaysHourRate?.HourRate ?? partAmount.PeriodHourRate.HourRate)
                                      / foreignCountryAmounts.CountryCurrencyExchangeRate
                                      , 2
                                      , MidpointRounding.AwayFromZero);
                }
            }

            return 0.0m;
        }

        /// <summary>
        /// Same lookup as the contract rate, but it uses the planned-hours minimal hour rate of the
        /// covering part amount.
        /// </summary>
        protected decimal GetMinimalContractRateForDayInCountryCurrency(DateTime day, TimesheetForeignCountryAmounts foreignCountryAmounts)
        {
            if (foreignCountryAmounts.CountryCurrencyExchangeRate <= 0.0m)
            {
                return 0.0m;
            }

            foreach (var partAmount in TimesheetPart.PartAmounts)
            {
                if (partAmount.PeriodStartDate <= day && partAmount.PeriodEndDate >= day)
                {
                    return Math.Round(partAmount.PlannedHoursMinimalHourRate.HourRate / foreignCountryAmounts.CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero);
                }
            }

            return 0.0m;
        }

        /// <summary>
        /// Overtime hours are paid at the higher of the two rates. A tie keeps the regular contract
        /// component. For example, a contract rate of 7.21 and a minimal rate of 7.50 choose the
        /// minimal-payment-from-contract component.
        /// </summary>
        protected TimesheetAmountsForeignCountryBaseComponent GetContainerForOverhours(TimesheetForeignCurrencyRate rateFromContract, TimesheetForeignCurrencyRate minimalRateFromContract, TimesheetForeignCountryAmounts amounts)
        {
            if (minimalRateFromContract.RateValue > rateFromContract.RateValue)
            {
                return amounts.AmountsForForeignCountryMinimalPaymentFromContract.GetOrCreateAmountsComponent(minimalRateFromContract, () => new TimesheetAmountsForeignCountryMinimalPaymentFromContractComponent(Country, minimalRateFromContract, TimesheetAmountCalculationUnitType.Hours));
            }

            return amounts.AmountsForForeignCountryPaymentFromContract.GetOrCreateAmountsComponent(rateFromContract, () => new TimesheetAmountsForeignCountryPaymentFromContractComponent(Country, rateFromContract, TimesheetAmountCalculationUnitType.Hours));
        }

        /// <summary>
        /// Builds one allowance part from each trip part dated before the configured limit date,
        /// weighted by the share of the trip that falls in the amounts' period.
        /// </summary>
        private TimesheetAmountsForeignCountryAllowanceComponent CreateAllowanceComponent(TimesheetForeignCountryAmounts foreignAmounts, TMinimalCountryRate minimalRateConfiguration)
        {
            // The minimal allowance is looked up once, for the period start date, and applies to
            // every trip part in the component.
            var minimalAllowanceAmount = minimalRateConfiguration.GetMinimalAllowanceForDate(foreignAmounts.PeriodStartDate, GetCurrency(), _homeland.Currency);

            var component = new TimesheetAmountsForeignCountryAllowanceComponent(Country);

            // The limit date comes from configuration and is converted to UTC before comparison,
            // because trip part dates are compared in UTC.
            var allowanceLimitDate = ModelCreator.Create<AccommodationAndAllowancesMaxDateConfiguration, ConfigurationName>().Value;

            foreach (var tripPart in _allTripParts)
            {
                if (tripPart.PartDate < allowanceLimitDate.ConvertToUniversalTime())
                {
                    var ratio = GetRatioForTripPart(tripPart, foreignAmounts);

                    // Parts with a ratio of zero or less are left out of the component.
                    if (ratio <= 0.0m)
                    {
                        continue;
                    }

                    var allowancePart = new TimesheetAmountsForeignCountryAllowancePart(Country)
                    {
                        AllowanceDuration = tripPart.PartDuration,
                        AllowanceSize = tripPart.PartSize,
                        CountryCurrency = GetCurrency(),
                        AmountInHomeCurrency = new TimesheetForeignCurrencyRate(tripPart.HomelandCurrencyRate, foreignAmounts.Homeland.Currency, 2),
                        PeriodRatio = ratio,
                        CountryCurrencyExchangeRate = foreignAmounts.CountryCurrencyExchangeRate
                    };

                    // When every rate of the part has the same value, that value is used directly,
                    // in its own currency or in the country currency if it has none.
                    if (tripPart.PartRates.Count == 1 || (tripPart.PartRates.Count > 1 && tripPart.PartRates.Select(x => x.RateValue).Distinct().Count() == 1))
                    {
                        allowancePart.RateInHomeCurrency = new TimesheetForeignCurrencyRate(tripPart.PartRates.First().RateValue, tripPart.PartRates.First().Currency ?? GetCurrency(), 2);
                    }
                    else
                    {
                        //this is if there are different rates for currencies so one tripPart can have rates in different currencies
                        var rate = tripPart.PartSize.ToDecimal() > 0.0m ? tripPart.HomelandCurrencyRate / tripPart.PartSize.ToDecimal() : 0.0m;
                        // For example, a homeland amount of 150.00 over a part size of 1.5 gives
                        // 100.00. A size of zero gives 0 instead of dividing by it.
                        allowancePart.RateInHomeCurrency = new TimesheetForeignCurrencyRate(rate, foreignAmounts.Homeland.Currency, 2);
                    }

                    // A weekly minimal allowance is turned into a daily one by dividing by 30, so
                    // 210.00 per week gives 7.00. The minimal level is the allowance size times
                    // that rate, so a size of 2 gives 14.00.
                    if (minimalRateConfiguration.CompensateMinimumSubsistenceLevelForFood && minimalAllowanceAmount != null)
                    {
                        var rate = minimalAllowanceAmount.AllowanceValue;
                        if (minimalAllowanceAmount.AllowanceType == MinimalCountryAllowanceType.PerWeek)
                        {
                            rate = Math.Round(rate / 30.0m, 2, MidpointRounding.AwayFromZero);
                        }

                        allowancePart.MinimalLevelRate = new TimesheetForeignCurrencyRate(rate, minimalAllowanceAmount.AllowanceCurrency, 2);
                        allowancePart.MinimalLevel = new TimesheetForeignCurrencyRate(
                            allowancePart.AllowanceSize.ToDecimal() * rate,
                            minimalAllowanceAmount.AllowanceCurrency,
                            2);
                    }

                    component.AllowanceParts.Add(allowancePart);
                }
            }

            return component;
        }

        /// <summary>
        /// Groups the accommodations inside the period and before the limit date by amount, home
        /// amount, country and currency. Each group becomes one part with a counter and a total.
        /// </summary>
        private TimesheetAmountsForeignCountryAccomodationComponent CreateAccomodationComponent(TimesheetForeignCountryAmounts amounts, TMinimalCountryRate minimalRateConfiguration)
        {
            var minimalAccomodationAmount = minimalRateConfiguration.GetMinimalAccomodationForDate(amounts.PeriodStartDate, GetCurrency());
            var accomodationLimitDate = ModelCreator.Create<AccommodationAndAllowancesMaxDateConfiguration, ConfigurationName>().Value;

            // Both period bounds are inclusive. Accommodations outside the amounts' period are
            // ignored here even though Initialize loaded them.
            var groupedAccomodations = AllTripAccomodations
                .Where(x => x.Date < accomodationLimitDate && x.Date >= amounts.PeriodStartDate && x.Date <= amounts.PeriodEndDate)
                .GroupBy(x => new { x.AmountPLN, x.Amount, x.Country, x.Currency });

            var component = new TimesheetAmountsForeignCountryAccomodationComponent(Country);

            foreach (var group in groupedAccomodations)
            {
                // The home-currency amount is the group's per-night home amount times its count.
                // For example, three identical nights at 200.00 give a counter of 3 and 600.00.
                var accomodationPart = new TimesheetAmountsForeignCountryAccomodationPart
                {
                    Country = group.Key.Country,
                    CountryCurrency = GetCurrency(),
                    CountryCurrencyExchangeRate = amounts.CountryCurrencyExchangeRate,
                    AccomodationCounter = group.Count(),
                    RateInHomeCurrency = new TimesheetForeignCurrencyRate(group.Key.Amount, group.Key.Currency, 2),
                    AmountInHomeCurrency = new TimesheetForeignCurrencyRate(group.Key.AmountPLN * group.Count(), amounts.Homeland.Currency, 2)
                };

                component.AccomodationParts.Add(accomodationPart);
            }

            // The minimal accommodation rate is set only when compensation is enabled and a
            // configuration value exists for the period start. Weekly values are divided by 30, so
            // 300.00 per week gives 10.00.
            if (minimalRateConfiguration.CompensateMinimumSubsistenceLevelForAccomodation
                && minimalAccomodationAmount != null)
            {
                var rate = minimalAccomodationAmount.AccomodationValue;

                if (minimalAccomodationAmount.AccomodationType == MinimalCountryAccomodationType.PerWeek)
                {
                    rate = Math.Round(rate / 30.0m, 2, MidpointRounding.AwayFromZero);
                }

                component.MinimumLevelRateForAccomodationInCountryCurrency = new TimesheetForeignCurrencyRate(rate, GetCurrency(), 2);
            }

            return component;
        }

        /// <summary>
        /// Currency of the foreign country. It is used for every contract-derived rate and for
        /// converting other-source trip data.
        /// </summary>
        public abstract CurrencyCode GetCurrency();

        /// <summary>
        /// Decides whether day-level amounts are produced for a day, and backs CanProcessAmounts.
        /// </summary>
        protected abstract bool ExistsRateForDay(DateTime day);

        protected abstract TMinimalCountryRate LoadRateConfiguration();

        /// <summary>
        /// Returns null when the country has no value for the day, and the day is then skipped.
        /// </summary>
        protected abstract MinimalCountryRateConfigurationValue GetMinimalRateConfigurationValue(DateTime day, TimesheetForeignCountryAmounts foreignCountryAmounts);

        /// <summary>
        /// Precision of the minimal-rate figure only. Contract-derived rates always use 2 decimal
        /// places.
        /// </summary>
        protected virtual int ForeignCountryRatePrecision => 2;

        /// <summary>
        /// Parts not in _tripForTripPart come from other sources and count in full. Database parts
        /// get the ratio computed for their trip and the amounts' period.
        /// </summary>
        private decimal GetRatioForTripPart(TripPart part, TimesheetForeignCountryAmounts amounts)
        {
            if (!_tripForTripPart.ContainsKey(part))
            {
                return 1.0m;//this is not an object from database, so it must be whole
            }

            var trip = _tripForTripPart[part];

            return _ratioCalculator.GetRatioForNotTransitCountry(amounts.Country, trip, amounts.PeriodStartDate, amounts.PeriodEndDate);
        }
    }
}
