/*
 * Builds and assigns trip numbers from a text pattern whose bracketed placeholders stand for a
 * running number, the month, the year and driver data. GetTripNumberType classifies a pattern by
 * which placeholder groups it contains. GenerateTripNumber fills the pattern from the earliest
 * item date and the driver. When the pattern has a running number, it tries 1, 2, 3 and so on
 * until the result is neither among the numbers already stored for that pattern nor found by a
 * per-candidate lookup. GetTripNumberCounter reads the running number back out of an existing trip
 * number by turning the pattern into a regular expression.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using log4net;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Trips
{
    public class TripNumberGenerator
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof (TripNumberGenerator));
        /// <summary>
        /// Put in place of [NUMER] so the filled pattern can be passed to the storage lookup for
        /// existing numbers and later swapped for digits or a regex group.
        /// </summary>
        private const string LikePattern = "%";
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TripNumberGenerator(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public const string DriverCustomId = "[ID]";

        public static TripNumberType GetTripNumberType(string pattern)
        {
            // Checks run from most to least specific. Month without year has no type of its own,
            // so month plus driver gives Driver, and month alone gives Simple.
            if (MonthPattern(pattern) && YearPattern(pattern) && DriverPattern(pattern))
            {
                return TripNumberType.DriverMonth;
            }
            if (YearPattern(pattern) && DriverPattern(pattern))
            {
                return TripNumberType.DriverYear;
            }
            if (MonthPattern(pattern) && YearPattern(pattern))
            {
                return TripNumberType.Month;
            }
            if (YearPattern(pattern))
            {
                return TripNumberType.Year;
            }
            if (DriverPattern(pattern))
            {
                return TripNumberType.Driver;
            }
            return TripNumberType.Simple;
        }

        /// <summary>
        /// Zwraca wygenerowany numer podróży
        /// </summary>
        public string BuildTripNumber(bool isHomeland, string pattern, string number, DateTime date, Driver driver)
        {
            string tripNumber = pattern;
            tripNumber = tripNumber.Replace("[NUMER]", number);
            // "[M]" is not a substring of "[MM]", nor "[RR]" of "[RRRR]", so these replacements do
            // not disturb each other. [M] drops a leading zero, so March gives 3 where [MM] gives
            // 03, while October stays 10.
            tripNumber = tripNumber.Replace("[M]", date.ToString("MM").TrimStart('0'));
            tripNumber = tripNumber.Replace("[MM]", date.ToString("MM"));
            tripNumber = tripNumber.Replace("[RR]", date.ToString("yy"));
            tripNumber = tripNumber.Replace("[RRRR]", date.ToString("yyyy"));
            tripNumber = tripNumber.Replace("[IMIE]", driver.Name);
            tripNumber = tripNumber.Replace("[NAZWISKO]", driver.Surname);
            // The surname is passed as the first argument, so [INICJAL] gives the surname's
            // initial followed by the first name's; a surname starting with K and a first name
            // starting with A give KA. Blank parts are skipped.
            tripNumber = tripNumber.Replace("[INICJAL]", GetFirstLetters(driver.Surname, driver.Name));
            tripNumber = tripNumber.Replace(DriverCustomId, driver.CustomId);
            if (isHomeland) {
                // The PL/ prefix is added after all placeholders are filled, so it is never itself
                // substituted.
                return "PL/" + tripNumber;
            }
            return tripNumber;
        }

        private static string GetFirstLetters(string name, string surname)
        {
            string initials = string.Empty;
            if (!string.IsNullOrWhiteSpace(name))
            {
                initials = name[0].ToString(CultureInfo.InvariantCulture);
            }
            if (!string.IsNullOrWhiteSpace(surname))
            {
                initials += surname[0].ToString(CultureInfo.InvariantCulture);
            }
            return initials;
        }

        public int GetTripNumberCounter(Trip trip)
        {
            try
            {
                // tylko wzorce zawierające "Numer losowy"
                // pozostałe wzorce nie generują numeru lub mają numer domyślny
                if (!NumberPattern(trip.TripNumberPattern))
                {
                    return 0;
                }
                // The trip's start date in local time fills the month and year. For pattern
                // [NUMER]/[MM] in March, this gives %/03, then ^(?<Number>\d+)/03$, so trip number
                // 7/03 yields 7.
                string pattern = BuildTripNumber(trip.IsHomelandTrip, trip.TripNumberPattern, LikePattern, trip.StartDate.ConvertToLocalTime(), trip.Driver);
                if (String.IsNullOrEmpty(trip.TripNumber))
                {
                    return 0;
                }
                Match match = Regex.Match(trip.TripNumber, "^" + pattern.Replace(LikePattern, "(?<Number>\\d+)") + "$");
                if (match.Success)
                {
                    var number = 0;
                    // A digit run too large for int leaves the result at zero, as does a
                    // non-matching number or any exception caught below.
                    int.TryParse(match.Groups["Number"].Value, out number);
                    return number;
                }
                return 0;
            }
            catch (Exception e)
            {
                _logger.Error("Wyjątek podczas pobierania numeru delegacji", e);
                return 0;
            }
        }

        public void GenerateTripNumber(Trip trip)
        {
            try
            {
                bool exists = false;
                int counter = 1;
                string result = String.Empty;

                // przeliczenie daty
                DateTime date = trip.TripItems.OrderBy(x => x.EventDate).Select(x => x.EventDate).FirstOrDefault().HasValue
                    ? trip.TripItems.OrderBy(x => x.EventDate).Select(x => x.EventDate).FirstOrDefault().GetValueOrDefault().ConvertToLocalTime()
                    : DateTime.MinValue;

                // zwykły wzorzec bez "Numeru losowego"
                if (!NumberPattern(trip.TripNumberPattern))
                {
                    // Without [NUMER], the filled pattern replaces any existing number directly,
                    // with no duplicate check.
                    trip.TripNumber = BuildTripNumber(
                        trip.IsHomelandTrip,
                        trip.TripNumberPattern,
                        "0",
                        date,
                        trip.Driver);
                    return;
                }

                // wyrażenie bazowe
                string pattern = BuildTripNumber(trip.IsHomelandTrip, trip.TripNumberPattern, LikePattern, date, trip.Driver);
                if (!String.IsNullOrEmpty(trip.TripNumber))
                {
                    // An existing number that already fits the pattern, with any digits in the
                    // number's place, is kept, so regenerating does not renumber the trip.
                    if (Regex.IsMatch(trip.TripNumber, "^" + pattern.Replace(LikePattern, "\\d+") + "$"))
                    {
                        return;
                    }
                }

                // Stored numbers for the pattern are fetched once, and TripNumberExists is then
                // asked for each candidate. If 1 and 2 are taken, the loop assigns 3.
                HashSet<string> existingNumbers = GetExistingNumbers(pattern, trip);
                do
                {
                    result = pattern.Replace(LikePattern, counter.ToString());
                    exists = existingNumbers.Contains(result) || TripNumberExists(result, trip.Id);
                    counter++;
                } while (exists);

                trip.TripNumber = result;
            }
            catch (Exception e)
            {
                // On failure the error is logged and TripNumber stays as it was.
                _logger.Error("Wyjątek podczas generowania numeru delegacji", e);
            }
        }

        private HashSet<string> GetExistingNumbers(string pattern, Trip trip)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var tripStorage = new TripStorage(connection);
                return new HashSet<string>(tripStorage.GetExistingNumbers(pattern, trip));
            }
        }

        private bool TripNumberExists(string tripNumber, int tripId)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var tripStorage = new TripStorage(connection);
                return tripStorage.TripNumberExists(tripNumber, tripId);
            }
        }

        private static bool NumberPattern(string pattern)
        {
            return pattern.Contains("[NUMER]");
        }

        private static bool YearPattern(string pattern)
        {
            return pattern.Contains("[RRRR]") || pattern.Contains("[RR]");
        }

        private static bool MonthPattern(string pattern)
        {
            return pattern.Contains("[M]") || pattern.Contains("[MM]");
        }

        private static bool DriverPattern(string pattern)
        {
            return pattern.Contains("[IMIE]") || pattern.Contains("[NAZWISKO]") || pattern.Contains("[INICJAL]") || pattern.Contains(DriverCustomId);
        }
    }
}
