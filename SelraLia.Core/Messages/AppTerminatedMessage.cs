namespace SelraLia.Core.Messages
{
    /// <summary>
    /// Mensaje enviado cuando la aplicación termina.
    /// </summary>
    public class AppTerminatedMessage : Message
    {
    }
}
