/*
 * Computes the daily allowance for each trip part, subtracts a deduction for provided meals, and
 * stores the result with its PLN conversion on the part. RefreshTripPartAllowance handles one part
 * and GetAllowanceBySum handles every part of a list. Both choose the homeland or away path, clamp
 * a negative result to zero, round to cents and convert with the cache rate for calculationDate.
 * The homeland path builds a day factor from hours, while the away path gets one from
 * TripFactor.CreateAwayFactor. Both subtract CalculateAllowanceForAlimentation, which weights meal
 * percentages against that same factor.
 */
using System;
using System.Linq;
using Aladdin.HASP.Envelope;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Trips.Allowance
{
    public class TripAllowanceAlgorithm
    {
        /// <summary>
        /// Share of a day's rate deducted for each provided meal on a foreign part. Breakfast,
        /// dinner and supper together come to 0.75.
        /// </summary>
        private static readonly decimal AlimentationBreakfastPercentage = 0.15M;
        private static readonly decimal AlimentationDinnerPercentage = 0.3M;
        private static readonly decimal AlimentationSupperPercentage = 0.3M;
        /// <summary>
        /// Homeland meal shares sum to 1.0, so one of each meal per whole day deducts as much as
        /// the integer-day allowance.
        /// </summary>
        private static readonly decimal HomelandAlimentationBreakfastPercentage = 0.25M;
        private static readonly decimal HomelandAlimentationDinnerPercentage = 0.5M;
        private static readonly decimal HomelandAlimentationSupperPercentage = 0.25M;

        private readonly DestinationCountriesDictionary _countriesDictionary;

        private readonly ICurrencyTableCache _currencyTable;

        private readonly TripAllowanceCalculator _tripAllowancesCalculator;

        /// <summary>
        /// Decides whether the homeland day test looks at this part alone or at the summed rate
        /// durations of all parts passed in.
        /// </summary>
        private readonly TripHomelandAllowanceDurationSource _homelandAllowanceDurationSource;

        public TripAllowanceAlgorithm(DestinationCountriesDictionary countriesDictionary,
            ICurrencyTableCache currencyTable, TripHomelandAllowanceDurationSource homelandAllowanceDurationSource)
        {
            _countriesDictionary = countriesDictionary;
            _currencyTable = currencyTable;
            _tripAllowancesCalculator = new TripAllowanceCalculator();
            _homelandAllowanceDurationSource = homelandAllowanceDurationSource;
        }

        /// <summary>
        /// Sets the part's Amount, AmountCurrency, PartSize and PLN fields. The trip's parts are
        /// passed so the homeland path can total their durations.
        /// </summary>
        public void RefreshTripPartAllowance(TripPart tripPart, Trip trip, DateTime calculationDate)
        {
            var converter = new Converters.Currencies.CurrencyConverter();

            // With no rates, or a first rate without a currency, the part gets a zero amount and a
            // null currency. Its PartSize and exchange fields keep whatever they held before.
            if (!tripPart.PartRates.Any() ||
                tripPart.PartRates.First().Currency == null)
            {
                tripPart.Amount = decimal.Zero;
                tripPart.AmountCurrency = null;
                return;
            }

            // Homeland here means equality with the dictionary's Homeland entry, while the meal
            // percentages read the part's own Country.Homeland flag.
            AllowanceWithFactor allowance = tripPart.Country.Equals(_countriesDictionary.Homeland)
                ? GetHomelandAllowance(tripPart, trip.TripParts)
                : GetAwayAllowance(tripPart);

            // The meal deduction can exceed the allowance. The clamp then also replaces the
            // factor, so PartSize gets the default factor of a fresh AllowanceWithFactor instead
            // of the computed one.
            if (allowance.Allowance < decimal.Zero)
            {
                allowance = new AllowanceWithFactor { Allowance = decimal.Zero };
            }

            // Rounds to cents with halves going away from zero, e.g. 12.345 becomes 12.35 and
            // 12.344 becomes 12.34.
            allowance.Allowance = Math.Round(allowance.Allowance, 2, MidpointRounding.AwayFromZero);

            tripPart.PartSize = allowance.Factor;
            tripPart.Amount = allowance.Allowance;
            // The amount is expressed in the first rate's currency even when later rates carry
            // another one.
            tripPart.AmountCurrency = tripPart.PartRates.First().Currency;
            // The rate is looked up for calculationDate, not for the trip dates. The converter
            // returns the PLN amount together with the rate and table number it used.
            AmountWithCurrencyRate convertedAmount =
                converter.ConvertCurrencyToPLN(tripPart.Amount, _currencyTable.GetExchangeRateForCurrency(calculationDate, tripPart.AmountCurrency));
            tripPart.HomelandCurrencyRate = convertedAmount.Amount;
            tripPart.ExchangeRate = convertedAmount.ExchangeRate;
            tripPart.ExchangeRateTableNumber = convertedAmount.ExchangeRateTableNumber;
        }

        /// <summary>
        /// Runs the same steps as RefreshTripPartAllowance on every part, using the list itself as
        /// the trip for homeland totals. Parts are changed in place and the same list is returned.
        /// </summary>
        public System.Collections.Generic.IList<TripPart> GetAllowanceBySum(System.Collections.Generic.IList<TripPart> tripParts, DateTime calculationDate)
        {
            var converter = new Converters.Currencies.CurrencyConverter();

            foreach (TripPart tripPart in tripParts)
            {
                if (!tripPart.PartRates.Any() ||
            tripPart.PartRates.First().Currency == null)
                {
                    tripPart.Amount = decimal.Zero;
                    tripPart.AmountCurrency = null;
                    continue;
                }

                AllowanceWithFactor allowance = tripPart.Country.Equals(_countriesDictionary.Homeland)
                    ? GetHomelandAllowance(tripPart, tripParts)
                    : GetAwayAllowance(tripPart);

                if (allowance.Allowance < decimal.Zero)
                {
                    allowance = new AllowanceWithFactor { Allowance = decimal.Zero };
                }

                allowance.Allowance = Math.Round(allowance.Allowance, 2, MidpointRounding.AwayFromZero);

                tripPart.PartSize = allowance.Factor;
                tripPart.Amount = allowance.Allowance;
                tripPart.AmountCurrency = tripPart.PartRates.First().Currency;
                AmountWithCurrencyRate convertedAmount =
                    converter.ConvertCurrencyToPLN(tripPart.Amount, _currencyTable.GetExchangeRateForCurrency(calculationDate, tripPart.AmountCurrency));
                tripPart.HomelandCurrencyRate = convertedAmount.Amount;
                tripPart.ExchangeRate = convertedAmount.ExchangeRate;
                tripPart.ExchangeRateTableNumber = convertedAmount.ExchangeRateTableNumber;
            }

            return tripParts;
        }

        /// <summary>
        /// Away allowance is the calculator's amount for the factor derived from PartDuration,
        /// minus the meal deduction for that same factor. A part without rates returns zero with an
        /// empty TripFactor, though both callers filter that case out first.
        /// </summary>
        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0, Frequency = EnvelopeMethodProtectionFrequency.VeryLow)]
        private AllowanceWithFactor GetAwayAllowance(TripPart tripPart)
        {
            if (!tripPart.PartRates.Any())
            {
                return new AllowanceWithFactor
                {
                    Allowance = 0.0M,
                    Factor = new TripFactor()
                };
            }

            var factor = TripFactor.CreateAwayFactor(tripPart.PartDuration);

            decimal allowance = _tripAllowancesCalculator.CalculateAllowance(tripPart, factor) -
                                CalculateAllowanceForAlimentation(tripPart, factor);

            return new AllowanceWithFactor( )
            {
                Allowance = allowance,
                Factor = factor
            };

        }
        /// <summary>
        /// Homeland allowance built from hours. The part's duration is the sum of its rates'
        /// DurationForRate, and the factor is its whole days plus a half or full fraction for the
        /// remaining hours.
        /// </summary>
        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0, Frequency = EnvelopeMethodProtectionFrequency.VeryLow)]
        private AllowanceWithFactor GetHomelandAllowance(TripPart tripPart, System.Collections.Generic.IList<TripPart> tripParts)
        {
            var tripPartsDuration = TimeSpan.Zero;
            if (tripPart.PartRates.Any())
            {
                tripPartsDuration = tripPart.PartRates.Aggregate(TimeSpan.Zero, (sum, current) => current.DurationForRate + sum);
            }

            TimeSpan tripDuration = tripPartsDuration;
            // With AllParts, the day test below uses the summed durations of every part in the
            // list. A short homeland part of a multi-day trip is then judged by the longer-trip
            // thresholds, while the remainder still comes from this part alone.
            if (_homelandAllowanceDurationSource == TripHomelandAllowanceDurationSource.AllParts)
            {
                tripDuration = tripParts.Aggregate(TimeSpan.Zero, (sum, current) => current.PartRates.Aggregate(TimeSpan.Zero, (rateSum, currentRate) => currentRate.DurationForRate + rateSum) + sum);
            }

            // The factor gets no fraction when no threshold below matches, e.g. a remainder under
            // 8 h on a trip shorter than a day.
            var factor = new TripFactor();

            // Trips of a day or more: leftover hours above zero and up to 8 give half a day, and
            // more than 8 give a full day.
            if (tripDuration.Days > 0)
            {
                if (tripPartsDuration.TrimDays() > TimeSpan.Zero &&
                    tripPartsDuration.TrimDays() <= new TimeSpan(8, 0, 0))
                {
                    factor.FactorNumeratorPart = 1M;
                    factor.FactorDenominatorPart = 2M;
                }
                else if (tripPartsDuration.TrimDays() > new TimeSpan(8, 0, 0))
                {
                    factor.FactorNumeratorPart = 1M;
                    factor.FactorDenominatorPart = 1M;
                }
            }
            else
            {
                // Under a day, 8 h through 12 h inclusive gives a half and more than 12 h a full
                // day. A 10 h remainder yields ½ and 13 h yields 1.
                if (tripPartsDuration.TrimDays() >= new TimeSpan(8, 0, 0) &&
                    tripPartsDuration.TrimDays() <= new TimeSpan(12, 0, 0))
                {
                    factor.FactorNumeratorPart = 1M;
                    factor.FactorDenominatorPart = 2M;
                }
                else if (tripPartsDuration.TrimDays() > new TimeSpan(12, 0, 0))
                {
                    factor.FactorNumeratorPart = 1M;
                    factor.FactorDenominatorPart = 1M;
                }
            }

            // Whole days of this part's own duration become the integer part. For example, 2 days
            // 5 h on a multi-day trip gives 2 + ½ if TrimDays leaves the 5 h.
            factor.AddIntegerPart(tripPartsDuration.Days);
            var allowance = _tripAllowancesCalculator.CalculateAllowance(tripPart, factor) -
                            CalculateAllowanceForAlimentation(tripPart, factor);

            return new AllowanceWithFactor
            {
                Allowance = allowance,
                Factor = factor
            };
        }

        /// <summary>
        /// Returns the amount to subtract for meals. Whole days are priced by the calculator on the
        /// integer factor, and the fraction by the last rate's RateValue times the fractional part.
        /// Each of the two is multiplied by a share built from the meal counts and the in-particle
        /// flags.
        /// </summary>
        private decimal CalculateAllowanceForAlimentation(TripPart tripPart, TripFactor factor)
        {
            var integerValue = _tripAllowancesCalculator.CalculateAllowance(tripPart, factor.IntegerFactor);
            var fractionalValue = tripPart.PartRates.Last().RateValue * factor.FractionalPart;
            decimal fractionalPercentage;

            fractionalPercentage = 0M;

            // The floor of the full factor picks the branch. Any whole day uses the counted meals,
            // and a fraction-only factor goes to the else branch.
            var integerFactor = decimal.Floor(factor.ToDecimal());
            if (integerFactor > 0)
            {
                decimal integerPercentage;
                integerPercentage = 0M;

                if (tripPart.Breakfast > 0)
                {
                    // Meal counts are spread over the whole days. Away with 3 days and 2
                    // breakfasts gives 0.15 × 2 / 3 = 0.1, so the deduction is 0.1 of the
                    // three-day amount.
                    integerPercentage = this.GetAlimentationBreakfastPercentage(tripPart) * tripPart.Breakfast / integerFactor;
                }

                if (tripPart.Dinner > 0)
                {
                    integerPercentage = integerPercentage + GetAlimentationDinnerPercentage(tripPart) * tripPart.Dinner / integerFactor;
                }

                if (tripPart.Supper > 0)
                {
                    integerPercentage = integerPercentage + GetAlimentationSupperPercentage(tripPart) * tripPart.Supper / integerFactor;
                }
                decimal fractionalInBoundPercentage;
                fractionalInBoundPercentage = 0M;
                // In-particle flags add the full meal share against the fractional value,
                // independently of the counts above.
                if (tripPart.BreakfastInParticle)
                {
                    fractionalInBoundPercentage = this.GetAlimentationBreakfastPercentage(tripPart);
                }

                if (tripPart.DinnerInParticle)
                {
                    fractionalInBoundPercentage = fractionalInBoundPercentage + GetAlimentationDinnerPercentage(tripPart);
                }

                if (tripPart.SupperInParticle)
                {
                    fractionalInBoundPercentage = fractionalInBoundPercentage + GetAlimentationSupperPercentage(tripPart);
                }

                return integerValue * integerPercentage + fractionalValue * fractionalInBoundPercentage;
            }
            else
            {
                // Below one day only the fraction can be deducted, and a meal counts when its
                // count is exactly 1 or its in-particle flag is set. Away breakfast plus supper on
                // a half day deducts 0.45 of the half-day value.
                if (factor.FractionalPart.FactorNumeratorPart > 0)
                {
                    if (tripPart.Breakfast == 1 || tripPart.BreakfastInParticle)
                    {
                        fractionalPercentage = this.GetAlimentationBreakfastPercentage(tripPart);
                    }

                    if (tripPart.Dinner == 1 || tripPart.DinnerInParticle)
                    {
                        fractionalPercentage = fractionalPercentage + GetAlimentationDinnerPercentage(tripPart);
                    }

                    if (tripPart.Supper == 1 || tripPart.SupperInParticle)
                    {
                        fractionalPercentage = fractionalPercentage + GetAlimentationSupperPercentage(tripPart);
                    }

                    return fractionalValue * fractionalPercentage;
                }
                else
                {
                    // A factor with no whole days and no fraction leaves nothing to deduct.
                    return 0.0M;
                }

            }


        }

        /// <summary>
        /// Chooses the homeland or away share from the part's Country.Homeland flag. The dinner and
        /// supper helpers below follow the same rule.
        /// </summary>
        private decimal GetAlimentationBreakfastPercentage(TripPart tripPart)
        {
            return tripPart.Country.Homeland
                ? HomelandAlimentationBreakfastPercentage
                : AlimentationBreakfastPercentage;
        }

        private decimal GetAlimentationDinnerPercentage(TripPart tripPart)
        {
            return tripPart.Country.Homeland
                ? HomelandAlimentationDinnerPercentage
                : AlimentationDinnerPercentage;
        }

        private decimal GetAlimentationSupperPercentage(TripPart tripPart)
        {
            return tripPart.Country.Homeland
                ? HomelandAlimentationSupperPercentage
                : AlimentationSupperPercentage;
        }
    }
}
