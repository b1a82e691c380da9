/*
 * Builds payroll invoices for a per-day sanitarity rate on a trip and replaces any such invoices
 * the trip already has. RefreshSanitarity is the entry point: it checks the license, removes old
 * invoices by their description prefix, then picks one of two calculators by a configured mode to
 * get a list of rate, currency and quantity costs. Both calculators start from
 * GetForeignDayDetails, which cuts the trip into 24-hour windows from its begin event and measures
 * the foreign time in each. They then look up an allowance rate per window and merge entries with
 * the same rate and currency. A driver contract flag and a start cut-off can exclude single days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.License;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Trips
{
    /// <summary>
    /// Holds no per-trip state, so one instance can refresh many trips; both modes are read once in
    /// the constructor.
    /// </summary>
    public class TripSanitarityGenerator
    {
        /// <summary>
        /// Used both to write and to find generated invoices, so changing it leaves invoices made
        /// earlier unrecognised and they are no longer removed on refresh.
        /// </summary>
        public const string SanitarityDescription = "Sanitariaty";
        /// <summary>
        /// Days whose local end time falls before this cut-off never produce a cost, whatever the
        /// contract says.
        /// </summary>
        public static readonly DateTime SanitarityStartTime = new DateTime(2023, 8, 19);
        private readonly ILicenseVerifierService _licenseVerifierService;
        private readonly PaymentMethodDictionary _paymentMethodsDictionary;
        private readonly TripAllowanceLoader _allowanceLoader;
        private readonly CountriesDictionary _countriesDictionary;
        private readonly DriverContractReaderModel _driverContractReader;
        private readonly TripSanitarityMode _sanitarityMode;
        private readonly TripSanitarityCostMode _sanitarityCostMode;

        public TripSanitarityGenerator(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator,
            ILicenseVerifierService licenseVerifierService, PaymentMethodDictionary paymentMethodsDictionary,
            DriverContractReaderModel driverContractReader)
        {
            _licenseVerifierService = licenseVerifierService;
            _paymentMethodsDictionary = paymentMethodsDictionary;
            _allowanceLoader = new TripAllowanceLoader(unitOfWorkFactory);
            _countriesDictionary = new CountriesDictionary(unitOfWorkFactory);
            _driverContractReader = driverContractReader;
            // Both configuration values are read only here, so a later change to them is not seen
            // by this instance.
            _sanitarityMode = modelCreator.Create<SanitarityModeConfiguration>().Value;
            _sanitarityCostMode = modelCreator.Create<SanitarityCostsModeConfiguration>().Value;
        }

        /// <summary>
        /// Returns only the newly created invoices, which are also added to the trip; an empty list
        /// means nothing was generated.
        /// </summary>
        public List<TripInvoices> RefreshSanitarity(Trip trip)
        {
            int sanitarityCount = 1;
            List<TripInvoices> result = new List<TripInvoices>();
            // Without the license the trip is left untouched, so its old generated invoices stay
            // in place.
            if (!_licenseVerifierService.CheckLicense(ProductFeature.TripsAutoInvoices))
            {
                return result;
            }
            // Removal happens before the Off check, so switching the mode off clears earlier
            // generated invoices on the next refresh.
            trip.TripInvoices.Where(x => !string.IsNullOrEmpty(x.Description) && x.Description.StartsWith(SanitarityDescription))
                .ToList().ForEach(x => trip.TripInvoices.Remove(x));
            if (_sanitarityMode == TripSanitarityMode.Off)
            {
                return result;
            }
            // CalculateByTripParts spreads trip part sizes over days; any other non-Off mode
            // charges each foreign day by its measured foreign time.
            foreach (SanitarityCost sanitarityCost in _sanitarityMode == TripSanitarityMode.CalculateByTripParts ? CalculateSanitarityCostForParts(trip) : CalculateSanitarityCost(trip))
            {
                // Each invoice uses the merged cost: for example a rate of 12.50 with a quantity
                // of 1.5 gives an amount of 18.75, rounded to cents with halves going away from
                // zero.
                result.Add(new TripInvoices
                {
                    CurrencyDate = trip.ExchangeRateDate,
                    Trip = trip,
                    Currency = sanitarityCost.Currency,
                    InvoiceDate = trip.TripItems.FirstOrDefault(x => x.TripEvent == TripEventEnum.Finish)?.EventDate
                                  ?.ConvertToLocalTime().Date ??
                                  DateTime.Now.Date,
                    PaymentMethod = _paymentMethodsDictionary.Payroll,
                    CurrencyAvailableStatus = CurrencyAvailableStatus.Retrieved,
                    Rate = sanitarityCount,
                    Amount = Math.Round(sanitarityCost.Rate * sanitarityCost.Quantity, 2, MidpointRounding.AwayFromZero),
                    Description = $"{SanitarityDescription} {sanitarityCost.Rate.ToAmountString()}{sanitarityCost.Currency.Code} x {sanitarityCost.Quantity}"
                });
            }
            trip.TripInvoices.AddRange(result);
            // Replaces the collection with a new bindable collection of the same items instead of
            // keeping the list the items were added to.
            trip.TripInvoices = new Caliburn.Micro.BindableCollection<TripInvoices>(trip.TripInvoices);
            return result;
        }

        private Country GetCountryForAllowance(DayDetails day)
        {
            // In Europe mode every day uses the single Europe entry, so the allowance no longer
            // depends on the country actually visited.
            if (_sanitarityCostMode == TripSanitarityCostMode.EuropeMode)
            {
                return _countriesDictionary.Europe;
            }
            return day.LastForeignCountry;
        }

        private List<SanitarityCost> CalculateSanitarityCost(Trip trip)
        {
            List<SanitarityCost> sanitarityCosts = new List<SanitarityCost>();

            // The order sets only the order of the merged result, since MergeCosts keeps entries
            // in the order they first appear.
            foreach (DayDetails day in GetForeignDayDetails(trip).OrderByDescending(x => x.ForeignCountryDuration).ToList())
            {
                if (IsSanitarityEnabledForDriverForDay(day.DayEndDate.ConvertToLocalTime()))
                {
                    // The rate is looked up for the window's end time, so a window that crosses
                    // into a new allowance period gets the newer rate.
                    TripAllowanceConfiguration config = _allowanceLoader.LoadMostProbablyAllowance(GetCountryForAllowance(day), day.DayEndDate);
                    if (config != null && config.AllowanceSanitarityRate != null)
                    {
                        sanitarityCosts.Add(new SanitarityCost
                        {
                            Quantity = TripFactor.CreateAwayFactor(day.ForeignCountryDuration),
                            Currency = config.AllowanceSanitarityCurrency,
                            Rate = config.AllowanceSanitarityRate.Value
                        });
                    }
                }
            }

            return MergeCosts(sanitarityCosts);
        }

        /// <summary>
        /// Each part whose country carries the Europe code spends its size over the foreign days
        /// from the day it starts up to, but not including, the day the next such part starts.
        /// </summary>
        private List<SanitarityCost> CalculateSanitarityCostForParts(Trip trip)
        {
            List<SanitarityCost> sanitarityCosts = new List<SanitarityCost>();
            List<DayDetails> foreignDays = GetForeignDayDetails(trip).ToList();
            List<TripPart> europeParts = trip.TripParts.Where(x => x.Country.NationId == NationalityCodesConverter.EuropeCountryCode).OrderBy(x => x.PartDate).ToList();
            for (int i = 0; i < europeParts.Count; i++)
            {
                DayDetails day = foreignDays.FirstOrDefault(x => x.DayStartDate <= europeParts[i].PartDate && x.DayEndDate > europeParts[i].PartDate);
                if (day is null)
                {
                    continue; //we shouldn't end up here (it's foreign part but not foreign day...)
                }
                // Works because foreignDays is in time order, which GetForeignDayDetails produces
                // by walking the windows forward.
                List<DayDetails> daysForConsideration = foreignDays.Skip(foreignDays.IndexOf(day)).ToList();
                if (i + 1 < europeParts.Count)
                {
                    DayDetails nextDay =
                        daysForConsideration.FirstOrDefault(x =>
                            x.DayStartDate <= europeParts[i + 1].PartDate && x.DayEndDate > europeParts[i + 1].PartDate);
                    if (nextDay != null)
                    {
                        daysForConsideration = daysForConsideration.Take(daysForConsideration.IndexOf(nextDay)).ToList();
                    }
                }
                // Copied so that counting down the duration does not change the part stored on the
                // trip.
                TripFactor partDuration = europeParts[i].PartSize.Copy();
                // Any remainder of 0.1 or less is dropped: a part of size 1.05 charges one day and
                // leaves 0.05 uncharged.
                while (partDuration.ToDecimal() > 0.1M && daysForConsideration.Any())
                {
                    DayDetails nextDay = daysForConsideration.First();
                    daysForConsideration.RemoveAt(0);
                    // A skipped day is still used up, so its share of the part is moved to the
                    // next day rather than lost.
                    if (!IsSanitarityEnabledForDriverForDay(nextDay.DayEndDate.ConvertToLocalTime()))
                    {
                        continue;
                    }
                    TripAllowanceConfiguration config = _allowanceLoader.LoadMostProbablyAllowance(GetCountryForAllowance(nextDay), nextDay.DayEndDate);
                    if (config is null || config.AllowanceSanitarityRate is null)
                    {
                        continue;
                    }
                    TripFactor decreaseValue = new TripFactor {FactorNumeratorPart = 1};
                    // A part of 2.5 over three usable days gives quantities 1, 1 and 0.5, after
                    // which the duration is zero and the loop stops.
                    if (partDuration.ToDecimal() < 1)
                    {
                        decreaseValue = partDuration;
                        partDuration = new TripFactor();
                    }
                    else
                    {
                        partDuration.AddIntegerPart(-1);
                    }
                    sanitarityCosts.Add(new SanitarityCost
                    {
                        Currency = config.AllowanceSanitarityCurrency,
                        Rate = config.AllowanceSanitarityRate.Value,
                        Quantity = decreaseValue,
                    });
                }
            }
            return MergeCosts(sanitarityCosts);
        }

        /// <summary>
        /// Sums the quantities of costs that share rate and currency, keeping first-seen order: 10
        /// EUR × 1 plus 10 EUR × 0.5 becomes 10 EUR × 1.5.
        /// </summary>
        private List<SanitarityCost> MergeCosts(List<SanitarityCost> source)
        {
            List<SanitarityCost> result = new List<SanitarityCost>();
            foreach (var item in source)
            {
                SanitarityCost resultItem = result.FirstOrDefault(x => x.Rate == item.Rate && x.Currency.Equals(item.Currency));
                if (resultItem is null)
                {
                    // Starts from an empty factor so the first item's quantity is added rather
                    // than shared with the source entry.
                    resultItem = new SanitarityCost { Rate = item.Rate, Currency = item.Currency, Quantity = new TripFactor() };
                    result.Add(resultItem);
                }
                resultItem.Quantity += item.Quantity;
            }
            return result;
        }

        /// <summary>
        /// Returns one entry per 24-hour window that has foreign time, in time order; a trip
        /// missing a dated begin or finish event yields no days.
        /// </summary>
        private List<DayDetails> GetForeignDayDetails(Trip trip)
        {

            List<DayDetails> result = new List<DayDetails>();
            TripItem beginItem = trip.TripItems.FirstOrDefault(x => x.TripEvent == TripEventEnum.Begin);
            TripItem endItem = trip.TripItems.FirstOrDefault(x => x.TripEvent == TripEventEnum.Finish);
            if (beginItem?.EventDate is null || endItem?.EventDate is null)
            {
                return result;
            }

            // Only events inside the begin–finish range that set or end a country are kept, so
            // other event types do not split the time.
            var itemsSortedByDate = trip.TripItems.Where(x =>
                    x.EventDate >= beginItem.EventDate && x.EventDate <= endItem.EventDate &&
                    (x.TripEvent == TripEventEnum.Begin || x.TripEvent == TripEventEnum.Finish ||
                     x.TripEvent == TripEventEnum.ChangeCountry))
                .ToList();

            // Windows count from the begin time, not from midnight: a trip from 08:00 on one day
            // to 14:00 two days later gives two full windows and a last one from 08:00 to 14:00.
            for (DateTime day = beginItem.EventDate.Value; day < endItem.EventDate.Value; day = day.AddDays(1))
            {
                DateTime dayEndDate = day.AddDays(1);
                if (dayEndDate > endItem.EventDate.Value)
                {
                    dayEndDate = endItem.EventDate.Value;
                }
                List<TripItem> itemsInDay = itemsSortedByDate.Where(x => x.EventDate >= day && x.EventDate <= dayEndDate)
                    .OrderBy(x => x.EventDate).ToList();
                // Adds boundary items at the window start and end when none exist, so the foreign
                // time is measured across the whole window. These items take the country of the
                // last item before their own time, or the homeland if there is none.
                if (!itemsInDay.Any() || itemsInDay.FirstOrDefault(x => x.EventDate == day) is null)
                {
                    itemsInDay.Add(new TripItem
                    {
                        EventDate = day,
                        TripEvent = TripEventEnum.ChangeCountry,
                        DestinationCountry = itemsSortedByDate.LastOrDefault(x => x.EventDate < day)?.DestinationCountry ?? _countriesDictionary.Homeland
                    });
                }
                if (!itemsInDay.Any() || itemsInDay.FirstOrDefault(x => x.EventDate == dayEndDate) is null)
                {
                    itemsInDay.Add(new TripItem
                    {
                        EventDate = dayEndDate,
                        TripEvent = TripEventEnum.ChangeCountry,
                        DestinationCountry =
                            itemsSortedByDate.LastOrDefault(x => x.EventDate < dayEndDate)?.DestinationCountry ??
                            _countriesDictionary.Homeland
                    });
                }
                // Boundary items were appended at the end, so the list is sorted again before
                // intervals are measured in time order.
                itemsInDay = itemsInDay.OrderBy(x => x.EventDate).ToList();
                DayDetails dayDetails = new DayDetails
                {
                    DayStartDate = day,
                    DayEndDate = dayEndDate,
                    ForeignCountryDuration = GetForeignTimeInDay(itemsInDay),
                    LastForeignCountry = itemsInDay.LastOrDefault(x => x.DestinationCountry?.Homeland == false)?.DestinationCountry
                };
                // Windows spent wholly at home are left out, so callers see only days that can
                // carry a cost.
                if (dayDetails.ForeignCountryDuration > TimeSpan.Zero && dayDetails.LastForeignCountry != null && !dayDetails.LastForeignCountry.Homeland)
                {
                    result.Add(dayDetails);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds each gap between consecutive items whose earlier item is in a foreign country: home
        /// at 08:00, abroad at 12:00 and a window end at 08:00 next day give 20 hours.
        /// </summary>
        private TimeSpan GetForeignTimeInDay(List<TripItem> itemsInDay)
        {
            TimeSpan result = TimeSpan.Zero;
            for (int i = 0; i < itemsInDay.Count - 1; i++)
            {
                TripItem item = itemsInDay[i];
                TripItem nextItem = itemsInDay[i + 1];
                if (item.DestinationCountry != null && !item.DestinationCountry.Homeland)
                {
                    // A missing date on either item makes the gap count as zero.
                    result += nextItem.EventDate - item.EventDate ?? TimeSpan.Zero;
                }
            }
            return result;
        }

        /// <summary>
        /// A day is enabled only if no active contract for that local time asks to skip these
        /// invoices and the day is on or after the cut-off.
        /// </summary>
        private bool IsSanitarityEnabledForDriverForDay(DateTime dayInLocal)
        {
            var driverContract = _driverContractReader.FindActiveContract(dayInLocal);
            if (driverContract != null && driverContract.SkipSanitarityInvoiceGeneration)
            {
                return false;
            }
            return dayInLocal >= SanitarityStartTime;
        }

        /// <summary>
        /// One 24-hour window of the trip, with its bounds in the same time as the trip events.
        /// </summary>
        private class DayDetails
        {
            public DateTime DayStartDate { get; set; }
            public DateTime DayEndDate { get; set; }
            public TimeSpan ForeignCountryDuration { get; set; }
            public Country LastForeignCountry { get; set; }
        }

        /// <summary>
        /// One charge line before invoicing; Quantity is the number of days, possibly fractional,
        /// that the rate applies to.
        /// </summary>
        private class SanitarityCost
        {
            public decimal Rate { get; set; }
            public CurrencyCode Currency { get; set; }
            public TripFactor Quantity { get; set; }
        }
    }
}
