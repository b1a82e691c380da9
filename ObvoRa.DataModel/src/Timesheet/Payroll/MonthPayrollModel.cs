/*
 * Computes a driver's monthly payroll figures for a timesheet part and hands them to
 * MonthPayrollCalculator. The figures are foreign-country allowances, Europe allowances, a Europe
 * PIT base, Polish trip pay and trip costs. All drivers' trips for the period, with their parts,
 * items and invoices, are loaded from storage in one batch on first need and cached for every
 * later call. Each figure is taken from the timesheet part when it already holds a value, and
 * otherwise derived from the cached trips. A trip that crosses a month boundary, or starts before
 * the mobility package change date, is copied with cut loading and unloading items, its parts are
 * regenerated, and what belongs to other months is subtracted.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.DataModel.Trips.TripParts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Payroll
{
    public class MonthPayrollModel : IMonthPayrollModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;

        /// <summary>
        /// Refreshed once in the constructor; its Configuration is passed to every calculator built
        /// in GetModelForPart.
        /// </summary>
        private readonly ITimesheetDriverConfigurationModel _timesheetConfiguration;
        private readonly ITripAllowanceLoader _allowanceLoader;
        /// <summary>
        /// Created with an empty timesheet list and shared by every calculator this model builds.
        /// </summary>
        private readonly LumpSumSettlementModel _settlementModel;

        /// <summary>
        /// Null until AllLoadedTrips is first read and not reset afterwards, so every later call in
        /// this instance works on the same loaded trips.
        /// </summary>
        private List<Trip> _allLoadedTrips;

        // All drivers' trips for the whole period, loaded once on first use.
        private List<Trip> AllLoadedTrips => _allLoadedTrips ?? (_allLoadedTrips = GetTrips(_drivers, _periodStartTime, _periodEndTime));

        /// <summary>
        /// PIT base per unit of Europe part size: a part of size 2.5 gets an amount of 2.5 × 20 =
        /// 50.00, rounded to two places with midpoints away from zero.
        /// </summary>
        public const decimal EuropePitRate = 20.0m;

        private readonly DateTime _periodStartTime;
        private readonly DateTime _periodEndTime;
        private readonly List<Driver> _drivers;

        /// <summary>
        /// The period is widened to whole months: a start on the 14th becomes the 1st of that
        /// month, and an end anywhere in a month becomes its last day with hours. GetTrips
        /// therefore loads every trip that intersects any covered month.
        /// </summary>
        public MonthPayrollModel(List<Driver> drivers, DateTime periodStartTime, DateTime periodEndTime, IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _timesheetConfiguration = _modelCreator.Create<TimesheetDriverConfigurationModel>();
            _timesheetConfiguration.RefreshModel();
            _drivers = drivers;
            _periodStartTime = periodStartTime.ToMonthFirstDay();
            _periodEndTime = periodEndTime.Date.ToMonthLastDayWithHours();
            _allowanceLoader = new TripAllowanceLoader(unitOfWorkFactory);
            // Polish trip pay counts ended trips unless a caller sets another filter before
            // calling GetModelForPart.
            PolishTripsFilter = TripFilter.Ended;
            _settlementModel = new LumpSumSettlementModel(_unitOfWorkFactory, _modelCreator, new List<TimesheetModel>());
        }

        public TripFilter PolishTripsFilter { get; set; }

        /// <summary>
        /// Each figure is computed for the month of the timesheet part, from its first day to its
        /// last day with hours, not for the wider constructor period. The calculator then combines
        /// the figures with the December-in-January setting.
        /// </summary>
        public MonthPayroll GetModelForPart(Driver driver, TimesheetPartModel timesheetPart)
        {
            bool checkDecemberPayedInJanuary = _modelCreator.Create<PayDecemberTimesheetInJanuaryConfiguration, ConfigurationName>().Value;
            List<Trip> tripsForTimesheetPart = GetTripsForTimesheetPart(driver, timesheetPart);

            decimal foreignPartsSumForMonth = GetForeignPartsSumForMonth(tripsForTimesheetPart, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.ToMonthLastDayWithHours(), timesheetPart);
            decimal europePartsSumForMonth = GetEuropePartsSumForMonth(tripsForTimesheetPart, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.ToMonthLastDayWithHours(), timesheetPart);
            decimal europePartsPitForMonth = GetEuropePartsPitForMonth(tripsForTimesheetPart, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.ToMonthLastDayWithHours(), timesheetPart);

            decimal polishTripsSum = GetPolishTripsSum(driver, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.ToMonthLastDayWithHours(), timesheetPart);
            decimal tripCosts = GetTripCosts(driver, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.ToMonthLastDayWithHours(), timesheetPart);

            MonthPayrollCalculator calculator = new MonthPayrollCalculator(_modelCreator, _timesheetConfiguration.Configuration, _settlementModel);
            return calculator.GetModelForPart(driver, timesheetPart, checkDecemberPayedInJanuary, foreignPartsSumForMonth, europePartsSumForMonth, europePartsPitForMonth, polishTripsSum, tripCosts);
        }

        private List<Trip> GetTripsForTimesheetPart(Driver driver, TimesheetPartModel timesheetPart)
        {
            // An empty list is enough here because each of the three foreign sum methods returns
            // its stored value before looking at trips; Polish pay and trip costs read
            // AllLoadedTrips themselves.
            if (timesheetPart.ForeignTripsAmount != null && timesheetPart.EuropePartsSum != null && timesheetPart.EuropePartsPitSum != null)
            {
                return new List<Trip>();
            }

            return GetTripsForDriver(driver, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.ToMonthLastDayWithHours());
        }

        /// <summary>
        /// Sums the non-homeland, non-Europe allowance parts of the driver's trips that overlap the
        /// month and end after the mobility package change date. A stored ForeignTripsAmount takes
        /// precedence.
        /// </summary>
        private decimal GetForeignPartsSumForMonth(List<Trip> trips, DateTime monthFirstDay, DateTime startDate, DateTime endDate, TimesheetPartModel timesheetPart)
        {
            if (timesheetPart.ForeignTripsAmount.HasValue)
            {
                return timesheetPart.ForeignTripsAmount.Value;
            }

            decimal foreignPartsSum = 0.0m;
            TripPartArithmetic tripPartArithmetic = new TripPartArithmetic();

            // Local dates are converted to UTC before comparing with trip dates. A trip ending
            // exactly at the month start is excluded, as is one starting exactly at the month end.
            var filteredTrips = trips.Where(x => x.EndDate > DateTimeLocalUtcConverter.ConvertToUniversalTime(TimesheetForeignCountryAmounts.MobilityPackageFirstChanges) &&
                x.EndDate > DateTimeLocalUtcConverter.ConvertToUniversalTime(startDate) &&
                x.StartDate < DateTimeLocalUtcConverter.ConvertToUniversalTime(endDate));
            foreach (Trip trip in filteredTrips)
            {
                foreignPartsSum += GetPartSumForTrip(trip, FilterTripParts(trip.TripParts, false, false), monthFirstDay, startDate, endDate, tripPartArithmetic, false, false);
            }

            return foreignPartsSum;
        }

        /// <summary>
        /// Same trip selection as the foreign sum, but only parts whose country carries the Europe
        /// code are counted. A stored EuropePartsSum takes precedence.
        /// </summary>
        private decimal GetEuropePartsSumForMonth(List<Trip> trips, DateTime monthFirstDay, DateTime startDate, DateTime endDate, TimesheetPartModel timesheetPart)
        {
            if (timesheetPart.EuropePartsSum.HasValue)
            {
                return timesheetPart.EuropePartsSum.Value;
            }

            decimal europePartsSum = 0.0m;
            TripPartArithmetic tripPartArithmetic = new TripPartArithmetic();

            var filteredTrips = trips.Where(x => x.EndDate > DateTimeLocalUtcConverter.ConvertToUniversalTime(TimesheetForeignCountryAmounts.MobilityPackageFirstChanges) &&
                x.EndDate > DateTimeLocalUtcConverter.ConvertToUniversalTime(startDate) &&
                x.StartDate < DateTimeLocalUtcConverter.ConvertToUniversalTime(endDate));
            foreach (Trip trip in filteredTrips)
            {
                europePartsSum += GetPartSumForTrip(trip, FilterTripParts(trip.TripParts, true, false), monthFirstDay, startDate, endDate, tripPartArithmetic, true, false);
            }

            return europePartsSum;
        }

        private decimal GetEuropePartsPitForMonth(List<Trip> trips, DateTime monthFirstDay, DateTime startDate, DateTime endDate, TimesheetPartModel timesheetPart)
        {
            if (timesheetPart.EuropePartsPitSum.HasValue)
            {
                return timesheetPart.EuropePartsPitSum.Value;
            }

            decimal europePartsPitSum = 0.0m;
            TripPartArithmetic tripPartArithmetic = new TripPartArithmetic();

            var filteredTrips = trips.Where(x => x.EndDate > DateTimeLocalUtcConverter.ConvertToUniversalTime(TimesheetForeignCountryAmounts.MobilityPackageFirstChanges) &&
                x.EndDate > DateTimeLocalUtcConverter.ConvertToUniversalTime(startDate) &&
                x.StartDate < DateTimeLocalUtcConverter.ConvertToUniversalTime(endDate));
            foreach (Trip trip in filteredTrips)
            {
                // Europe parts are copied so that overwriting Amount with the PIT rate leaves the
                // trip's own parts unchanged. When GetPartSumForTrip regenerates a trimmed trip,
                // FilterTripParts applies the same rate again.
                List<TripPart> europeParts = trip.TripParts.Where(x => x.Country.NationId == NationalityCodesConverter.EuropeCountryCode).Select(x => x.Copy()).ToList();

                europeParts.ForEach(x => x.Amount = Math.Round(x.PartSize.ToDecimal() * EuropePitRate, 2, MidpointRounding.AwayFromZero));
                europePartsPitSum += GetPartSumForTrip(trip, europeParts, monthFirstDay, startDate, endDate, tripPartArithmetic, true, true);
            }

            return europePartsPitSum;
        }

        /// <summary>
        /// A stored PolishTripsAmount takes precedence. Otherwise this sums AmountToPay over the
        /// driver's trips whose destination country is the homeland, selected for the month by
        /// PolishTripsFilter. A trip with no destination country is not counted.
        /// </summary>
        private decimal GetPolishTripsSum(Driver driver, DateTime startDate, DateTime endDate, TimesheetPartModel timesheetPart)
        {
            if (timesheetPart.PolishTripsAmount.HasValue)
            {
                return timesheetPart.PolishTripsAmount.Value;
            }
            return AllLoadedTrips.Where(x => x.Driver.DriverId.Value == driver.DriverId.Value && x.DestinationCountry?.Homeland == true).ToList().FilterTrips(PolishTripsFilter, startDate, endDate).Sum(x => x.AmountToPay);
        }

        /// <summary>
        /// A negative TripCosts means no stored value, while zero counts as stored. Otherwise this
        /// sums AmountPLN of the driver's trip invoices dated within the month, inclusive at both
        /// ends.
        /// </summary>
        private decimal GetTripCosts(Driver driver, DateTime startDate, DateTime endDate, TimesheetPartModel timesheetPart)
        {
            if (timesheetPart.TripCosts >= 0)
            {
                return timesheetPart.TripCosts;
            }

            return AllLoadedTrips.Where(x => x.Driver.DriverId.Value == driver.DriverId.Value).ToList().SelectMany(x => x.TripInvoices).Where(x => x.InvoiceDate >= startDate && x.InvoiceDate <= endDate).Sum(x => x.AmountPLN);
        }

        /// <summary>
        /// Returns the share of the given parts' total that belongs to the range from startDate to
        /// endDate, regenerating trimmed copies of the trip where it sticks out.
        /// </summary>
        private decimal GetPartSumForTrip(Trip trip, List<TripPart> tripParts, DateTime monthFirstDay, DateTime startDate, DateTime endDate, TripPartArithmetic tripPartArithmetic, bool forEurope, bool forPit)
        {
            decimal tripPartSum = tripPartArithmetic.SumTripParts(tripParts);
            // A trip wholly inside the month normally gets its full total. If it started before
            // the mobility package change date, it is also regenerated from that date on, and the
            // smaller of the two totals is used. Trimming the end is off in that call, so the
            // default end date is ignored.
            if (trip.StartDate >= DateTimeLocalUtcConverter.ConvertToUniversalTime(startDate) &&
                trip.EndDate <= DateTimeLocalUtcConverter.ConvertToUniversalTime(endDate))
            {
                if (trip.StartDate < DateTimeLocalUtcConverter.ConvertToUniversalTime(TimesheetForeignCountryAmounts.MobilityPackageFirstChanges))
                {
                    decimal tripPartSumAfterCut = GetPartSumForTrimmedTrip(trip, TimesheetForeignCountryAmounts.MobilityPackageFirstChanges, default, true, false, forEurope, forPit);

                    if (tripPartSumAfterCut < tripPartSum)
                    {
                        return tripPartSumAfterCut;
                    }
                }

                return tripPartSum;
            }
            // trim current month
            if (startDate < TimesheetForeignCountryAmounts.MobilityPackageFirstChanges)
            {
                // A month that begins before the change date is counted only from that date
                // onward.
                startDate = TimesheetForeignCountryAmounts.MobilityPackageFirstChanges;
            }
            DateTime monthFirstDayUtc = DateTimeLocalUtcConverter.ConvertToUniversalTime(startDate);
            DateTime monthLastDayUtc = DateTimeLocalUtcConverter.ConvertToUniversalTime(endDate);

            // End bounds are exclusive: a trip ending exactly at the month's last moment counts as
            // ending outside it, so its end is trimmed.
            bool isStartWithinCurrentMonth = trip.StartDate >= monthFirstDayUtc && trip.StartDate < monthLastDayUtc;
            bool isEndWithinCurrentMonth = trip.EndDate >= monthFirstDayUtc && trip.EndDate < monthLastDayUtc;
            // Amount for the part of the trip before this month, taken from the trip cut to end at
            // startDate. It is zero when the trip starts within the month.
            decimal firstMonthTimesheetAmount = isStartWithinCurrentMonth ? 0.0m : GetPartSumForTrimmedTrip(trip, startDate, startDate, false, true, forEurope, forPit);
            decimal currentMonthTimesheetAmount = GetPartSumForTrimmedTrip(trip, startDate, endDate, !isStartWithinCurrentMonth, !isEndWithinCurrentMonth, forEurope, forPit);

            // Worked case with a total of 300. If earlier months take 300 or more, 0 is returned.
            // If the trip started earlier and ends this month, it gets total minus the earlier
            // share. If earlier 120 plus this month 200 gives 320, above the total, 180 is
            // returned.
            if (firstMonthTimesheetAmount >= tripPartSum)
            {
                return 0.0m;
            }
            if (isEndWithinCurrentMonth && !isStartWithinCurrentMonth)
            {
                return tripPartSum - firstMonthTimesheetAmount;
            }
            if (firstMonthTimesheetAmount + currentMonthTimesheetAmount > tripPartSum)
            {
                return (tripPartSum - firstMonthTimesheetAmount);
            }

            return currentMonthTimesheetAmount;
        }

        /// <summary>
        /// Regenerates the trip's parts on a copy whose loading is moved forward to
        /// startItemCutDate and whose unloading is moved back to endItemCutDate, then filters and
        /// sums them. Each cut applies only when its trim flag is set and the original item lies
        /// beyond the cut date.
        /// </summary>
        private decimal GetPartSumForTrimmedTrip(Trip trip, DateTime startItemCutDate, DateTime endItemCutDate, bool trimStart, bool trimEnd, bool forEurope, bool forPit)
        {
            Trip trimmedTrip = trip.Copy(true);
            TripPartArithmetic tripPartArithmetic = new TripPartArithmetic();
            DateTime startItemCutDateUtc = DateTimeLocalUtcConverter.ConvertToUniversalTime(startItemCutDate);
            DateTime endItemCutDateUtc = DateTimeLocalUtcConverter.ConvertToUniversalTime(endItemCutDate);
            TripItem loadingItem = trimmedTrip.TripItems.FirstOrDefault(x => x.TripEvent == TripEventEnum.Loading);
            TripItem unloadingItem = trimmedTrip.TripItems.FirstOrDefault(x => x.TripEvent == TripEventEnum.Unloading);

            // Without both a loading and an unloading item nothing is regenerated, and the copy's
            // existing parts are filtered and summed whole.
            if (loadingItem == null || unloadingItem == null)
            {
                return tripPartArithmetic.SumTripParts(FilterTripParts(trimmedTrip.TripParts, forEurope, forPit));
            }

            int homelandItemPartType = _modelCreator.Create<TripPartTypeConfiguration, ConfigurationName>().Value;
            TripPartGenerationMode foreignItemPartType = _modelCreator.Create<TripPartForeignCountryModeConfiguration, ConfigurationName>().Value;
            TripPartGenerationMode europePartType = _modelCreator.Create<TripPartEuropeModeConfiguration, ConfigurationName>().Value;
            // The configured modes are written onto the original trip, not the copy, and are then
            // read back from it for the generator.
            trip.ForeignCountryPartGenerationMode = foreignItemPartType;
            trip.HomlandPartGenerationMode = (TripPartGenerationMode)homelandItemPartType;

            if (trimStart && loadingItem.EventDate < startItemCutDateUtc)
            {
                trimmedTrip.TripItems.Remove(loadingItem);
                // The replacement loading gets the country the trip was heading to at the cut
                // moment, taken from the original trip's items, so parts generated after the cut
                // are attributed to that country.
                trimmedTrip.TripItems.Add(
                    new TripItem()
                    {
                        TripEvent = TripEventEnum.Loading,
                        DestinationCountry = GetDestinationCountryFromPreviousCountryChange(trip.TripItems.ToList(), startItemCutDateUtc),
                        EventDate = startItemCutDateUtc
                    });
            }
            if (trimEnd && unloadingItem.EventDate > endItemCutDateUtc)
            {
                trimmedTrip.TripItems.Remove(unloadingItem);
                // The replacement unloading carries only a date; no destination country is set on
                // it.
                trimmedTrip.TripItems.Add(
                    new TripItem()
                    {
                        TripEvent = TripEventEnum.Unloading,
                        EventDate = endItemCutDateUtc
                    });
            }

            var dest = _modelCreator.Create<DestinationCountriesDictionary>();
            var currency = _modelCreator.Create<CurrencyTableCache>();
            var setting = _modelCreator.Create<TripHomelandAllowanceDurationSourceConfiguration, ConfigurationName>().Value;
            // The allowance algorithm uses the destination dictionary, the cached currency tables
            // and the configured source for homeland allowance duration.
            TripAllowanceAlgorithm tripAllowanceAlgorithm = new TripAllowanceAlgorithm(dest, currency, setting);

            TripPartGenerator tripPartGenerator = new TripPartGenerator(_modelCreator, _allowanceLoader, dest, (int?)trip.HomlandPartGenerationMode ?? homelandItemPartType, trip.ForeignCountryPartGenerationMode ?? foreignItemPartType, europePartType);
            return tripPartArithmetic.SumTripParts(FilterTripParts(tripPartGenerator.GenerateTripParts(trimmedTrip, tripAllowanceAlgorithm), forEurope, forPit).ToList());
        }
        /// <summary>
        /// Drops homeland parts, then keeps either only Europe parts or only non-Europe parts. For
        /// PIT, parts are copied and their Amount replaced by PartSize × EuropePitRate, so items in
        /// the caller's list are not altered.
        /// </summary>
        private List<TripPart> FilterTripParts(IList<TripPart> tripParts, bool forEurope, bool forPit)
        {
            var foreignTripParts = tripParts.Where(x => !x.Country.Homeland).ToList();
            if (!forEurope)
            {
                foreignTripParts = foreignTripParts.Where(x => x.Country?.NationId != NationalityCodesConverter.EuropeCountryCode).ToList();
            }
            else
            {
                foreignTripParts = foreignTripParts.Where(x => x.Country?.NationId == NationalityCodesConverter.EuropeCountryCode).ToList();
            }

            if (forPit)
            {
                foreignTripParts = foreignTripParts.Select(x => x.Copy()).ToList();
                foreignTripParts.ForEach(x => x.Amount = Math.Round(x.PartSize.ToDecimal() * EuropePitRate, 2, MidpointRounding.AwayFromZero));
            }

            return foreignTripParts;
        }

        /// <summary>
        /// Returns the destination of the latest country change or loading strictly before
        /// trimDate, or null if there is none. Items are sorted by date first, so their stored
        /// order does not matter.
        /// </summary>
        private Country GetDestinationCountryFromPreviousCountryChange(List<TripItem> tripItems, DateTime trimDate)
        {
            TripItem lastItemBeforeTrim = tripItems.OrderBy(x => x.EventDate).LastOrDefault(x => x.EventDate < trimDate && (x.TripEvent == TripEventEnum.ChangeCountry || x.TripEvent == TripEventEnum.Loading));

            return lastItemBeforeTrim?.DestinationCountry;
        }

        /// <summary>
        /// Selects the driver's cached trips that intersect the given range, matching on the
        /// DriverId value.
        /// </summary>
        private List<Trip> GetTripsForDriver(Driver driver, DateTime startDate, DateTime endDate)
        {
            return AllLoadedTrips.Where(x => x.Driver.DriverId.Value == driver.DriverId.Value).ToList().FilterTrips(TripFilter.AllIntersectingPeriod, startDate, endDate);
        }

        /// <summary>
        /// Loads trips for all drivers in one query, then batch-loads their parts, items and cost
        /// invoices by trip id and attaches them as new collections. A trip absent from a
        /// dictionary keeps the collection it was loaded with. The connection is disposed when the
        /// method returns.
        /// </summary>
        private List<Trip> GetTrips(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            var trips = new List<Trip>();

            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                TripStorage tripStorage = new TripStorage(connection);
                var tripsForPayroll = tripStorage.LoadAll(drivers.Select(x => x.DriverId).ToList(), startDate, endDate, TripFilter.AllIntersectingPeriod);
                trips.AddRange(tripsForPayroll);

                TripPartStorage tripPartStorage = new TripPartStorage(connection);
                var tripPartsDictionary = tripPartStorage.LoadAll(tripsForPayroll.Select(x => x.Id).ToList());

                TripItemStorage tripItemStorage = new TripItemStorage(connection);
                var tripItemsDictionary = tripItemStorage.LoadAll(tripsForPayroll.Select(x => x.Id).ToList());

                TripInvoicesStorage tripInvoicesStorage = new TripInvoicesStorage(connection);
                var tripInvoicesDictionary = tripInvoicesStorage.LoadAllCosts(tripsForPayroll.Select(x => x.Id).ToList());
                foreach (var loadedTrip in tripsForPayroll)
                {
                    if (tripPartsDictionary.ContainsKey(loadedTrip.Id))
                    {
                        loadedTrip.TripParts = new Caliburn.Micro.BindableCollection<TripPart>(tripPartsDictionary[loadedTrip.Id]);
                    }

                    if (tripItemsDictionary.ContainsKey(loadedTrip.Id))
                    {
                        loadedTrip.TripItems = new Caliburn.Micro.BindableCollection<TripItem>(tripItemsDictionary[loadedTrip.Id]);
                    }

                    if (tripInvoicesDictionary.ContainsKey(loadedTrip.Id))
                    {
                        loadedTrip.TripInvoices = new Caliburn.Micro.BindableCollection<TripInvoices>(tripInvoicesDictionary[loadedTrip.Id]);
                    }
                }

                return trips;
            }
        }

        /// <summary>
        /// Groups a foreign parts total with a Europe total and a Europe duration.
        /// </summary>
        private class ForeignPartsDetails
        {
            public decimal ForeignPartsSum { get; set; }
            public decimal EuropeSum { get; set; }
            public decimal EuropeDuration { get; set; }
        }
    }
}
