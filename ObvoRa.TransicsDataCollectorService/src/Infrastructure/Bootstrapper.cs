/*
 * Sets up the collector service's Unity container. The constructor keeps the container it is
 * given. ConfigureApplicationContainer then publishes that container to UnityContainerHelper and
 * maps each interface the service resolves to its concrete type.
 */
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
using ObvoRa.DataModel.Violation;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace ObvoRa.TransicsDataCollectorService.Infrastructure
{
    /// <summary>
    /// Registers the service's dependencies in the Unity container; call this before resolving any
    /// of them.
    /// </summary>
    public class Bootstrapper
    {
        /// <summary>
        /// Comes from the caller; this class only adds registrations to it and never disposes it.
        /// </summary>
        private readonly IUnityContainer _container;

        public Bootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// The order of registrations does not matter, because Unity builds each type only when it
        /// is resolved. Resolving one of these interfaces before this method has run fails, because
        /// nothing is mapped yet.
        /// </summary>
        public void ConfigureApplicationContainer()
        {
            // The 004 code that reads administration settings resolves its storage through this helper.
            UnityContainerHelper.Container = _container;
            // Each registration with ContainerControlledLifetimeManager gives one shared instance
            // for the container's lifetime.
            _container.RegisterType<ILoggedUserService, LoggedUserService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IAdministrationTachoContextFactory, AdministrationDbContextFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IAdministrationUnitOfWorkFactory, AdministrationUnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IObvoRaContextFactory, TachoContextFactory>(new ContainerControlledLifetimeManager());
            // IModelCreator, IUnitOfWorkFactory, ICountryHelper, IViolationUpdater,
            // IMergedActivitiesSaver and IVehicleSpeedLoader are the constructor arguments of
            // TransicsDataService. Changing one of these mappings changes what every collection
            // cycle uses.
            _container.RegisterType<IModelCreator, ModelCreatorImpl>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IUnitOfWorkFactory, UnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ICountryHelper, CountryHelper>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IMergedActivitiesSaver, MergedActivitiesSaver>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IVehicleActivitiesLoader, VehicleActivitiesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IActivitiesLoader, ActivitiesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IDriverPlacesLoader, DriverPlacesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IViolationCalculator, ViolationCalculator>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IViolationUpdater, ViolationUpdater>(new ContainerControlledLifetimeManager());
            // Registered with no lifetime manager, so every resolve creates a new
            // VehicleSpeedLoader.
            _container.RegisterType<IVehicleSpeedLoader, VehicleSpeedLoader>(new InjectionMember[0]);
            // TransicsDataService takes this interface, and one ConfigurationReader serves every
            // resolve. Sharing it keeps no stale settings, because each property reads AppSettings
            // again on every access.
            _container.RegisterType<IConfigurationReader, ConfigurationReader>(new ContainerControlledLifetimeManager());
        }
    }
}
