namespace SelraLia.Core.Messages
{
    using System;

    /// <summary>
    /// Bus de mensajes de la aplicación.
    /// </summary>
    public interface IMessageBus
    {
        /// <summary>
        /// Suscribe un manejador a los mensajes del tipo indicado.
        /// </summary>
        /// <param name="handler">Manejador del mensaje.</param>
        void Subscribe<T>(Action<T> handler) where T : Message;

        /// <summary>
        /// Envía el mensaje a los manejadores suscritos a su tipo.
        /// </summary>
        /// <param name="message">Mensaje a enviar.</param>
        void Send<T>(T message) where T : Message;

        /// <summary>
        /// Envía una nueva instancia del mensaje indicado.
        /// </summary>
        void Send<T>() where T : Message, new();
    }
}
