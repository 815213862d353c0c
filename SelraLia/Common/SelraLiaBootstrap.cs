namespace SelraLia.Common
{
	using System.Windows;
	using Castle.Windsor;
	using Core.Bootstrap;
	using ViewModel;
using Core.Common.Settings;

	/// <summary>
	/// Clase <see cref="Bootstrap"/> específica de la aplicación.
	/// En la superclase <see cref="Bootstrap"/> se encuentra todo el código del bootstraping independiente
	/// de la aplicación. Todo el código específico del bootstraping de la aplicación está, sin embargo, en esta clase.
	/// </summary>
	public class SelraLiaBootstrap : Bootstrap
	{
        #region Properties

        /// <summary>
        /// Obtiene el contenedor de servicios <see cref="IWindsorContainer"/>.
        /// </summary>
        /// <value>Instancia del contenedor de servicios.</value>
        public IWindsorContainer Container => base.Container;

        #endregion
		#region Methods

		/// <summary>
		/// Método que indica que el bootstrap ha empezado.
		/// </summary>
		public override void OnStart()
		{
		}

        /// <summary>
        /// Añade un nuevo módulo.
        /// </summary>
        /// <typeparam name="TModule">Definición del módulo a añadir.</typeparam>
        /// <returns>Dirección del bootstrap.</returns>
        public new SelraLiaBootstrap AddModule<TModule>() where TModule : IModule
        {
            // The base call is made and then this type is returned. That lets chained AddModule
            // calls keep the SelraLiaBootstrap type.
            base.AddModule<TModule>();
            return this;
        }

		#endregion
	}
}
