/*
 * Page with two choices: Install opens the progress page and then asks the engine to plan an
 * install, and Close shuts down the bootstrapper dispatcher. OperationType is left as it is, so
 * the package rules in ProgressViewModel use the current value.
 */
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class UpgradeSqlServerViewModel : BaseViewModel
    {
        private readonly ObvoRaBa _bootstrapper;
        
        public ICommand InstallCommand { get; set; }
        public ICommand CloseCommand { get; set; }

        public UpgradeSqlServerViewModel(ObvoRaBa bootstrapper)
        {
            _bootstrapper = bootstrapper;

            InstallCommand = new RelayCommand(InstallCommandExecute);
            CloseCommand = new RelayCommand(CloseCommandExecute);
        }

        private void CloseCommandExecute(object obj)
        {
            ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
        }

        private void InstallCommandExecute(object obj)
        {
            Navigate("/Views/ProgressView.xaml");
            _bootstrapper.Engine.Plan(LaunchAction.Install);
        }
    }
}
