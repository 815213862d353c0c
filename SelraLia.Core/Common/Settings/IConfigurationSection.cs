namespace SelraLia.Core.Common.Settings
{
    using System;

    /// <summary>
    /// Delegado del evento que indica que se ha leído una sección.
    /// </summary>
    public delegate void SectionReadEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Sección del fichero de configuración.
    /// </summary>
    public interface IConfigurationSection
    {
        /// <summary>
        /// Nombre de la sección en el fichero.
        /// </summary>
        string SectionName { get; }

        /// <summary>
        /// Obtiene el JSON de la sección.
        /// </summary>
        string SerializeSection();

        /// <summary>
        /// Carga los valores de la sección desde su JSON.
        /// </summary>
        /// <param name="data">JSON de la sección.</param>
        void ReadSection(string data);

        /// <summary>
        /// Se produce después de leer la sección.
        /// </summary>
        event SectionReadEventHandler SectionRead;
    }
}
