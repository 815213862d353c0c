namespace SelraLia.Core.Common
{
    /// <summary>
    /// Tipos de evento de log.
    /// </summary>
    public enum LogEventType
    {
        Information,
        Debug,
        Error
    }
}
