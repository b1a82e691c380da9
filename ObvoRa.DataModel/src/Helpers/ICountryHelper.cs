/*
 * Maps a country name string to a name and validates country strings.
 */
namespace ObvoRa.DataModel.Helpers
{
    public interface ICountryHelper
    {
        string GetCountryName(string countryName);
        bool IsCountryValid(string country);
    }
}
