/*
 * Holds the trip parts a generator builds and finds or creates the parts and rates that match the
 * allowance loaded for a country and date. A rate is matched by its value and currency, and a
 * missing allowance counts as rate zero with no currency. Subclasses add durations to the rates
 * they get back. TrySplitPartRateByRateValue then moves the span after an allowance change, or
 * after the europe mode start, into another rate. TrySplitRateByAlimonyDeductionDate moves the
 * span after the alimony deduction start into a new part, so parts on either side of that date are
 * never merged.
 */
using System;
using System.Collections.Generic;
 using System.Linq;
 using ObvoRa.DataAccess.Entities;
 using ObvoRa.DataModel.Configurations;
 using ObvoRa.DataModel.Containers.Driver;
 using ObvoRa.DataModel.Containers.Dictionaries;
 using ObvoRa.DataModel.Containers.Trips;
 using ObvoRa.DataModel.Converters.NationalCodes;
 using ObvoRa.DataModel.Extensions;
 using ObvoRa.DataModel.Factories;
 using ObvoRa.DataModel.Models.Drivers;
 using ObvoRa.DataModel.Trips.Allowance;

namespace ObvoRa.DataModel.Trips.TripParts
{
    public abstract class TripPartGeneratorBase<T> : ITripPartGenerator<T>
    {
        private readonly ITripAllowanceLoader _allowanceLoader;
        private readonly Country _europe;
        private readonly DateTime _europeModeStartTime;

        /// <summary>
        /// Every part created by any helper below is appended here, and subclasses return this same
        /// list.
        /// </summary>
        protected readonly List<TripPart> _tripParts;
        private readonly Driver _driver;
        private readonly DriverContractReaderModel _driverContractReader;

        private readonly AlimonyDeductionModel _alimonyDeduction;

        /// <summary>
        /// Skip turns off the switch to the europe country in rate splits; see
        /// IsSanitarityEnabledForDriverForDay.
        /// </summary>
        private readonly TripPartGenerationMode _europeMode;

        protected TripPartGeneratorBase(ITripAllowanceLoader allowanceLoader, IModelCreator modelCreator, Country europe, Driver driver, TripPartGenerationMode europeMode)
        {
            _allowanceLoader = allowanceLoader;
            _tripParts = new List<TripPart>();
            _europe = europe;
            _driver = driver;
            _alimonyDeduction = modelCreator.Create<AlimonyDeductionModel>();
            _driverContractReader = modelCreator.Create<DriverContractReaderModel, Driver>(driver);
            // The europe mode start time is read once, when the generator is constructed.
            _europeModeStartTime = modelCreator.Create<TripPartEuropeModeStartFromConfiguration>().Value;
            _europeMode = europeMode;
        }

        public abstract IList<TripPart> GenerateTripParts(IList<T> items);

        /// <summary>
        /// Returns a rate for the country and date, reusing a part only if it is for the same
        /// country and already has a rate with the loaded rate value and currency. Otherwise it
        /// adds a new part that has exactly one rate.
        /// </summary>
        protected TripPartRate GetOrCreatePartRate(DateTime partDate, Country country)
        {
            var allowanceForEvent = _allowanceLoader.LoadMostProbablyAllowance(country, partDate);
            var allowanceRate = allowanceForEvent?.AllowanceRate ?? decimal.Zero;
            var allowanceCurrency = allowanceForEvent?.AllowanceCurrency;

            var tripPartsToUse = _tripParts;
            // When the date falls under alimony deduction, the search is limited to parts whose
            // own date is also under deduction, so parts from before and after the deduction are
            // kept apart. A new part is still added to the full list.
            if (_alimonyDeduction.IsAlimonyDeductionForDate(partDate, _driver))
            {
                tripPartsToUse = GetTripPartsWithAlimonyDeduction();
            }

            // A part is reused only when it is for the same country and already holds a rate with
            // the same value and currency. The rate returned is the part's matching one.
            var tripPart = tripPartsToUse.FirstOrDefault(x => x.Country.Equals(country) && x.PartRates.Any(y => y.RateValue == allowanceRate && Equals(y.Currency, allowanceCurrency)));
            if (tripPart != null)
            {
                return tripPart.PartRates.First(y => y.RateValue == allowanceRate && Equals(y.Currency, allowanceCurrency));
            }

            var newPart = CreateNewPartInstance(partDate, country, allowanceForEvent);
            _tripParts.Add(newPart);
            return newPart.PartRates.First();
        }

