/*
 * Makes Newtonsoft's ISO date converter use one fixed date-time text pattern.
 */
using Newtonsoft.Json.Converters;

namespace ObvoRa.IntegrationDataModel.Converters
{
    public class CustomJsonDateTimeConverter : IsoDateTimeConverter
    {
        public CustomJsonDateTimeConverter()

        {
            // The pattern has no fractional seconds and no time-zone offset.
            DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        }
    }
}
