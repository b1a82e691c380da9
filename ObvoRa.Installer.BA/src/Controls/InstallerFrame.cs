/*
 * Hosts installer pages in a content control. Setting Source directly, by binding or through the
 * GoToPage command triggers Navigate. Navigate resolves a view model type from the page file name,
 * builds it through IoC, locates and binds its view, marks it active and shows the view.
 * Navigating fires before any work and can cancel it. Navigated follows a shown page, and
 * NavigationFailed receives any exception, which is rethrown unless a handler marks it handled.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using ObvoRa.Installer.BA.Navigation;
using ObvoRa.Installer.BA.ViewModels;

namespace ObvoRa.Installer.BA.Controls
{
    /// <summary>
    /// Shows the page that Source names. "/Views/LicenseView.xaml" stands for LicenseViewModel: the
    /// view model is built through IoC, its view through ViewLocator, and the two are bound. Pages
    /// navigate the frame with NavigationCommands.GoToPage and the page address as parameter.
    /// </summary>
    public class InstallerFrame : ContentControl
    {
        /// <summary>
        /// WPF calls OnSourceChanged only when the value actually changes, so setting the same Uri
        /// again does not reload the page.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(Uri), typeof(InstallerFrame), new PropertyMetadata(OnSourceChanged));

        public InstallerFrame()
        {
            // The command parameter must be a string holding a relative page address; any other
            // type makes the cast throw.
            CommandBindings.Add(new CommandBinding(NavigationCommands.GoToPage,
                (sender, e) => Source = new Uri((string)e.Parameter, UriKind.Relative)));
        }

        public event EventHandler<NavigatingCancelEventArgs> Navigating;
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((InstallerFrame)d).Navigate((Uri)e.NewValue);
        }

        private void Navigate(Uri source)
        {
            var navigating = new NavigatingCancelEventArgs { Frame = this, Source = source, NavigationType = NavigationType.New };
            Navigating?.Invoke(this, navigating);
            // A null Source still raises Navigating, then stops with the current content left in
            // place.
            if (source == null || navigating.Cancel)
            {
                return;
            }

            try
            {
                var name = Path.GetFileNameWithoutExtension(source.OriginalString);
                // Example: "/Views/LicenseView.xaml" gives the name LicenseView and the type
                // LicenseViewModel in BaseViewModel's namespace and assembly. Because throwOnError
                // is true, a missing type throws into the catch block below.
                var viewModel = IoC.GetInstance(typeof(BaseViewModel).Assembly.GetType(typeof(BaseViewModel).Namespace + "." + name + "Model", true), null);
                var view = ViewLocator.LocateForModel(viewModel, this, null);
                ViewModelBinder.Bind(viewModel, view, null);
                // A view model that does not derive from BaseViewModel leaves ActiveViewModel
                // null.
                BaseViewModel.ActiveViewModel = viewModel as BaseViewModel;
                Content = view;
                Navigated?.Invoke(this, new NavigationEventArgs { Frame = this, Source = source, NavigationType = NavigationType.New, Content = view });
            }
            catch (Exception ex)
            {
                var failed = new NavigationFailedEventArgs { Frame = this, Source = source, Error = ex };
                NavigationFailed?.Invoke(this, failed);
                if (!failed.Handled)
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
            }
        }
    }
}
