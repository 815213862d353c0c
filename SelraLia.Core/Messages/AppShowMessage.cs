namespace SelraLia.Core.Messages
{
    /// <summary>
    /// Mensaje enviado cuando se muestra la ventana de la aplicación.
    /// </summary>
    public class AppShowMessage : Message
    {
    }
}
