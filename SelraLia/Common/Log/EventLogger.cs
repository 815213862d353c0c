namespace SelraLia.Common.Log
{
	using System;
	using System.Diagnostics;
    using Core;
    using Core.Common;

	/// <summary>
	/// Clase <see cref="ILogHandler"/> para escribir en el registro de aplicación de Windows (Visor de Eventos).
	/// </summary>
	public class EventLogger : ILogHandler
    {
		#region Attributes

		private string _source;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor por defecto.
		/// </summary>
		public EventLogger()
		{
			// "Application" is passed as the event source name, not as the log name.
			// EventLog.WriteEntry needs that source to be registered, or to be creatable with the
			// current rights.
			_source = "Application";
		}

        /// <summary>
        /// Constructor sobrecargado para especificar el nombre del origen del log de eventos.
        /// </summary>
        /// <param name="source">Nombre del origen de eventos.</param>
        public EventLogger(string source)
        {
            _source = source;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Escribe información de tipo <see cref="LogEventType"/>.
        /// </summary>
        /// <param name="message">Información a escribir.</param>
		public void WriteInfo(string message)
        {
            writeInEventLog(LogEventType.Information, message);
        }

        /// <summary>
        /// Escribe información de depuración de tipo <see cref="LogEventType"/>.
        /// </summary>
        /// <param name="message">Información de depuración a escribir.</param>
		public void WriteDebug(string message)
        {
            writeInEventLog(LogEventType.Debug, message);
        }

        /// <summary>
        /// Escribe información de error de tipo <see cref="LogEventType"/>.
        /// </summary>
        /// <param name="message">Información de error a escribir.</param>
		public void WriteError(string message)
        {
            writeInEventLog(LogEventType.Error, message);
        }

        /// <summary>
        /// Escribe información de excepción.
        /// </summary>
        /// <param name="exception">Excepción a escribir.</param>
		public void WriteException(Exception exception)
        {
            writeInEventLog(LogEventType.Error, exception.GetFullMessage());
        }

		/// <summary>
		/// Escribe la información de log en el log de aplicaciones de Windows (Visor de eventos).
		/// </summary>
		/// <param name="type">Tipo de aviso del log de aplicación.</param>
        /// <param name="data">Información a escribir.</param>
        private void writeInEventLog(LogEventType type, string data)
		{
			// Each call writes one entry of the default Information entry type. Debug and Error
			// appear only in the text prefix.
			EventLog.WriteEntry(_source, formatInformation(type, data));
		}

        /// <summary>
        /// Formatea el mensaje para incluir la información en un formato mas comprensible.
        /// Se incluye el tipo de información o de error.
        /// </summary>
        /// <param name="type">Tipo de información o de evento.</param>
        /// <param name="data">Información textual a escribir.</param>
        /// <returns>Información formateada para ser escrita en el log de aplicaciones.</returns>
        private string formatInformation(LogEventType type, string data)
        {
            // Any type outside the three cases keeps this fallback label.
            string messageType = "Undefinded";
            switch (type)
            {
                case LogEventType.Information:
                    messageType = "Info";
                    break;

                case LogEventType.Debug:
                    messageType = "Debug";
                    break;

                case LogEventType.Error:
                    messageType = "Error";
                    break;
            }

            // Example: an Error "x" becomes "[Error] - x".
            return string.Format("[{0}] - {1}", messageType, data);
        }

        #endregion
    }
}
