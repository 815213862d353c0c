namespace SelraLia.Core.Common
{
    using Messages;

    /// <summary>
    /// Mensaje con una línea que se escribe en el log de la aplicación.
    /// </summary>
    public class LogEvent : Message
    {
        #region Constructors

        /// <summary>
        /// Crea un evento de log.
        /// </summary>
        /// <param name="type">Tipo de evento.</param>
        /// <param name="message">Información a escribir.</param>
        public LogEvent(LogEventType type, string message)
        {
            Type = type;
            Message = message;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Tipo de evento.
        /// </summary>
        public LogEventType Type { get; }

        /// <summary>
        /// Información a escribir.
        /// </summary>
        public string Message { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Crea un evento de error.
        /// </summary>
        /// <param name="message">Información del error.</param>
        public static LogEvent ErrorEvent(string message)
        {
            return new LogEvent(LogEventType.Error, message);
        }

        /// <summary>
        /// Crea un evento de depuración.
        /// </summary>
        /// <param name="message">Información de depuración.</param>
        public static LogEvent DebugEvent(string message)
        {
            return new LogEvent(LogEventType.Debug, message);
        }

        #endregion
    }
}
