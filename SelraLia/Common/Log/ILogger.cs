namespace SelraLia.Common.Log
{
    using Core;
    using Core.Common;

    /// <summary>
    /// Interfaz para las clases que implementan un Logger.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Habilita o deshabilita el logger.
        /// </summary>
        /// <param name="enabled">Indica si se habilita o deshabilita el logger.</param>
        /// <returns>Instancia <see cref="ILogger"/>.</returns>
		ILogger IsEnabled(bool enabled);

        /// <summary>
        /// Establece el nivel de log a capturar.
        /// </summary>
        /// <param name="logLevel">Nivel de log a capturar.</param>
        /// <returns>Instancia <see cref="ILogger"/>.</returns>
		ILogger SetLogLevel(LogLevel logLevel);

        /// <summary>
        /// Establece el manejador <see cref="ILogger"/> para capturar los eventos de escritura de log.
        /// </summary>
        /// <param name="handler">Manejador de escritura de log.</param>
        /// <returns>Instancia <see cref="ILogger"/>.</returns>
		ILogger Handler(ILogHandler handler);

        /// <summary>
        /// Método que procesa los evento de escritura de log.
        /// </summary>
        /// <param name="data">Evento de escrtitura de log a procesar.</param>
		void ProcessEvent(LogEvent data);
    }
}
