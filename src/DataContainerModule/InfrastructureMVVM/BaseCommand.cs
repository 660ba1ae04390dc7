/*
 * Adapts a parameterless action and an optional enable check to WPF's ICommand. The command
 * parameter is ignored, and CommandManager decides when bindings ask CanExecute again.
 */
using System;
using System.Windows.Input;

namespace DataCotainerModule.InfrastructureMVVM
{
    public class BaseCommand : ICommand
    {
        private readonly Action _command;
        private readonly Func<bool> _canExecute;
        
        public BaseCommand(Action command, Func<bool> canExecute = null)
        {
            // A null action is rejected here, so Execute never has to check for it.
            if (command == null) throw new ArgumentNullException("command");
            _canExecute = canExecute;
            _command = command;
        }

        public void Execute(object parameter)
        {
            _command.Invoke();
        }

        public bool CanExecute(object parameter)
        {
            // With no check supplied, the command is always enabled.
            if (_canExecute == null) return true;
            return _canExecute.Invoke();
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
