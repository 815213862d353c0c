namespace SelraLia.Core.Common.Settings
{
    /// <summary>
    /// Fichero de configuración de la aplicación.
    /// </summary>
    public interface IConfiguration
    {
        /// <summary>
        /// Lee todas las secciones del fichero.
        /// </summary>
        void ReadSettings();

        /// <summary>
        /// Escribe todas las secciones en el fichero.
        /// </summary>
        void WriteSettings();
    }
}
