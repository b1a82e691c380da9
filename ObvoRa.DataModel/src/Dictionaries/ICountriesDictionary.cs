using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Dictionaries
{
    /// <summary>
    /// Country lookup, with fixed entries for the home country and Europe.
    /// </summary>
    public interface ICountriesDictionary
    {
        /// <summary>
        /// Used as the fallback country when FindCountryByName is called with a null name and
        /// nullAsHomeland set.
        /// </summary>
        Country Homeland { get; }
        Country Europe { get; }

        /// <summary>
        /// Search for Country with given name ignoring case
        /// </summary>
        /// <param name="countryName">English or Polish name of This Country</param>
        Country FindCountryByName(string countryName, bool nullAsHomeland = false);

        /// <summary>
        /// Search for Country by 4Trans Tac nation code
        /// </summary>
        /// <param name="nationCode">nation field from record 1015 of tachograph card file</param>
        Country GetCountryByCode(int nationCode);
        /// <summary>
        /// Looks a country up by its stored id, not by the card nation code.
        /// </summary>
        Country GetCountryById(int countryId);
    }
}
