namespace SelraLia.Core
{
    /// <summary>
    /// Resultado de una operación: correcto, o fallido con su mensaje.
    /// </summary>
    public class Result
    {
        #region Constructors

        private Result(bool isSuccess, string message)
        {
            IsSuccess = isSuccess;
            Message = message;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indica si la operación terminó correctamente.
        /// </summary>
        public bool IsSuccess { get; }

        /// <summary>
        /// Mensaje que describe el fallo.
        /// </summary>
        public string Message { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Crea un resultado correcto.
        /// </summary>
        public static Result CreateSuccess()
        {
            return new Result(true, null);
        }

        /// <summary>
        /// Crea un resultado fallido con el mensaje indicado.
        /// </summary>
        /// <param name="message">Descripción del fallo.</param>
        public static Result CreateFailed(string message)
        {
            return new Result(false, message);
        }

        #endregion
    }
}
