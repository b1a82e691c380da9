/*
 * Backs the license page. It shows prompt and button texts that depend on
 * MainWindowViewModel.OperationType, gives the path of the license file and tracks whether the
 * user accepted it. The install command opens the progress page and then asks the engine to plan
 * an install. The planning and apply callbacks that follow are handled in ProgressViewModel, which
 * reads the same static OperationType.
 */
using System.IO;
using System.Reflection;
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class LicenseViewModel : BaseViewModel
    {
        private readonly ObvoRaBa _bootstrapper;
        private bool _isLicenseAccepted;
        public ICommand InstallCommand { get; set; }
        public ICommand CloseCommand { get; set; }

        public LicenseViewModel(ObvoRaBa bootstrapper)
        {
            _bootstrapper = bootstrapper;

            InstallCommand = new RelayCommand(InstallCommandExecute);
            CloseCommand = new RelayCommand(CloseCommandExecute);
        }

        private void CloseCommandExecute(object obj)
        {
            ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
        }

        /// <summary>
        /// Navigation comes first so the progress page is already showing when the engine starts
        /// raising plan events; Plan itself returns before planning finishes.
        /// </summary>
        private void InstallCommandExecute(object obj)
        {
            Navigate("/Views/ProgressView.xaml");
            _bootstrapper.Engine.Plan(LaunchAction.Install);
        }

        /// <summary>
        /// Only Update gets the update wording; every other operation type falls back to the
        /// install wording.
        /// </summary>
        public string InstallMessage
        {
            get
            {
                if (MainWindowViewModel.OperationType == OperationType.Update)
                {
                    return "Przed rozpoczęciem procesu aktualizacji należy zaakceptować warunki poniższej licencji.";
                }
                return "Przed rozpoczęciem procesu instalacji należy zaakceptować warunki poniższej licencji.";
            }
        }

        public string InstallButton
        {
            get
            {
                if (MainWindowViewModel.OperationType == OperationType.Update)
                {
                    return "Aktualizuj";
                }
                return "Instaluj";
            }
        }

        /// <summary>
        /// Looks for the license next to the assembly running this code, not in the current
        /// directory, so the file must be shipped beside the bootstrapper application assembly.
        /// </summary>
        public string LicenseFile
        {
            get
            {
                var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return path + "\\license.rtf";
            }
        }

        /// <summary>
        /// Raises a change notification on every set, even when the value does not change.
        /// </summary>
        public bool IsLicenseAccepted
        {
            get => _isLicenseAccepted;
            set
            {
                _isLicenseAccepted = value;
                NotifyOfPropertyChange(() => IsLicenseAccepted);
            }
        }
    }
}
