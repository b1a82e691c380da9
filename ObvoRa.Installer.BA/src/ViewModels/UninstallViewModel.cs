/*
 * Maintenance page for a bundle that is already installed. The title depends on
 * ProgressViewModel.IsEwiSystem. Uninstall and repair each set the static
 * MainWindowViewModel.OperationType, open the progress page and then ask the engine to plan. The
 * progress page reads that static in its constructor and in its package rules, so it must be set
 * first. Uninstall is refused while CheckRunningApp reports the application running, and
 * IsAppRunning tells the view about it. Repair does not make that check.
 */
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ObvoRa.Installer.BA.Helpers;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class UninstallViewModel : BaseViewModel
    {
        private readonly ObvoRaBa _bootstrapper;
        private readonly MainWindowViewModel _mainModel;

        public ICommand UninstallCommand { get; set; }
        public ICommand RepairCommand { get; set; }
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
                // Null counts as not EwiSystem, so that title names ObvoRa.
                if (ProgressViewModel.IsEwiSystem == true)
                {
                    return "Aplikacja EwiSystem jest już zainstalowana.";
                }
                else
                {
                    return "Aplikacja ObvoRa jest już zainstalowana.";
                }
            }
        }

        public UninstallViewModel(ObvoRaBa bootstrapper, MainWindowViewModel mainModel)
        {
            _bootstrapper = bootstrapper;
            _mainModel = mainModel;

            UninstallCommand = new RelayCommand(UninstallCommandExecute);
            RepairCommand = new RelayCommand(RepairCommandExecute);
            CloseCommand = new RelayCommand(CloseCommandExecute);
        }

        /// <summary>
        /// The check runs again on every click, so a later click goes ahead once the application
        /// has been closed.
        /// </summary>
        private void UninstallCommandExecute(object obj)
        {
            IsAppRunning = CheckRunningApp();

            if (IsAppRunning)
            {
                return;
            }

            // This must come before Navigate and Plan. ProgressViewModel uses it for its start
            // message, its initial cache progress and the package rules in PlanPackageBegin.
            MainWindowViewModel.OperationType = OperationType.Uninstall;
            Navigate("/Views/ProgressView.xaml");
            _bootstrapper.Engine.Plan(LaunchAction.Uninstall);
        }

        /// <summary>
        /// Repair plans without checking for a running application.
        /// </summary>
        private void RepairCommandExecute(object obj)
        {
            MainWindowViewModel.OperationType = OperationType.Repair;
            Navigate("/Views/ProgressView.xaml");
            _bootstrapper.Engine.Plan(LaunchAction.Repair);
        }

        private void CloseCommandExecute(object obj)
        {
            ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
        }
    }
}
