/*
 * Looks up drivers by PESEL or, for a driver without one, by names that nearly match. Name
 * matching keeps only loaded entities without a PESEL whose first name and surname are each within
 * one edit of the source driver's. Both sides are lowercased and stripped of diacritics first. The
 * distance is Damerau-Levenshtein, which counts a swap of two letters as one edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverFinder : IDriverFinder
    {
        private readonly IUnitOfWork _unitOfWork;
        
        /// <summary>
        /// Matches Unicode non-spacing marks, the combining accents that FormD decomposition leaves
        /// behind. It is compiled once and shared by all instances.
        /// </summary>
        private static readonly Regex NonSpacingMarkRegex = new Regex(@"\p{Mn}", RegexOptions.Compiled);

        public DriverFinder(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Driver FindDriverByPESEL(string pesel)
        {
            if (string.IsNullOrEmpty(pesel))
            {
                return null;
            }

            // Takes the first driver with exactly this PESEL, or returns null when none matches.
            return CreateDriverFromEntity(_unitOfWork.Drivers.GetAll().FirstOrDefault(driver => driver.PESEL == pesel));
        }

        public IEnumerable<Driver> FindMatchingDriversByNamesWithTolerance(Driver sourceDriver, IList<DataAccess.Entities.DriverEntity> loadedDriversData)
        {
            // A source driver with a PESEL gets null back rather than an empty sequence.
            if (!string.IsNullOrEmpty(sourceDriver.Pesel))
            {
                return null;
            }

            // The query is deferred, so matching and conversion run each time the result is
            // enumerated.
            return loadedDriversData.Where(driver => IsDriverDataMatching(sourceDriver, driver)).Select(driver => CreateDriverFromEntity(driver));
        }

        private Driver CreateDriverFromEntity(DataAccess.Entities.DriverEntity driverData)
        {
            if (driverData == null)
            {
                return null;
            }

            return driverData.ConvertToBusinessObject();
        }

        private bool IsDriverDataMatching(Driver sourceDriver, DataAccess.Entities.DriverEntity loadedDriverData)
        {
            if (!string.IsNullOrEmpty(loadedDriverData.PESEL))
            {
                return false;
            }

            var sourceFirstName = RemoveDiacriticsAndPolishSigns(sourceDriver.Name);
            var sourceSurname = RemoveDiacriticsAndPolishSigns(sourceDriver.Surname);

            var loadedFirstName = RemoveDiacriticsAndPolishSigns(loadedDriverData.Name);
            var loadedSurname = RemoveDiacriticsAndPolishSigns(loadedDriverData.Surname);
            const int allowedStringDifference = 2;

            // A distance below 2 means at most one edit in each name. Example: Kowalski and
            // Kowalsky differ by one substitution and match, while Jan and Janek need two
            // insertions and do not.
            return (DamerauLevenshteinDistanceAlgorithm(sourceFirstName, loadedFirstName) < allowedStringDifference)
                   && (DamerauLevenshteinDistanceAlgorithm(sourceSurname, loadedSurname) < allowedStringDifference);
        }

        /// <summary>
        /// Damerau - Levenshtein algorithm (edit distance algorithm)
        /// more infos: http://en.wikibooks.org/wiki/Algorithm_Implementation/Strings/Levenshtein_distance
        /// </summary>
        /// <param name="source">source string</param>
        /// <param name="target">target string</param>
        /// <returns>number of edits needed to transform one string into another</returns>
        private int DamerauLevenshteinDistanceAlgorithm(string source, string target)
        {
            if (string.IsNullOrEmpty(source))
            {
                return string.IsNullOrEmpty(target) ? 0 : target.Length;
            }

            if (string.IsNullOrEmpty(target))
            {
                return source.Length;
            }

            var length1 = source.Length;
            var length2 = target.Length;

            // Two extra rows and columns are added: row and column 0 hold maxdist as a sentinel
            // larger than any real cost, and the other indices shift by one.
            var matrix = new int[length1 + 2, length2 + 2];
            int maxdist = length1 + length2;
            matrix[0, 0] = maxdist;
            for (int i = 0; i <= length1; i++)
            {
                matrix[i + 1, 1] = i;
                matrix[i + 1, 0] = maxdist;
            }

            for (int i = 0; i <= length2; i++)
            {
                matrix[1, i + 1] = i;
                matrix[0, i + 1] = maxdist;
            }

            // Maps every character of both strings to the last source row where it was seen,
            // starting at 0.
            var letters = new SortedDictionary<char, int>();
            foreach (var letter in (source + target).Where(letter => !letters.ContainsKey(letter)))
            {
                letters.Add(letter, 0);
            }

            for (int i = 1; i <= length1; i++)
            {
                var db = 0;

                for (int j = 1; j <= length2; j++)
                {
                    // These are the last source row holding the current target character and the
                    // last column in this row where characters matched. Together they point at the
                    // cell before a possible swap.
                    var charPosInFirstString = letters[target[j - 1]];
                    var charPosInSecondString = db;
                    if (source[i - 1] == target[j - 1])
                    {
                        matrix[i + 1, j + 1] = matrix[i, j];
                        db = j;
                    }
                    else
                    {
                        matrix[i + 1, j + 1] = Math.Min(matrix[i, j], Math.Min(matrix[i + 1, j], matrix[i, j + 1])) + 1;
                    }

                    // Swap cost is the cost up to the earlier pair, plus the characters skipped
                    // between the two positions, plus one. Example: ab to ba costs 1 instead of 2
                    // substitutions.
                    matrix[i + 1, j + 1] = Math.Min(matrix[i + 1, j + 1], matrix[charPosInFirstString, charPosInSecondString] + (i - charPosInFirstString - 1) + 1 + (j - charPosInSecondString - 1));
                }
                // Updated after the row is done, so lookups within the row see only earlier source
                // positions.
                letters[source[i - 1]] = i;
            }

            return matrix[length1 + 1, length2 + 1];
        }

        private string RemoveDiacriticsAndPolishSigns(string text)
        {
            // A null name becomes empty, so its distance to another name equals that name's
            // length.
            if (text == null)
            {
                return string.Empty;
            }

            var normalizedString = text.Normalize(NormalizationForm.FormD);
            // The stroke in ł and Ł belongs to the letter itself, so FormD does not split it off
            // and it is replaced directly.
            normalizedString = normalizedString.Replace("ł", "l");
            normalizedString = normalizedString.Replace("Ł", "L");
            // Lowercasing uses the current culture. Example: Łódź becomes lodz.
            return NonSpacingMarkRegex.Replace(normalizedString, string.Empty).ToLower();
        }
    }
}
