namespace SelraLia.Common.Log
{
	using System;
	using Core;
    using Core.Common;
    using Core.Messages;

    /// <summary>
    /// Clase de propósito general que implementa un Logger. La idea es darle un manejador en donde escribir
    /// por ejemplo un LogHandler que escriba la información en un log de aplicaciones a un fichero unicamente o
    /// a un base de datos.
    /// </summary>
    public class Logger : ILogger
    {
        #region Constructors

        #region Attributes

        /// <summary>
        /// The logger starts disabled. Nothing is written until IsEnabled(true), either from the
        /// configuration or from the debug command.
        /// </summary>
        bool _isEnabled = false;
        private LogLevel _logLevel;
        private ILogHandler _logHandler;

        #endregion

        /// <summary>
        /// Constructor del Logger.
        /// </summary>
        /// <param name="messages">Bus de mensajes para suscribirse a los eventos necesarios.</param>
        /// <exception cref="ArgumentNullException">El parámetro IMessageBus no está instanciado.</exception>
		public Logger(IMessageBus messages)
        {
            if (messages == null)
            {
                throw new ArgumentNullException("messages");
            }

            // registrar el framework de log para capturar los errores
            messages.Subscribe<UnhandledExceptionMessage>(msg => ProcessEvent(LogEvent.ErrorEvent(msg.Description)));

            // registrar el log de eventos para capturar mensajes específicos
            messages.Subscribe<LogEvent>(ProcessEvent);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Habilita o deshabilita el logger.
        /// </summary>
        /// <param name="enabled">Indica si se habilita o deshabilita el logger.</param>
        /// <returns>Instancia <see cref="ILogger"/>.</returns>
		public ILogger IsEnabled(bool enabled)
        {
            _isEnabled = enabled;
            return this;
        }

        /// <summary>
        /// Establece el nivel de log a capturar.
        /// </summary>
        /// <param name="logLevel">Nivel de log a capturar.</param>
        /// <returns>Instancia <see cref="ILogger"/>.</returns>
		public ILogger SetLogLevel(LogLevel logLevel)
        {
            _logLevel = logLevel;
            return this;
        }

        /// <summary>
        /// Convertir a nivel de log los parámetros pasados.
        /// Cada parámetro es un indicador de nivel de log a incluir en el LogLevel resultante.
        /// </summary>
        /// <param name="info">Nivel de log Info.</param>
        /// <param name="debug">Nivel de log Debug.</param>
        /// <param name="error">Nivel de log Error.</param>
        /// <returns>Suma de niveles de log (flags de enumeración) con los parámetros indicados como true.</returns>
        public static LogLevel ParseLogLevel(bool info, bool debug, bool error)
        {
            // The flags are 100, 10 and 1, so they combine without overlap. For example, info and
            // error give 101. Undefined is 0 and adds nothing.
            return (LogLevel)((int)LogLevel.Undefined
                | (info ? (int)LogLevel.Information : 0)
                | (debug ? (int)LogLevel.Debug : 0)
                | (error ? (int)LogLevel.Error : 0));
        }

        /// <summary>
        /// Establece el manejador <see cref="ILogger"/> para capturar los eventos de escritura de log.
        /// </summary>
        /// <param name="logHandler">Manejador de escritura de log.</param>
        /// <returns>Instancia <see cref="ILogger"/>.</returns>
		public ILogger Handler(ILogHandler logHandler)
        {
            _logHandler = logHandler;
            return this;
        }

        /// <summary>
        /// Método que procesa los evento de escritura de log.
        /// </summary>
        /// <param name="data">Evento de escrtitura de log a procesar.</param>
		public void ProcessEvent(LogEvent data)
        {
            // Si no hay manejador o no está habilitado pasa de escribir.
            if (_logHandler == null || !_isEnabled)
            {
                // Events that arrive while the logger is disabled are dropped, not queued.
                // Enabling it later does not replay them.
                return;
            }

            // Intenta escribir el log tipo Info
            if ((_logLevel & LogLevel.Information) == LogLevel.Information
                && data.Type == LogEventType.Information)
            {
                // At most one handler method runs per event. A type whose level flag is not set is
                // silently skipped.
                _logHandler.WriteInfo(data.Message);
                return;
            }

            // Intenta escribir el log tipo Debug
            if ((_logLevel & LogLevel.Debug) == LogLevel.Debug
                && data.Type == LogEventType.Debug)
            {
                _logHandler.WriteDebug(data.Message);
                return;
            }

            // Intenta escribir el log tipo Error
            if ((_logLevel & LogLevel.Error) == LogLevel.Error
                && data.Type == LogEventType.Error)
            {
                _logHandler.WriteError(data.Message);
                return;
            }
        }

        #endregion
    }
}