        private List<TripPart> GetTripPartsWithAlimonyDeduction()
        {
            var tripPartsWithAlimonyDeduction = new List<TripPart>();

            foreach (var tripPart in _tripParts)
            {
                if (_alimonyDeduction.IsAlimonyDeductionForDate(tripPart.PartDate, _driver))
                {
                    tripPartsWithAlimonyDeduction.Add(tripPart);
                }
            }

            return tripPartsWithAlimonyDeduction;
        }

        /// <summary>
        /// Always creates and registers a new part, even if a matching one exists.
        /// </summary>
        protected TripPartRate GetRateForNewTripPart(DateTime partDate, Country country, TripAllowanceConfiguration allowance)
        {
            var newPart = CreateNewPartInstance(partDate, country, allowance);
            _tripParts.Add(newPart);
            return newPart.PartRates.First();
        }
        
        protected TripPartRate GetRateForNewTripPart(DateTime partDate, Country country)
        {
            var allowanceForEvent = _allowanceLoader.LoadMostProbablyAllowance(country, partDate);

            return GetRateForNewTripPart(partDate, country, allowanceForEvent);
        }

        /// <summary>
        /// Returns the given part's rate that matches the allowance for the event date. If no rate
        /// matches, a whole new part is created for the same country instead of adding a rate to
        /// this part.
        /// </summary>
        protected TripPartRate GetRateForExistingTripPart(TripPart tripPart, DateTime eventDate)
        {
            var allowanceForEvent = _allowanceLoader.LoadMostProbablyAllowance(tripPart.Country, eventDate);
            var allowanceRate = allowanceForEvent?.AllowanceRate ?? decimal.Zero;
            var allowanceCurrency = allowanceForEvent?.AllowanceCurrency;

            if (tripPart.PartRates.Any(x => x.RateValue == allowanceRate && Equals(x.Currency, allowanceCurrency)))
            {
                return tripPart.PartRates.First(x => x.RateValue == allowanceRate && Equals(x.Currency, allowanceCurrency));
            }

            return GetRateForNewTripPart(eventDate, tripPart.Country, allowanceForEvent);
        }

        /// <summary>
        /// Always appends a further rate to the given part, without checking whether an equal rate
        /// is already there.
        /// </summary>
        protected TripPartRate GetNewRateForExistingTripPart(TripPart tripPart, DateTime eventDate)
        {
            var allowanceForEvent = _allowanceLoader.LoadMostProbablyAllowance(tripPart.Country, eventDate);

            var newRate = CreateNewPartRate(tripPart, allowanceForEvent);
            return newRate;
        }
        
        /// <summary>
        /// Returns null when no part exists for the country.
        /// </summary>
        protected TripPart GetLastTripPartForCountry(Country country)
        {
            return _tripParts.LastOrDefault(x => x.Country.Equals(country));
        }

        /// <summary>
        /// Returns false in Skip mode, or when the active contract for the day opts out of
        /// sanitarity generation. Otherwise it returns true from the configured europe start time
        /// onward, comparing the local day directly with that value.
        /// </summary>
        protected bool IsSanitarityEnabledForDriverForDay(DateTime dayInLocal)
        {
            if (_europeMode == TripPartGenerationMode.Skip)
            {
                return false;
            }
            var driverContract = _driverContractReader.FindActiveContract(dayInLocal);
            if (driverContract != null && driverContract.SkipSanitarityGeneration)
            {
                return false;
            }
            return dayInLocal >= _europeModeStartTime;
        }

