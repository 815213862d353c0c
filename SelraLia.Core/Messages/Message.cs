namespace SelraLia.Core.Messages
{
    /// <summary>
    /// Clase base de los mensajes que se envían por el <see cref="IMessageBus"/>.
    /// </summary>
    public abstract class Message
    {
    }
}
