/*
 * A page model whose only command shuts down the bootstrapper dispatcher. This ends the UI loop
 * without planning anything.
 */
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class SqlServerNotFoundViewModel : BaseViewModel
    {
        public ICommand CloseCommand { get; set; }

        public SqlServerNotFoundViewModel()
        {
            CloseCommand = new RelayCommand(CloseCommandExecute);
        }

        private void CloseCommandExecute(object obj)
        {
            ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
        }
    }
}
