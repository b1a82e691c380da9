/*
 * Compares Country records by Id alone, so two instances with the same Id are equal and hash alike
 * in sets, dictionaries and Distinct.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel
{
    public class CountryEqualityComparator : IEqualityComparer<Containers.Dictionaries.Country>
    {
        public bool Equals(Containers.Dictionaries.Country x, Containers.Dictionaries.Country y)
        {
            return x.Id == y.Id;
        }

        public int GetHashCode(Containers.Dictionaries.Country obj)
        {
            return obj.Id.GetHashCode();
        }
    }
}
