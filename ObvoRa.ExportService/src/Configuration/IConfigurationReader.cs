/*
 * Declares the read-only service URL and export interval settings.
 */
using System;

namespace ObvoRa.ExportService.Configuration
{
    public interface IConfigurationReader
    {
        string TmsServiceUrl { get; }

        TimeSpan ExportInterval { get; }
    }
}
