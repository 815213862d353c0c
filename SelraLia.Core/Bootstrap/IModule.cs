namespace SelraLia.Core.Bootstrap
{
    using Castle.Windsor;

    /// <summary>
    /// Módulo de la aplicación: registra sus servicios en el contenedor.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Nombre del módulo.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Indica si el módulo tiene un Resources.xaml que se añade a los recursos de la aplicación.
        /// </summary>
        bool HasResources { get; }

        /// <summary>
        /// Indica si el módulo es necesario para la aplicación.
        /// </summary>
        bool IsMandatory { get; }

        /// <summary>
        /// Registra los servicios del módulo en el contenedor.
        /// </summary>
        /// <param name="container">Contenedor de servicios.</param>
        void RegisterServices(IWindsorContainer container);

        /// <summary>
        /// Se invoca después de registrar los servicios de todos los módulos.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Se invoca al terminar la aplicación.
        /// </summary>
        void Unload();
    }
}
