// Stand-in for Prism's commands (Prism.Commands), written for this tool.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public DelegateCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        /// <summary>
        /// Always true; Prism's DelegateCommand can also take a canExecute delegate.
        /// </summary>
        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute((T)parameter);
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute) : base(parameter => execute())
        {
        }
    }
}
