// Stand-in for ModernUI's FirstFloor.ModernUI.Presentation.RelayCommand: an ICommand that runs the given action.
using System;
using System.Windows.Input;

namespace FirstFloor.ModernUI.Presentation
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute(parameter);
    }
}
