/*
 * Screen offering two choices. InstallCommand moves to the progress page and asks the engine to
 * plan an install. CloseCommand ends the bootstrapper's message loop.
 */
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class InstallStandaloneSqlServerViewModel : BaseViewModel
    {
        private readonly ObvoRaBa _bootstrapper;
        public ICommand InstallCommand { get; set; }
        public ICommand CloseCommand { get; set; }

        public InstallStandaloneSqlServerViewModel(ObvoRaBa bootstrapper)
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
            // Navigation is queued on the UI thread first, then Plan only plans the Install
            // action; applying the plan is not started here.
            Navigate("/Views/ProgressView.xaml");
            _bootstrapper.Engine.Plan(LaunchAction.Install);
        }
    }
}
