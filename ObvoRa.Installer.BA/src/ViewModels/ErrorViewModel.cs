/*
 * Error screen. Its message is rebuilt on every read from the engine's RebootPending variable and
 * the static MainWindowViewModel.OperationType. CloseCommand ends the bootstrapper's message loop.
 */
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class ErrorViewModel : BaseViewModel
    {
        private readonly ObvoRaBa _bootstrapper;
        public ICommand CloseCommand { get; set; }
        public string ErrorMessage
        {
            get
            {
                // Checked before the operation type, so a pending reboot replaces every
                // operation-specific message.
                if (_bootstrapper.Engine.StringVariables["RebootPending"] == "1")
                {
                    return "Przed rozpoczęciem instalacji konieczny jest restart komputera";
                }

                // Uninstall, Repair and Update each get their own text; Install or any other value
                // falls through to the installation-failure message.
                if (MainWindowViewModel.OperationType == OperationType.Uninstall)
                {
                    return "Podczas dezinstalacji wystąpił błąd i aplikacja nie została odinstalowana";
                }
                else if (MainWindowViewModel.OperationType == OperationType.Repair)
                {
                    return "Podczas naprawy wystąpił błąd i aplikacja nie została naprawiona.";
                }
                else if (MainWindowViewModel.OperationType == OperationType.Update)
                {
                    return "Podczas aktualizacji wystąpił błąd i aplikacja nie została zaktualizowana.";
                }
                return "Podczas instalacji wystąpił błąd i aplikacja nie została zainstalowana.";
            }
        }


        public ErrorViewModel(ObvoRaBa bootstrapper)
        {
            CloseCommand = new RelayCommand(CloseCommandExecute);
            _bootstrapper = bootstrapper;
        }

        private void CloseCommandExecute(object obj)
        {
            ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
        }
    }
}
