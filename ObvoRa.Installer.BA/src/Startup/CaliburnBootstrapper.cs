using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Unity;
using ObvoRa.Installer.BA.Helpers;
using ObvoRa.Installer.BA.ViewModels;
using ObvoRa.Installer.BA.Views;

namespace ObvoRa.Installer.BA.Startup
{
    /// <summary>
    /// Bootstraps Caliburn.Micro IoC container with Unity container.
    /// </summary>
    public class CaliburnBootstrapper : BootstrapperBase
    {
        private static IUnityContainer _unityContainer;

        /// <summary>
        /// useApplication false keeps Caliburn from hooking an Application instance. The container
        /// is static, so the last Initialize call wins for every resolve.
        /// </summary>
        private CaliburnBootstrapper(IUnityContainer container) : base(useApplication: false)
        {
            _unityContainer = container;
            Initialize();
        }

        /// <summary>
        /// Initializes container and resolves default view and view model.
        /// </summary>
        /// <param name="container">Container instance.</param>
        public static void Initialize(IUnityContainer container)
        {
            // The instance is not kept; only the static container and the rule added in Configure
            // matter afterwards.
            new CaliburnBootstrapper(container);
        }

        /// <summary>
        /// Configures default Caliburn.Micro ConventionManager.
        /// </summary>
        protected override void Configure()
        {
            // Maps view model names to views, keeping namespaces around ViewModels. Example:
            // "A.ViewModels.Pages.FooViewModel" becomes "A.Views.Pages.FooView". The last argument
            // limits the rule to names with a ViewModels segment and a ViewModel suffix.
            var nsRegex = @"(?<nsbefore>([A-Za-z_]\w*\.)*)?";
            var nsViewModelRegex = @"(?<nsvm>ViewModels\.)";
            var nsAfterRegex = @"(?<nsafter>([A-Za-z_]\w*\.)*)";
            var baseName = @"(?<basename>[A-Za-z_]\w*)";
            var view = "View";
            var suffix = @"(?<suffix>ViewModel$)";
            var baseNameSuffix = @"[A-Za-z_]\w*ViewModel$";
            var namepaceForRefVmRegex = @"(([A-Za-z_]\w*\.)*)?ViewModels\.([A-Za-z_]\w*\.)*";


            ViewLocator.NameTransformer.AddRule(
           $"{nsRegex}{nsViewModelRegex}{nsAfterRegex}{baseName}{suffix}",
           $"${{nsbefore}}Views.${{nsafter}}${{basename}}{view}",
           $@"{namepaceForRefVmRegex}{baseNameSuffix}");
        }

        /// <summary>
        /// Resolves specified type.
        /// </summary>
        /// <typeparam name="T">Type to resolve.</typeparam>
        /// <returns>Type instance.</returns>
        public static T ResolveType<T>()
        {
            // Requires Initialize to have run, otherwise the static container is null.
            return _unityContainer.Resolve<T>();
        }

        /// <summary>
        /// Selects assemblies to search for all view models.
        /// </summary>
        /// <returns>Assemblies to search.</returns>
        protected override IEnumerable<Assembly> SelectAssemblies()
        {
            // Only this assembly is searched, so views and view models elsewhere are not found by
            // convention.
            var assemblyToSearch = typeof(MainWindowView).Assembly;
            return new[] { assemblyToSearch };
        }

        /// <summary>
        /// Gets service instance.
        /// </summary>
        /// <param name="service">Type of service.</param>
        /// <param name="key">Service key.</param>
        /// <returns>An instance of service type.</returns>
        protected override object GetInstance(Type service, string key)
        {
            // A null service type resolves by key alone, as object.
            if (service == null)
                service = typeof(object);

           return _unityContainer.Resolve(service, key);
        }

        /// <summary>
        /// Gets collection of all instances of service.
        /// </summary>
        /// <param name="service">Service type.</param>
        /// <returns>Collection of type instances.</returns>
        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            return _unityContainer.ResolveAll(service);
        }
    }
}
