namespace SelraLia.Core.Common
{
    /// <summary>
    /// Clase base de los modelos de vista de las pestañas de los módulos.
    /// </summary>
    public abstract class TabModuleViewModel
    {
        /// <summary>
        /// Nombre de la pestaña.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Modelo de vista de la configuración del módulo.
        /// </summary>
        public object SettingsViewModel { get; protected set; }
    }
}
