using System;
using System.Configuration;
using System.IO;

namespace ObvoRa.TransicsDataCollectorService.Configuration
{
    public class ConfigurationReader : IConfigurationReader
    {
        public string TransicsServiceUrl => ConfigurationManager.AppSettings["TransicsServiceUrl"];

        /// <summary>
        /// A missing or malformed value gives 0.
        /// </summary>
        public int TransicsSystemNr
        {
            get
            {
                int.TryParse(ConfigurationManager.AppSettings["TransicsSystemNr"], out var parsedValue);
                return parsedValue;
            }
        }

        public string TransicsDispatcher => ConfigurationManager.AppSettings["TransicsDispatcher"];

        public string TransicsPassword => ConfigurationManager.AppSettings["TransicsPassword"];

        public string TransicsIntegrator => ConfigurationManager.AppSettings["TransicsIntegrator"];

        public string TransicsLanguage => ConfigurationManager.AppSettings["TransicsLanguage"];

        /// <summary>
        /// Read on every access, so edits to AppSettings reloaded by ConfigurationManager take
        /// effect without a restart. Missing, malformed or non-positive values fall back to five
        /// minutes.
        /// </summary>
        public TimeSpan DownloadInterval
        {
            get
            {
                var parseSuccess = TimeSpan.TryParse(ConfigurationManager.AppSettings["DownloadInterval"], out var parsedValue);

                if (parseSuccess && parsedValue > TimeSpan.Zero)
                {
                    return parsedValue;
                }

                return new TimeSpan(0, 5, 0);
            }
        }

        /// <summary>
        /// A relative path is taken from the program's folder, not the current directory; a missing
        /// value gives the "TransicsFiles" folder there.
        /// </summary>
        public string DownloadFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationManager.AppSettings["DownloadFolder"] ?? "TransicsFiles");
    }
}
