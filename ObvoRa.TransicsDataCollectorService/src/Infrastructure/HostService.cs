/*
 * Starts and stops Transics data collection as a hosted service. Start configures the Unity
 * container through the Bootstrapper and resolves seven dependencies from it. It hands them to a
 * new TransicsDataService and calls Run on it. Stop calls that service's Stop. The service
 * instance is the only state kept between the two calls, so Stop expects Start to have run first.
 */
using Unity;
using NLog;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Violation;
using ObvoRa.TransicsDataCollectorService.Configuration;
using ObvoRa.TransicsDataCollectorService.Services;
using System.Threading.Tasks;

namespace ObvoRa.TransicsDataCollectorService.Infrastructure
{
    public class HostService : IHostService
    {
        private readonly IUnityContainer _container;
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        private TransicsDataService _transicsDataService;

        public HostService(IUnityContainer container)
        {
            _container = container;
        }

        public async Task<bool> Start()
        {
            _logger.Debug("Startowanie serwisu...");

            // The container is configured before any dependency is resolved from it.
            var bootstrapper = new Bootstrapper(_container);
            bootstrapper.ConfigureApplicationContainer();

            var modelCreator = _container.Resolve<IModelCreator>();
            var unitOfWorkFactory = _container.Resolve<IUnitOfWorkFactory>();

            var configurationReader = _container.Resolve<IConfigurationReader>();
            var countryHelper = _container.Resolve<ICountryHelper>();
            var violationUpdater = _container.Resolve<IViolationUpdater>();

            var mergedActivitiesSaver = _container.Resolve<IMergedActivitiesSaver>();
            var vehicleSpeedLoader = _container.Resolve<IVehicleSpeedLoader>();

            _transicsDataService = new TransicsDataService(modelCreator, unitOfWorkFactory, configurationReader, countryHelper,
                violationUpdater, mergedActivitiesSaver, vehicleSpeedLoader);
            _transicsDataService.Run();

            // Start contains no await, so it completes synchronously and returns true whenever Run
            // returns without throwing.
            return true;
        }

        public bool Stop()
        {
            _logger.Debug("Zatrzymywanie serwisu...");
            // If Start never ran, this field is still null and the call throws a
            // NullReferenceException.
            _transicsDataService.Stop();
            return true;
        }
    }
}
