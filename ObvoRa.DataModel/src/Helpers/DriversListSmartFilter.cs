/*
 * Filters drivers by a search phrase split on spaces, matching each word case-insensitively as a
 * substring of the driver's name, surname or PESEL. One pass fills three match lists, which are
 * then combined by word count. One word unions the lists, two words intersect the first non-empty
 * pair, and three or more require a match in all three lists. The final result is deduplicated and
 * sorted by surname, then name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ObvoRa.DataModel.Models.Drivers.Interfaces;

namespace ObvoRa.DataModel.Helpers
{
    public class DriversListSmartFilter<T> where T : IModelWithDriver
    {
        public ObservableCollection<T> Filter(string phrase, List<T> drivers)
        {
            // Splitting on single spaces turns a double space into an empty word, which every
            // non-null field contains. For example, "jan  kowal" yields three words and takes the
            // three-list branch.
            var splitedPhrase = phrase.ToLower().Trim().Split(' ');

            // A blank or whitespace-only phrase returns every driver in the original order,
            // without sorting.
            if (phrase.Trim().Equals(string.Empty))
            {
                return new ObservableCollection<T>(drivers);
            }

            var driversByName = new ObservableCollection<T>();
            var driversBySurname = new ObservableCollection<T>();
            var driversByPesel = new ObservableCollection<T>();

            foreach (var driver in drivers)
            {
                // A null field never matches, and one driver can appear in several lists.
                if (splitedPhrase.Any(word => driver.Driver.Name != null && driver.Driver.Name.ToLower().Contains(word)))
                {
                    driversByName.Add(driver);
                }

                if (splitedPhrase.Any(word => driver.Driver.Surname != null && driver.Driver.Surname.ToLower().Contains(word)))
                {
                    driversBySurname.Add(driver);
                }

                if (splitedPhrase.Any(word => driver.Driver.Pesel != null && driver.Driver.Pesel.ToLower().Contains(word)))
                {
                    driversByPesel.Add(driver);
                }
            }

            var foundDrivers = new List<T>();
            // One word: the lists are appended in order, and a driver matched in several fields is
            // deduplicated by the final Distinct.
            if (splitedPhrase.Count() == 1)
            {
                foundDrivers.AddRange(driversByName);
                foundDrivers.AddRange(driversBySurname);
                foundDrivers.AddRange(driversByPesel);
            }
            else if (splitedPhrase.Count() == 2)
            {
                // Two words: intersects the first pair of non-empty lists, in the order
                // name+surname, name+PESEL, surname+PESEL. If fewer than two lists are non-empty,
                // the result is empty.
                if (driversByName.Count() != 0 && driversBySurname.Count() != 0)
                {
                    foundDrivers = driversByName.Intersect(driversBySurname).ToList();
                }
                else if (driversByName.Count() != 0 && driversByPesel.Count() != 0)
                {
                    foundDrivers = driversByName.Intersect(driversByPesel).ToList();
                }
                else if (driversBySurname.Count() != 0 && driversByPesel.Count() != 0)
                {
                    foundDrivers = driversBySurname.Intersect(driversByPesel).ToList();
                }
                else
                {
                    return new ObservableCollection<T>();
                }
            }
            else
            {
                // Three or more words: a driver must appear in the name, surname and PESEL lists.
                foundDrivers = driversByName.Intersect(driversBySurname).ToList();
                foundDrivers = foundDrivers.Intersect(driversByPesel).ToList();
            }

            // Distinct and Intersect compare drivers with T's default equality.
            return new ObservableCollection<T>(new ObservableCollection<T>(foundDrivers).Distinct().OrderBy(x => x.Driver.Surname).ThenBy(x => x.Driver.Name));
        }
    }
}
