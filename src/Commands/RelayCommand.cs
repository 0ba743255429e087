namespace MultiOneWorkflowGUI.Commands
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that hands its parameter to a given action. It can always execute.
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary>
        /// The action run on execution.
        /// </summary>
        private readonly Action<object> _execute;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="execute">The action run with the command parameter.</param>
        public RelayCommand(Action<object> execute)
        {
            this._execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        /// <summary>
        /// Required by <see cref="ICommand"/>; never raised, because the command can always execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Tells whether the command can execute: always true.
        /// </summary>
        /// <param name="parameter">The command parameter (unused).</param>
        /// <returns>Always true.</returns>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Runs the action with the command parameter.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        public void Execute(object parameter)
        {
            this._execute(parameter);
        }
    }
}
