namespace SelraLia.Core.Messages
{
    /// <summary>
    /// Mensaje enviado cuando se oculta la ventana de la aplicación.
    /// </summary>
    public class AppHiddenMessage : Message
    {
    }
}