        /// <summary>
        /// A missing allowance gives a rate of zero with no currency and a RateDateFrom of
        /// DateTime.MinValue.
        /// </summary>
        private TripPart CreateNewPartInstance(DateTime partDate, Country country, TripAllowanceConfiguration allowanceConfiguration)
        {
            var newPart = new TripPart
            {
                PartDate = partDate,
                Country = country
            };
            var newPartRate = new TripPartRate
            {
                Currency = allowanceConfiguration?.AllowanceCurrency,
                RateValue = allowanceConfiguration?.AllowanceRate ?? decimal.Zero,
                RateDateFrom = allowanceConfiguration?.DateFrom ?? DateTime.MinValue,
                TripPart = newPart
            };
            newPart.PartRates = new List<TripPartRate>
            {
                newPartRate
            };
            return newPart;
        }

        /// <summary>
        /// Splits the duration held by a rate between two dates when the allowance at the second
        /// date differs from the one at the first date. It returns the rate that covers the second
        /// date, or the given rate when no split happens, including when a date or either allowance
        /// is missing.
        /// </summary>
        protected TripPartRate TrySplitPartRateByRateValue(TripPartRate rateToSplit, DateTime? firstItemDate, DateTime? secondItemDate)
        {
            if (firstItemDate == null || secondItemDate == null)
            {
                return rateToSplit;
            }

            // A part outside the homeland is rated as europe at the second date when sanitarity is
            // enabled for that date's local day.
            var countryForEvent = !rateToSplit.TripPart.Country.Homeland && IsSanitarityEnabledForDriverForDay(secondItemDate.Value.ConvertToLocalTime()) ? _europe : rateToSplit.TripPart.Country;

            var firstItemAllowance = _allowanceLoader.LoadMostProbablyAllowance(rateToSplit.TripPart.Country, firstItemDate.Value);
            var secondItemAllowance = _allowanceLoader.LoadMostProbablyAllowance(countryForEvent, secondItemDate.Value);
            if (firstItemAllowance == null || secondItemAllowance == null)
            {
                return rateToSplit;
            }
            // With the same rate, currency and country, or with no DateFrom on the second
            // allowance, only the alimony split can apply.
            if (firstItemAllowance.AllowanceRate == secondItemAllowance.AllowanceRate && Equals(firstItemAllowance.AllowanceCurrency, secondItemAllowance.AllowanceCurrency) && rateToSplit.TripPart.Country.Equals(countryForEvent)
                || secondItemAllowance.DateFrom == null)
            {
                return TrySplitRateByAlimonyDeductionDate(rateToSplit, firstItemDate.Value, secondItemDate.Value, firstItemAllowance);
            }

            // The split point is the europe mode start for europe, and otherwise the DateFrom of
            // the second allowance. For example, a rate covering 10:00 to 24:00 with a new
            // allowance from 18:00 keeps 8 hours and moves 6 hours to the other rate.
            var rateFromEvent = countryForEvent.NationId == NationalityCodesConverter.EuropeCountryCode ? _europeModeStartTime.ConvertToUniversalTime() : secondItemAllowance.DateFrom.Value.ConvertToUniversalTime();

            var durationAfterDateFrom = secondItemDate.Value - rateFromEvent;
            rateToSplit.DurationForRate -= durationAfterDateFrom;
            // For europe the new part is dated at the europe mode start, and otherwise at the
            // second date.
            var divideBy = countryForEvent.NationId == NationalityCodesConverter.EuropeCountryCode ? _europeModeStartTime.ConvertToUniversalTime() : secondItemDate.Value;
            var newPartRate = TryGetOrCreateNewPartRate(rateToSplit.TripPart, countryForEvent, secondItemAllowance, divideBy);
            newPartRate.DurationForRate += durationAfterDateFrom;

            // Each side of the split is also checked against the alimony deduction start, and only
            // the later side's result is returned.
            TrySplitRateByAlimonyDeductionDate(rateToSplit, firstItemDate.Value, rateFromEvent, firstItemAllowance);
            return TrySplitRateByAlimonyDeductionDate(newPartRate, rateFromEvent, secondItemDate.Value, secondItemAllowance);
        }

