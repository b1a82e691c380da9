/*
 * Screen whose only action, CloseCommand, ends the bootstrapper's message loop, after which Run
 * calls Engine.Quit.
 */
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class DowngradeViewModel : BaseViewModel
    {
        public ICommand CloseCommand { get; set; }

        public DowngradeViewModel()
        {
            CloseCommand = new RelayCommand(CloseCommandExecute);
        }

        private void CloseCommandExecute(object obj)
        {
            ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
        }
    }
}
