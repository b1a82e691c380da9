using System;

namespace ObvoRa.TransicsDataCollectorService.Configuration
{
    /// <summary>
    /// Abstracts AppSettings so the Transics data collector can be given other settings sources.
    /// </summary>
    public interface IConfigurationReader
    {
        string TransicsServiceUrl { get; }

        int TransicsSystemNr { get; }

        string TransicsDispatcher { get; }

        string TransicsPassword { get; }

        string TransicsIntegrator { get; }

        string TransicsLanguage { get; }

        TimeSpan DownloadInterval { get; }

        string DownloadFolder { get; }
    }
}