        /// <summary>
        /// Moves the span from the alimony deduction start to the second date into a new part, but
        /// only when at least one date is under deduction and the two dates lie on opposite sides
        /// of the start. A date exactly on the start counts as the same side, so no split happens.
        /// For example, a rate from 20:00 to 04:00 with the deduction starting at 00:00 keeps 4
        /// hours, and a new part dated 00:00 gets the other 4.
        /// </summary>
        private TripPartRate TrySplitRateByAlimonyDeductionDate(TripPartRate rateToSplit, DateTime firstItemDate, DateTime secondItemDate, TripAllowanceConfiguration allowanceConfiguration)
        {
            if (!_alimonyDeduction.IsAlimonyDeductionForDate(firstItemDate, _driver) && !_alimonyDeduction.IsAlimonyDeductionForDate(secondItemDate, _driver))
            {
                return rateToSplit;
            }

            DateTime alimonyDeductionDate = AlimonyDeductionModel.AlimonyDeductionStartDate.ConvertToUniversalTime();
            if ((firstItemDate >= alimonyDeductionDate && secondItemDate >= alimonyDeductionDate) || (firstItemDate <= alimonyDeductionDate && secondItemDate <= alimonyDeductionDate))
            {
                return rateToSplit;
            }

            TimeSpan durationAfterDateFrom = secondItemDate - alimonyDeductionDate;
            rateToSplit.DurationForRate -= durationAfterDateFrom;
            TripPartRate newPartRate = GetRateForNewTripPart(alimonyDeductionDate, rateToSplit.TripPart.Country);
            newPartRate.DurationForRate += durationAfterDateFrom;
            return newPartRate;
        }

        /// <summary>
        /// The new rate is appended to the part's own rate list, which must already exist.
        /// </summary>
        private TripPartRate CreateNewPartRate(TripPart tripPart, TripAllowanceConfiguration allowanceConfiguration)
        {
            decimal allowanceRate = allowanceConfiguration?.AllowanceRate ?? decimal.Zero;
            DateTime allowanceRateDate = allowanceConfiguration?.DateFrom ?? DateTime.MinValue;
            CurrencyCode currencyCode = allowanceConfiguration?.AllowanceCurrency;
            var newPartRate = new TripPartRate
            {
                RateValue = allowanceRate,
                Currency = currencyCode,
                RateDateFrom = allowanceRateDate,
                TripPart = tripPart
            };
            tripPart.PartRates.Add(newPartRate);
            return newPartRate;
        }

        /// <summary>
        /// Reuses the part's rate if one matches the given allowance. Otherwise it creates a new
        /// part for the country at eventDate, loading the allowance again for that date rather than
        /// using the one passed in.
        /// </summary>
        private TripPartRate TryGetOrCreateNewPartRate(TripPart tripPart, Country country, TripAllowanceConfiguration allowanceConfiguration, DateTime eventDate)
        {
            var allowanceRate = allowanceConfiguration?.AllowanceRate ?? decimal.Zero;
            var allowanceCurrency = allowanceConfiguration?.AllowanceCurrency;

            if (tripPart.PartRates.Any(x => x.RateValue == allowanceRate && Equals(x.Currency, allowanceCurrency)))
            {
                return tripPart.PartRates.First(x => x.RateValue == allowanceRate && Equals(x.Currency, allowanceCurrency));
            }

            return GetRateForNewTripPart(eventDate, country);
        }
    }
}
