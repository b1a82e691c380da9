using Caliburn.Micro;
using Unity;
using ObvoRa.Installer.BA.ViewModels;
using ObvoRa.Installer.BA.Views;

namespace ObvoRa.Installer.BA.Startup
{
    public class UnityConfigurator
    {
        private readonly IUnityContainer _container;
        private readonly ObvoRaBa _bootstrapperApp;

        public UnityConfigurator(IUnityContainer container, ObvoRaBa bootstrapperApp)
        {
            _container = container;
            _bootstrapperApp = bootstrapperApp;
        }

        /// <summary>
        /// Types registered without a lifetime manager are transient in Unity, so each resolve
        /// creates a new instance. RegisterInstance makes the running ObvoRaBa the one passed
        /// to MainWindowViewModel.
        /// </summary>
        public void RegisterTypes()
        {
            _container.RegisterType<IWindowManager, WindowManager>();
            _container.RegisterType<MainWindowView>();
            _container.RegisterType<MainWindowViewModel>();

            _container.RegisterType<LicenseView>();
            _container.RegisterType<LicenseViewModel>();

            _container.RegisterInstance(_bootstrapperApp);
        }
    }
}
