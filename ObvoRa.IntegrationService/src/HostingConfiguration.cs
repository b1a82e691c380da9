/*
 * Topshelf service control that starts a self-hosted OWIN web application on the configured
 * address when the service starts, and disposes it when the service stops.
 */
using System;
using System.Configuration;
using Microsoft.Owin.Hosting;
using Topshelf;
using log4net;

namespace ObvoRa.IntegrationService
{
    public class HostingConfiguration : ServiceControl
    {
        private IDisposable _webApplication;
        private readonly ILog _logger = LogManager.GetLogger(typeof(HostingConfiguration));

        public bool Start(HostControl hostControl)
        {
            _logger.Debug("Starting the service");

            // The address comes from the AppSettings key Url. WebApp.Start builds the pipeline
            // through Startup.Configuration and returns a handle, which is kept until Stop.
            var url = ConfigurationManager.AppSettings["Url"];
            _logger.Debug("Service url: " + url);

            _webApplication = WebApp.Start<Startup>(url);

            return true;
        }

        public bool Stop(HostControl hostControl)
        {
            _logger.Debug("Stoping the service");

            // Stop disposes the handle created by Start, so Start must have run first.
            _webApplication.Dispose();

            return true;
        }
    }
}
