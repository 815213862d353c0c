namespace SelraLia.Core.Commands
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// Comando WPF que ejecuta la acción indicada.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;

        /// <summary>
        /// Crea el comando con la acción a ejecutar.
        /// </summary>
        /// <param name="execute">Acción del comando.</param>
        public RelayCommand(Action execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        /// <summary>
        /// El comando siempre se puede ejecutar, así que nunca se produce.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
