/*
 * Completion screen. It derives its message and the database-connection warning from static state
 * on MainWindowViewModel, read on every get. CloseCommand ends the bootstrapper's message loop.
 */
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;

namespace ObvoRa.Installer.BA.ViewModels
{
    public class FinishViewModel : BaseViewModel
    {
        public ICommand CloseCommand { get; set; }

        public FinishViewModel()
        {
            CloseCommand = new RelayCommand(CloseCommandExecute);
        }

        /// <summary>
        /// Only an Install operation reports the main window's database-connection flag; Uninstall,
        /// Repair and Update always give false.
        /// </summary>
        public bool IsConnectionToDbBroken
        {
            get
            {
                if (MainWindowViewModel.OperationType == OperationType.Install)
                {
                    return MainWindowViewModel.IsConnectionToDbBrokent;
                }
                return false;
            }
        }

        /// <summary>
        /// Picks the text by OperationType; Install and any unlisted value get the default
        /// installed message.
        /// </summary>
        public string FinishMessage
        {
            get
            {
                if (MainWindowViewModel.OperationType == OperationType.Uninstall)
                {
                    return "Aplikacja ObvoRa została prawidłowo odinstalowana.";
                }
                else if (MainWindowViewModel.OperationType == OperationType.Repair)
                {
                    return "Wszystkie wymagane komponenty zostały prawidłowo naprawione.";
                }
                else if (MainWindowViewModel.OperationType == OperationType.Update)
                {
                    return "Wszystkie wymagane komponenty zostały prawidłowo zaktualizowane.";
                }
                return "Wszystkie wymagane komponenty zostały prawidłowo zainstalowane.";
            }
        }

        private void CloseCommandExecute(object obj)
        {
            ObvoRaBa.BootstrapperDispatcher.InvokeShutdown();
        }
    }
}
