/*
 * Prism runs ConfigureContainer first, which registers types through UnityConfigurator.
 * CreateShell then makes sure a WPF Application with theme resources exists, points Caliburn.Micro
 * at the same container, starts engine detection and binds the main view model to its window.
 * InitializeShell then sets Polish culture and shows the window, and closing the window shuts down
 * the bootstrapper dispatcher.
 */
using Caliburn.Micro;
using Unity;
using Prism.Unity;
using ObvoRa.Installer.BA.ViewModels;
using ObvoRa.Installer.BA.Views;
using System.Windows;
using System.Windows.Threading;

namespace ObvoRa.Installer.BA.Startup
{
    /// <summary>
    /// Prism Unity bootstrapper that builds the WPF shell for the given ObvoRaBa instance.
    /// </summary>
    public class Bootstrapper : UnityBootstrapper
    {
        private readonly ObvoRaBa _bootstrapperApp;

        public Bootstrapper(ObvoRaBa bootstrapperApp)
        {
            _bootstrapperApp = bootstrapperApp;
        }

        protected override DependencyObject CreateShell()
        {
            EnsureApplicationResources();

            CaliburnBootstrapper.Initialize(Container);

            // The view model is resolved before Detect because its constructor subscribes to the
            // engine's detect events, and resolving it later could miss them.
            var mainViewModel = Container.Resolve<MainWindowViewModel>();
            _bootstrapperApp.Engine.Detect();
            var mainWindow = Container.Resolve<MainWindowView>();

            mainWindow.Closed += OnMainClosed;

            ViewModelBinder.Bind(mainViewModel, mainWindow, null);

            return mainWindow;
        }

        private void OnMainClosed(object sender, System.EventArgs e)
        {
            ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
        }

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();

            var configurator = new UnityConfigurator(Container, _bootstrapperApp);
            configurator.RegisterTypes();
        }

        protected override void InitializeShell()
        {
            base.InitializeShell();
            // The UI culture and the formatting culture are both forced to Polish on this thread
            // before the window appears.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pl-PL");
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pl-PL");
            ((Window)Shell).Show();
        }

        public void EnsureApplicationResources()
        {
            // This runs only when no WPF Application exists yet. Constructing one sets
            // Application.Current, which then receives the dictionary loaded from
            // Themes/Resources.xaml.
            if (Application.Current == null)
            {
                if (Application.ResourceAssembly == null)
                {
                    Application.ResourceAssembly = typeof (MainWindowView).Assembly;
                }

                var app = new Application();

                Application.Current.Resources.MergedDictionaries.Add(
                Application.LoadComponent(
                    new System.Uri("ObvoRa.Installer.BA;component/Themes/Resources.xaml", System.UriKind.Relative)) as ResourceDictionary);
            }
        }
    }
}
