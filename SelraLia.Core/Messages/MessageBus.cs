namespace SelraLia.Core.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Bus de mensajes síncrono: cada mensaje llega, en orden de suscripción, a los manejadores de su tipo exacto.
    /// </summary>
    public class MessageBus : IMessageBus
    {
        #region Attributes

        private readonly Dictionary<Type, List<Delegate>> _handlers = new Dictionary<Type, List<Delegate>>();

        #endregion

        #region Methods

        /// <summary>
        /// Suscribe un manejador a los mensajes del tipo indicado.
        /// </summary>
        /// <param name="handler">Manejador del mensaje.</param>
        public void Subscribe<T>(Action<T> handler) where T : Message
        {
            if (!_handlers.TryGetValue(typeof(T), out List<Delegate> handlers))
            {
                handlers = new List<Delegate>();
                _handlers.Add(typeof(T), handlers);
            }
            handlers.Add(handler);
        }

        /// <summary>
        /// Envía el mensaje a los manejadores suscritos a su tipo.
        /// </summary>
        /// <param name="message">Mensaje a enviar.</param>
        public void Send<T>(T message) where T : Message
        {
            if (_handlers.TryGetValue(typeof(T), out List<Delegate> handlers))
            {
                // Copia de la lista: un manejador puede suscribir otros mientras se envía.
                foreach (Action<T> handler in handlers.ToList())
                {
                    handler(message);
                }
            }
        }

        /// <summary>
        /// Envía una nueva instancia del mensaje indicado.
        /// </summary>
        public void Send<T>() where T : Message, new()
        {
            Send(new T());
        }

        #endregion
    }
}
