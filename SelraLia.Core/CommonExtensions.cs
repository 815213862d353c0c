namespace SelraLia.Core
{
    using System;

    /// <summary>
    /// Métodos de extensión de uso general.
    /// </summary>
    public static class CommonExtensions
    {
        /// <summary>
        /// Quita los espacios de los extremos de la cadena, si tiene contenido.
        /// </summary>
        /// <param name="value">Cadena a recortar.</param>
        /// <returns>Cadena recortada, o la misma cadena si es nula o vacía.</returns>
        public static string TrimIfNotNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : value.Trim();
        }

        /// <summary>
        /// Obtiene el mensaje de la excepción y el de cada una de sus excepciones internas.
        /// </summary>
        /// <param name="exception">Excepción a describir.</param>
        /// <returns>Mensajes de la excepción, uno por línea.</returns>
        public static string GetFullMessage(this Exception exception)
        {
            string message = exception.Message;
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                message += Environment.NewLine + inner.Message;
            }
            return message;
        }
    }
}
