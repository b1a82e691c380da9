/*
 * Loads the trips of a set of drivers for a period together with their trip parts, and splits each
 * trip's allowance into homeland and away amounts. The loaded trips are then turned into foreign
 * allowance reports, either as CSV text or as rows of strings for a spreadsheet. PrepareModel or
 * ForceTrips must run before any Prepare* report method, because every report reads _loadedTrips
 * and that field is null until one of them sets it. The general reports give one line per driver
 * with the summed away amount, sorted by name. The detailed reports list each driver's trip parts
 * outside the PolandCountryCode nation, followed by a per-driver sum and a blank row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Trips.TripParts;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.Trips
{
    public class ForeignAllowancesModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// The one piece of state shared by all report methods; each call to PrepareModel or
        /// ForceTrips replaces it as a whole.
        /// </summary>
        private List<Trip> _loadedTrips;

        public ForeignAllowancesModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public List<Trip> LoadedTrips => _loadedTrips;

        /// <summary>
        /// Stores the caller's list as given, skipping the storage load and the homeland/away
        /// split, so the reports show whatever amounts the trips already hold.
        /// </summary>
        public void ForceTrips(List<Trip> trips)
        {
            _loadedTrips = trips;
        }

        public void PrepareModel(List<Driver> drivers, DateTime startTime, DateTime endTime, TripFilter filter, bool onlySettled)
        {
            _loadedTrips = LoadTrips(drivers, startTime, endTime, filter, onlySettled); 
        }
        
        private List<Trip> LoadTrips(List<Driver> drivers, DateTime startTime, DateTime endTime, TripFilter filter, bool onlySettled)
        {
            List<Trip> finalTrips = new List<Trip>();

            // A null driver list, or any null entry in it, gives an empty trip list without
            // opening a connection, so the reports then contain only headers.
            if (drivers == null || drivers.Any(d => d == null))
            {
                return finalTrips;
            }

            // Both storages share this one connection, and it is disposed when the block ends,
            // after all trips and parts have been read.
            using (IUnitOfWork uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                Storage.TripStorage tripstorage = new Storage.TripStorage(uow);
                ICollection<Trip> loadedTrips = tripstorage.LoadAll(drivers.Select(x => x.DriverId).ToList(), startTime, endTime, filter, onlySettled);

                Storage.TripPartStorage tpStorage = new Storage.TripPartStorage(uow);
                // All parts for the loaded trips come back in one call, keyed by trip id.
                Dictionary<int, List<TripPart>> loadedTripParts =  tpStorage.LoadAll(loadedTrips.Select(x => x.Id).ToList());

                TripPartArithmetic tpa = new TripPartArithmetic();
                foreach (var trip in loadedTrips)
                {
                    // A trip with no parts gets an empty collection, so the report loops over
                    // TripParts can run without null checks.
                    trip.TripParts = loadedTripParts.ContainsKey(trip.Id) ? new Caliburn.Micro.BindableCollection<TripPart>(loadedTripParts[trip.Id]) : new Caliburn.Micro.BindableCollection<TripPart>();

                    // Only parts whose Country is marked Homeland go to the homeland amount. Every
                    // other part, including one with a null Country, goes to the away amount: with
                    // parts for the homeland, a foreign country and no country, the last two are
                    // summed as away.
                    trip.HomelandAllowanceAmount = tpa.SumTripParts(trip.TripParts.Where(x => x.Country?.Homeland == true).ToList());
                    trip.AwayAllowanceAmount = tpa.SumTripParts(trip.TripParts.Where(x => x.Country?.Homeland != true).ToList());
                    finalTrips.Add(trip);
                }
            }

            return finalTrips;
        }

        public string PrepareGeneralCsv()
        {
            string[] tableColumns = { Resources.ExternalId, Resources.Driver, Resources.ForeignAllowancesSum };

            // Builds one entry per driver group, summing AwayAllowanceAmount over all of that
            // driver's trips, and orders the entries by FullName.
            var sortedTrips = _loadedTrips.GroupBy(t => t.Driver).Select(d => new
                { ExternalId = d.Key.ExternalId, FullName = d.Key.FullName, AwayAllowanceAmount = d.ToList().Sum(i => i.AwayAllowanceAmount) }).OrderBy(d=>d.FullName).ToList();

            // The sums are formatted as text with ToCsvAmountString and passed to CsvGenerator as
            // plain object rows, using ";" as the separator.
            return CsvGenerator.Generate(tableColumns, sortedTrips.Select(trip => new { ExternalId = trip.ExternalId, FullName = trip.FullName, AwayAllowanceAmount = trip.AwayAllowanceAmount.ToCsvAmountString() }).Cast<object>().ToList(), true, ";");

        }

        public string PrepareDetailedCsv()
        {
            string[] countryTableColumns = { Resources.Country, Resources.Time, Resources.DietQuantity, Resources.Rate, Resources.Amount, Resources.ExchangeRate, Resources.ExchangeRateTableNumber, Resources.AmountPLN };
            const string separator = ";";

            // Driver groups are kept in grouping order here, unlike the general report, which
            // sorts by name.
            var driversWithDiets = _loadedTrips.GroupBy(t => t.Driver).ToList();

            // This one list mixes rows of different shapes: two-field driver header rows,
            // eight-field trip-part rows, sum rows and empty separator rows.
            List<object> driversWithDietsForCsv = new List<object>();

            foreach (var driverWithDiets in driversWithDiets)
            {
                var driver = driverWithDiets.Key;
                var allTrips = driverWithDiets.ToList();
                // Restarts at zero for each driver, so each sum row covers only that driver's
                // parts.
                decimal allowanceSum = 0;

                driversWithDietsForCsv.Add(new { _header = Resources.ExternalId, value = driver.ExternalId });
                driversWithDietsForCsv.Add(new { _header = Resources.Driver, value = driver.FullName });
                foreach (var trip in allTrips)
                {
                    foreach (var tp in trip.TripParts)
                    {
                        // Parts with NationId 40 are skipped both from the rows and from the sum;
                        // a part with a null Country is kept with an empty name.
                        if (tp.Country?.NationId != NationalityCodesConverter.PolandCountryCode)
                        {
                            // Time shows the total hours followed by the minutes, so a 1 day 2 h 5
                            // min part becomes "26:05". Several rates are joined with "/", and a
                            // missing exchange rate is shown as "-".
                            driversWithDietsForCsv.Add(new
                            {
                                CountryName = tp.Country?.Name ?? string.Empty,
                                Time = $"{(tp.PartDuration.Days * 24 + tp.PartDuration.Hours).ToString("D2")}:{tp.PartDuration.Minutes.ToString("D2")}",
                                Quantity = tp.PartSize.ToString(),
                                Rate = String.Join("/", tp.PartRates.Select(x => x.RateValue.ToCsvAmountString() + " " + x.Currency?.Code ?? string.Empty)),
                                Amount = tp.Amount.ToCsvAmountString(),
                                ExchangeRate = tp.ExchangeRate == null ? "-" : tp.ExchangeRate.ToCsvAmountString(),
                                ExchangeRateTableNumber = tp.ExchangeRateTableNumber,
                                HomelandCurrencyRate = tp.HomelandCurrencyRate.ToCsvAmountString()
                            });
                            // The sum adds HomelandCurrencyRate, the value shown in the last
                            // column, not Amount.
                            allowanceSum += tp.HomelandCurrencyRate;
                        }
                    }
                }

                driversWithDietsForCsv.Add(new { _header = Resources.Sum, sum = allowanceSum.ToCsvAmountString() });
                // The empty object becomes a blank row that separates one driver's block from the
                // next.
                driversWithDietsForCsv.Add(new { });
            }

            return CsvGenerator.Generate(countryTableColumns, driversWithDietsForCsv, true, separator);
        }

        public List<List<string>> PrepareGeneralXlsx()
        {
            string[] tableColumns = { Resources.ExternalId, Resources.Driver, Resources.ForeignAllowancesSum };

            // The first row is a copy of the column headers, and the data rows follow it.
            var resultData = new List<List<string>>() { tableColumns.Select(x=>x).ToList() };
            var sortedTrips = _loadedTrips.GroupBy(t => t.Driver).Select(d => new
                { ExternalId = d.Key.ExternalId, FullName = d.Key.FullName, AwayAllowanceAmount = d.ToList().Sum(i => i.AwayAllowanceAmount) })
                                        .OrderBy(d=>d.FullName).ToList();

            foreach (var trip in sortedTrips)
            {
                // Same per-driver sums and name order as the general CSV, but each row is a list
                // of cells.
                resultData.Add(new List<string> { trip.ExternalId, trip.FullName, trip.AwayAllowanceAmount.ToCsvAmountString()});
            }

            return resultData;
        }

        public List<List<string>> PrepareDetailedXlsx()
        {
            string[] countryTableColumns = { Resources.Country, Resources.Time, Resources.DietQuantity, Resources.Rate, Resources.Amount, Resources.ExchangeRate, Resources.ExchangeRateTableNumber, Resources.AmountPLN };
            var resultData = new List<List<string>>(){countryTableColumns.Select(x => x).ToList()};

            // Uses the same grouping as the detailed CSV and is not sorted by name.
            var driversWithDiets = _loadedTrips.GroupBy(t => t.Driver).ToList();


            foreach (var driverWithDiets in driversWithDiets)
            {
                var driver = driverWithDiets.Key;
                var allTrips = driverWithDiets.ToList();
                decimal allowanceSum = 0;

                // Driver header rows have two cells, while part rows have eight, so row lengths
                // vary across the result.
                resultData.Add(new List<string>() { Resources.ExternalId, driver.ExternalId });
                resultData.Add(new List<string>() { Resources.Driver, driver.FullName });
                foreach (var trip in allTrips)
                {
                    foreach (var tp in trip.TripParts)
                    {
                        // Applies the same country filter as the detailed CSV, so both formats
                        // list the same parts and give the same sums.
                        if (tp.Country?.NationId != NationalityCodesConverter.PolandCountryCode)
                        {
                            resultData.Add(new List<string>()
                            {
                                tp.Country?.Name ?? string.Empty,
                                $"{(tp.PartDuration.Days * 24 + tp.PartDuration.Hours).ToString("D2")}:{tp.PartDuration.Minutes.ToString("D2")}",
                                tp.PartSize.ToString(),
                                String.Join("/", tp.PartRates.Select(x => x.RateValue.ToCsvAmountString() + " " + x.Currency?.Code ?? string.Empty)),
                                tp.Amount.ToCsvAmountString(),
                                tp.ExchangeRate == null ? "-" : tp.ExchangeRate.ToCsvAmountString(),
                                tp.ExchangeRateTableNumber,
                                tp.HomelandCurrencyRate.ToCsvAmountString()
                            });
                            allowanceSum += tp.HomelandCurrencyRate;
                        }
                    }
                }

                resultData.Add(new List<string>() { Resources.Sum, allowanceSum.ToCsvAmountString() });
                // The empty list acts as a blank separator row between drivers.
                resultData.Add(new List<string>());
            }

            return resultData;
        }
    }
}
