namespace SelraLia.Common.Arguments
{
    using System;
    using Core.Common.Arguments;
    using Log;

    /// <summary>
    /// Comando para activar el Log de la aplicación al inicio.
    /// </summary>
    public class DebugCommand : ICommand
    {
        #region Attributes

        /// <summary>
        /// Not used in this class.
        /// </summary>
        private const int TAB_SIZE = 30;

        private readonly ILogger _logger;
        private CommandRules _rules;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor por defecto del comando.
        /// Requiere el manejador del Logger.
        /// </summary>
        /// <param name="logger">Manejador del Log de la aplicación.</param>
        public DebugCommand(ILogger logger)
        {
            _logger = logger;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Nombre del comando a utilizar.
        /// </summary>
        public string Name => "debug";

        /// <summary>
        /// Obtiene las reglas configuradas para el comando.
        /// </summary>
        public CommandRules ConfiguredRules
        {
            get
            {
                // The rules are built once on first access. Neither alias takes parameters.
                if (_rules == null)
                {
                    _rules = new CommandRules();

                    // -d
                    _rules.ForCommand("-d").AddRule();

                    // -debug
                    _rules.ForCommand("--debug").AddRule();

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
            return "-d, --debug   Genera información de depuración de la aplicación en un archivo de log" + Environment.NewLine;
        }

        /// <summary>
        /// Ejecuta el comando en función de los parámetros
        /// </summary>
        /// <param name="args">Argumentos.</param>
        public void Execute(NormalizedArguments args)
        {
            // This only turns the logger on. It keeps the level and handler from the
            // configuration. If the configured source gives no handler, nothing is written.
            _logger.IsEnabled(true);
        }
        #endregion
    }
}
