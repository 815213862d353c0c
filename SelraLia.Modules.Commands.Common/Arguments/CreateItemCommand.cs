using SelraLia.Core.Common.Arguments;
using System;
using System.IO;
using System.Windows;

namespace SelraLia.Modules.Commands.Common.Arguments
{
    /// <summary>
    /// Comando para crear un elemento (comando o alias) con el nombre, sin extensión, y la ruta del
    /// fichero o carpeta indicado. Lo confirma en un cuadro de diálogo.
    /// </summary>
    public class CreateItemCommand : ICommand
    {
        #region Attributes

        private readonly string _help;
        private readonly string _itemType;
        private readonly Func<string, bool> _exists;
        private readonly Action<string, string> _add;
        private CommandRules _rules;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor del comando.
        /// </summary>
        /// <param name="name">Nombre del comando; el modificador es "--" y el nombre.</param>
        /// <param name="help">Texto de ayuda del comando.</param>
        /// <param name="itemType">Tipo de elemento que se crea, para el mensaje de confirmación.</param>
        /// <param name="exists">Comprueba que la ruta existe.</param>
        /// <param name="add">Añade el elemento (nombre, ruta) a su sección.</param>
        public CreateItemCommand(string name, string help, string itemType, Func<string, bool> exists, Action<string, string> add)
        {
            Name = name;
            _help = help;
            _itemType = itemType;
            _exists = exists;
            _add = add;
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

                    // --create-xxx (ruta existente)
                    _rules.ForCommand("--" + Name).AddRule()
                        .AddParam(_exists);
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
        /// Crea el elemento y lo confirma.
        /// </summary>
        /// <param name="args">Argumentos.</param>
        public void Execute(NormalizedArguments args)
        {
            string path = args.Args[0];
            string name = Path.GetFileNameWithoutExtension(path);
            _add(name, path);
            MessageBox.Show("Se ha creado el " + _itemType + " '" + name + "' para " + path,
                " SelraLia", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        #endregion
    }
}
