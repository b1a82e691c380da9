/*
 * Registers the data-access factories and the configuration reader in a Unity container so the
 * hosting code can resolve them. ConfigurationManager must run before any of these interfaces are
 * resolved.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.ExportService.Configuration;
using Unity;
using Unity.Lifetime;

namespace ObvoRa.ExportService.Infrastructure
{
    public class Bootstrapper
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// The container is supplied by the caller, which resolves from the same instance
        /// afterwards.
        /// </summary>
        public Bootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public void ConfigureApplicationContainer()
        {
            // ContainerControlledLifetimeManager makes each registration a singleton for this
            // container, so every Resolve of an interface returns the same implementation
            // instance.
            _container.RegisterType<IAdministrationTachoContextFactory, AdministrationDbContextFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IAdministrationUnitOfWorkFactory, AdministrationUnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IObvoRaContextFactory, TachoContextFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IUnitOfWorkFactory, UnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IConfigurationReader, ConfigurationReader>(new ContainerControlledLifetimeManager());
        }
    }
}
