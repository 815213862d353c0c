namespace SelraLia.Core.Common
{
    using System.Windows;

    /// <summary>
    /// Pestaña de la ventana principal que aporta un módulo.
    /// </summary>
    public interface ITabModule
    {
        /// <summary>
        /// Texto de la cabecera de la pestaña.
        /// </summary>
        string Header { get; }

        /// <summary>
        /// Posición de la pestaña en la ventana.
        /// </summary>
        int Order { get; }

        /// <summary>
        /// Ruta del icono de la cabecera.
        /// </summary>
        string IconSource { get; }

        int IconWidth { get; }

        int IconHeight { get; }

        Thickness IconMargin { get; }

        /// <summary>
        /// Se invoca una vez al crear la ventana principal.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Se invoca cada vez que se selecciona la pestaña.
        /// </summary>
        void Activate();
    }
}
