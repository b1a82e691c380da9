using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.CardReading;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.TransicsDataCollectorService.Configuration;
using Microsoft.Practices.Unity;

namespace ObvoRa.TransicsDataCollectorService.Infrastructure
{
    /// <summary>
    /// Registers the service's dependencies in the Unity container; call this before resolving any
    /// of them.
    /// </summary>
    public class Bootstrapper
    {
        private readonly IUnityContainer _container;

        public Bootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public void ConfigureApplicationContainer()
        {
            // Each registration with ContainerControlledLifetimeManager gives one shared instance
            // for the container's lifetime.
            _container.RegisterType<ILoggedUserService, LoggedUserService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IAdministrationTachoContextFactory, AdministrationDbContextFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IAdministrationUnitOfWorkFactory, AdministrationUnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IObvoRaContextFactory, TachoContextFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IModelCreator, ModelCreatorImpl>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IUnitOfWorkFactory, UnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ICountryHelper, CountryHelper>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IMergedActivitiesSaver, MergedActivitiesSaver>(new ContainerControlledLifetimeManager());
            // Registered with no lifetime manager, so every resolve creates a new
            // VehicleSpeedLoader.
            _container.RegisterType<IVehicleSpeedLoader, VehicleSpeedLoader>(new InjectionMember[0]);
            _container.RegisterType<IConfigurationReader, ConfigurationReader>(new ContainerControlledLifetimeManager());
        }
    }
}
