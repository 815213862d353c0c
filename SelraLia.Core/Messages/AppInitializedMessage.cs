namespace SelraLia.Core.Messages
{
    /// <summary>
    /// Mensaje enviado cuando la aplicación ha terminado de iniciarse.
    /// </summary>
    public class AppInitializedMessage : Message
    {
    }
}
