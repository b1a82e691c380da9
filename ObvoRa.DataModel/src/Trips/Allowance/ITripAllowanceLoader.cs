using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;

namespace ObvoRa.DataModel.Trips.Allowance
{
    /// <summary>
    /// Loads allowance configurations per country.
    /// </summary>
    public interface ITripAllowanceLoader
    {

        /// <summary>
        /// Return all allowances that are valid for the specified country
        /// </summary>
        /// <returns>list of all allowances valid for the specified country</returns>
        IList<TripAllowanceConfiguration> LoadTripAllowanceForCountry(Country country);


        /// <summary>
        /// Based on data it is enought to load the allowance from db.
        /// For now simpli return the last one, across all dates
        /// </summary>
        TripAllowanceConfiguration LoadMostProbablyAllowance(Country country, DateTime date);
    }
}
