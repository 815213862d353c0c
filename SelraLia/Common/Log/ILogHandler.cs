namespace SelraLia.Common.Log
{
	using System;

	/// <summary>
	/// Interfaz para mostrar información de log.
	/// </summary>
	public interface ILogHandler
    {
        /// <summary>
        /// Procedimiento para escribir información de tipo informativa.
        /// </summary>
        /// <param name="message">Información a escribir.</param>
        void WriteInfo(string message);

        /// <summary>
        /// Procedimiento para escribir información de depuración.
        /// </summary>
        /// <param name="message">Información de depuración a escribir.</param>
        void WriteDebug(string message);

        /// <summary>
        /// Procedimiento para escribir información de error.
        /// </summary>
        /// <param name="message">Información de error a escribir.</param>
        void WriteError(string message);

        /// <summary>
        /// Procedimiento para escribir información de excepción.
        /// </summary>
        /// <param name="exception">Excepción a escribir.</param>
        void WriteException(Exception exception);
    }
}
