namespace SelraLia.Common.Log
{
	using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
	using Core;
	using Core.Common;

	/// <summary>
	/// Clase <see cref="ILogHandler"/> para escribir en un fichero.
	/// </summary>
	public class FileLogger : ILogHandler
    {
		#region Attributes

		/// <summary>
		/// Every write opens and closes the file. The file is never held open between calls.
		/// </summary>
		private string _filePath;
		private bool _isInitialized;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        public FileLogger()
		{
			_filePath = Path.Combine(
				   Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"SelraLia\selralia.log");
		}

        /// <summary>
        /// Constructor sobrecargado, inicializa directamente el fichero con la información.
        /// </summary>
        /// <param name="filePath"></param>
		public FileLogger(string filePath)
		{
			_filePath = filePath;
		}

        #endregion

        #region Properties

        /// <summary>
        /// Obtiene la ruta del fichero en donde se almacena la información.
        /// </summary>
        /// <value>Ruta del fichero log de la aplicación.</value>
		private string Filepath => _filePath;

        /// <summary>
        /// Obtiene o sobrescibe un indicador que indica si debe reiniciarse el fichero de log
        /// en el inicio de la aplicación.
        /// </summary>
        /// <value>Indicador de reinicio de fichero de log.</value>
		public bool Reset
		{
			get;
			set;
		}

        #endregion

        #region Methods

        /// <summary>
        /// Escribe información de tipo <see cref="LogEventType.Information"/> en el fichero asociado a la instancia.
        /// </summary>
        /// <param name="message">Información a escribir.</param>
		public void WriteInfo(string message)
        {
            writeInFile(LogEventType.Information, message);
        }

        /// <summary>
        /// Escribe información del depuración en el fichero asociado a la instancia.
        /// </summary>
        /// <param name="message">Información de depuración a escribir.</param>
		public void WriteDebug(string message)
        {
            writeInFile(LogEventType.Debug, message);
        }

        /// <summary>
        /// Escribe información de tipo <see cref="LogEventType.Error"/> en el fichero asociado a la instancia.
        /// </summary>
        /// <param name="message">Información de error a escribir.</param>
		public void WriteError(string message)
        {
            writeInFile(LogEventType.Error, message);
        }

        /// <summary>
        /// Escribe información de excepción en el fichero asociado a la instancia.
        /// </summary>
        /// <param name="exception">Excepción a escribir.</param>
		public void WriteException(Exception exception)
        {
            writeInFile(LogEventType.Error, exception.GetFullMessage());
        }

		/// <summary>
		/// Escribe la información en el fichero de log asociado.
		/// </summary>
		/// <param name="type">Tipo de información a escribir.</param>
		/// <param name="data">Información a escribir</param>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", 
                Justification = "El motivo de la utilización de los StreamWriter y FileStream es para asegurarse que se escribe el mensaje en cada llamada, y no al finalizar la aplicación, porque en ese caso, si se cierra la aplicación bruscamente no se registrarían los mensajes de log.")]
		private void writeInFile(LogEventType type, string data)
		{
			FileStream fileStream = null;
			StreamWriter streamWriter = null;
			
			try
			{
				// Only the first write after construction truncates, and only when Reset is true.
				// Every later write appends.
				if (!_isInitialized && Reset)
				{
					// The SelraLia folder under ApplicationData must already exist. FileStream
					// does not create directories.
					fileStream = new FileStream(_filePath, FileMode.Create, FileAccess.Write);
					// The flag is set only when the truncating open succeeds. If it fails, the
					// next write tries to truncate again.
					_isInitialized = true;
				}
				else
				{
					fileStream = new FileStream(_filePath, FileMode.Append, FileAccess.Write);
				}

				// Abre el fichero para escribir información
                streamWriter = new StreamWriter(fileStream);
				streamWriter.WriteLine(formatInformation(type, data));
				// Flushing on every call puts the line on disk even if the app ends abruptly.
				streamWriter.Flush();
			}
			finally
			{
				if (streamWriter != null)
				{
					// Closing the writer also closes the underlying stream. The stream's own Close
					// below then has nothing left to release.
					streamWriter.Close();
					streamWriter = null;
				}

				if (fileStream != null)
				{
					fileStream.Close();
					fileStream = null;
				}
			}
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

            // The date and time use the current culture's short formats. For example, "[05/03/2024
            // - 14:07] Info - text".
            return string.Format("[{0} - {1}] {2} - {3}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), messageType, data);
        }

        #endregion
    }
}
