using SelraLia.Core;
using SelraLia.Core.Common.Arguments;
using System;
using System.Windows;

namespace SelraLia.Modules.Commands.Common.Arguments
{
    /// <summary>
    /// Comando para importar los elementos de un fichero JSON en una sección de la configuración
    /// (comandos, búsquedas o alias). Muestra el resultado en un cuadro de diálogo.
    /// </summary>
    public class ImportCommand : ICommand
    {
        #region Attributes

        private readonly string _help;
        private readonly Func<string, Result> _import;
        private CommandRules _rules;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor del comando.
        /// </summary>
        /// <param name="name">Nombre del comando; el modificador es "--" y el nombre.</param>
        /// <param name="help">Texto de ayuda del comando.</param>
        /// <param name="import">Importación de la sección que recibe los datos.</param>
        public ImportCommand(string name, string help, Func<string, Result> import)
        {
            Name = name;
            _help = help;
            _import = import;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Nombre del comando a utilizar.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Obtiene las reglas configuradas para el comando.
        /// </summary>
        public CommandRules ConfiguredRules
        {
            get
            {
                if (_rules == null)
                {
                    _rules = new CommandRules();

                    // --add-xxx (ruta-archivo): un fichero que no existe lo informa la importación.
                    _rules.ForCommand("--" + Name).AddRule()
                        .AddParam<string>(f => !string.IsNullOrEmpty(f));
                }
                return _rules;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Devuelve la cadena de ayuda de instrucciones del comando.
        /// </summary>
        /// <returns>Cadena de ayuda del comando.</returns>
        public string Help()
        {
            return _help + Environment.NewLine;
        }

        /// <summary>
        /// Importa el fichero y muestra el resultado.
        /// </summary>
        /// <param name="args">Argumentos.</param>
        public void Execute(NormalizedArguments args)
        {
            Result result = _import(args.Args[0]);
            if (result.IsSuccess)
            {
                MessageBox.Show("Se han importado los datos del fichero " + args.Args[0],
                    " SelraLia", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show(result.Message, " SelraLia", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion
    }
}
