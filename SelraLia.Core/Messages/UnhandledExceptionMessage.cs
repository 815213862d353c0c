namespace SelraLia.Core.Messages
{
    /// <summary>
    /// Mensaje enviado cuando se produce una excepción no controlada.
    /// </summary>
    public class UnhandledExceptionMessage : Message
    {
        /// <summary>
        /// Descripción completa de la excepción.
        /// </summary>
        public string Description { get; set; }
    }
}
