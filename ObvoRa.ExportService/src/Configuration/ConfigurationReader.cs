/*
 * Reads the export service's settings from the application's appSettings, looking them up each
 * time a property is read.
 */
using System;
using System.Configuration;

namespace ObvoRa.ExportService.Configuration
{
    public class ConfigurationReader : IConfigurationReader
    {
        /// <summary>
        /// The appSettings indexer yields null when the key is absent.
        /// </summary>
        public string TmsServiceUrl => ConfigurationManager.AppSettings["TmsServiceUrl"];

        public TimeSpan ExportInterval 
        {
            get
            {
                var defaultValue = new TimeSpan(0, 0, 30);

                // A missing or unparsable value makes TryParse fail, so the 30-second default is
                // used; "00:01:00" gives one minute.
                var parseSuccess = TimeSpan.TryParse(ConfigurationManager.AppSettings["ExportInterval"], out var parsedValue);

                if (parseSuccess)
                {
                    return parsedValue;
                }

                return defaultValue;
            }
        }
    }
}
