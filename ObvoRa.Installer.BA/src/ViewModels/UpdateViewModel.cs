/*
 * Update prompt page. Its title depends on ProgressViewModel.IsEwiSystem. The update command stops
 * while CheckRunningApp reports the application running; otherwise it opens the license page and
 * asks the engine to plan an install. OperationType is not changed here, so the license and
 * progress pages use whatever value is already set, and their update wording appears only if that
 * value is Update.
 */
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ObvoRa.Installer.BA.Helpers;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class UpdateViewModel : BaseViewModel
    {
        private readonly ObvoRaBa _bootstrapper;

        public ICommand UpdateCommand { get; set; }
        public ICommand CloseCommand { get; set; }

        private bool _isAppRunning;

        public bool IsAppRunning
        {
            get => _isAppRunning;
            set
            {
                _isAppRunning = value;
                NotifyOfPropertyChange(() => IsAppRunning);
            }
        }

        public string Title
        {
            get
            {
                if (ProgressViewModel.IsEwiSystem == true)
                {
                    return "Aktualizacja aplikacji EwiSystem.";
                }
                else
                {
                    return "Aktualizacja aplikacji ObvoRa.";
                }
            }
        }

        public UpdateViewModel(ObvoRaBa bootstrapper)
        {
            _bootstrapper = bootstrapper;

            UpdateCommand = new RelayCommand(UpdateCommandExecute);
            CloseCommand = new RelayCommand(CloseCommandExecute);
        }

        private void CloseCommandExecute(object obj)
        {
            ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
        }

        private void UpdateCommandExecute(object obj)
        {
            // The check runs again on each click, and IsAppRunning lets the view show why nothing
            // happened.
            IsAppRunning = CheckRunningApp();

            if (IsAppRunning)
            {
                return;
            }

            Navigate("/Views/LicenseView.xaml");
            _bootstrapper.Engine.Plan(LaunchAction.Install);
        }
    }
}
