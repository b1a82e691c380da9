using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Converters.NationalCodes;

namespace ObvoRa.DataModel.Trips
{
    /// <summary>
    /// Sorts a trip leg into a TMS route type from its destination country, its second country and
    /// whether it was loaded or unloaded.
    /// </summary>
    public class TmsHelper
    {
        public static TmsRouteType DetermineTmsType(TripItem item)
        {
            TmsRouteType result = TmsRouteType.Empty;

            // Compares country ids, so two null countries count as the same country and give
            // Cabotage, because a null NationId is not 40.
            if (item.DestinationCountry?.Id == item.TmsSecondCountry?.Id) //SAME COUNTRY
            {
                if (item.DestinationCountry?.NationId != NationalityCodesConverter.PolandCountryCode) // NATION POLAND CODE
                {
                    result = TmsRouteType.Cabotage;
                }
                else
                {
                    result = TmsRouteType.Domestic;
                }
            }
            else
            {
                // Checks run in order and the first match wins; an event other than Loaded or
                // Unloaded always falls through to CrossTrade.
                if ((item.TripEvent == TripEventEnum.Loading) &&
                    (item.DestinationCountry?.NationId == NationalityCodesConverter.PolandCountryCode)) // NATION POLAND CODE
                {
                    result = TmsRouteType.Export;
                }
                else
                {
                    if ((item.TripEvent == TripEventEnum.Unloading) &&
                        (item.DestinationCountry?.NationId == NationalityCodesConverter.PolandCountryCode)) // NATION POLAND CODE
                    {
                        result = TmsRouteType.Import;
                    }
                    else
                    {
                        // With the home country on the second side, loaded and unloaded swap
                        // meaning compared with the destination checks above.
                        if ((item.TripEvent == TripEventEnum.Loading) &&
                            (item.TmsSecondCountry?.NationId == NationalityCodesConverter.PolandCountryCode)) // NATION POLAND CODE
                        {
                            result = TmsRouteType.Import;
                        }
                        else
                        {
                            if ((item.TripEvent == TripEventEnum.Unloading) &&
                                (item.TmsSecondCountry?.NationId == NationalityCodesConverter.PolandCountryCode)) // NATION POLAND CODE
                            {
                                result = TmsRouteType.Export;
                            }
                            else
                            {
                                result = TmsRouteType.CrossTrade;
                            }
                            
                        }
                    }
                }
            }

            return result;
        }
    }
}
