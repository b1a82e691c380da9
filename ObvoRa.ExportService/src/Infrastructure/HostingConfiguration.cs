/*
 * Supplies the start and stop callbacks for a Topshelf-hosted service. Start fills the shared
 * Unity container through Bootstrapper, resolves four dependencies, builds the export service and
 * runs it. Stop halts that same instance, so it relies on Start having run first.
 */
using log4net;
using Topshelf;
using Topshelf.Unity;
using Unity;

namespace ObvoRa.ExportService.Infrastructure
{
    public class HostingConfiguration
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(HostingConfiguration));
        private readonly IUnityContainer _container;
        /// <summary>
        /// Assigned in Start and used by Stop to halt the running instance.
        /// </summary>
        private Services.TmsExportService _tmsExportService;

        public HostingConfiguration(IUnityContainer container)
        {
            _container = container;
        }

        public bool Start()
        {
            _logger.Debug("Starting the service");

            var bootstrapper = new Bootstrapper(_container);
            // Registration has to come before the Resolve calls below, or Unity has no mapping for
            // these interfaces.
            bootstrapper.ConfigureApplicationContainer();

            _tmsExportService = 
                new Services.TmsExportService(
                    _container.Resolve<DataAccess.Implementation.IObvoRaContextFactory>(),
                    _container.Resolve<DataAccess.IUnitOfWorkFactory>(),
                    _container.Resolve<DataAccess.IAdministrationUnitOfWorkFactory>(),
                    _container.Resolve<Configuration.IConfigurationReader>());

            _tmsExportService.Run();

            // Returning true reports to the host that startup succeeded.
            return true;
        }

        public bool Stop()
        {
            _logger.Debug("Stoping the service");

            _tmsExportService.Stop();

            return true;
        }
    }
}
