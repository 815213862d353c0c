namespace SelraLia.Core.Messages
{
    /// <summary>
    /// Mensaje enviado después de guardar la configuración.
    /// </summary>
    public class SettingsSavedMessage : Message
    {
    }
}
