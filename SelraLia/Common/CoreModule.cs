namespace SelraLia.Common
{
	using Castle.Facilities.TypedFactory;
	using Castle.MicroKernel.Registration;
	using Castle.Windsor;
	using Common.Arguments;
	using Common.Log;
	using Core;
	using Core.Bootstrap;
	using Core.Common;
	using Core.Common.Arguments;
	using Core.Model;
	using Core.Common.Settings;
	using Core.Messages;
	using Desktops;
	using ViewModel;
	using SelraLia.Model.Windows;

	/// <summary>
	/// Módulo <see cref="IModule"/> de toda la solución con los componentes de infraestructura general de la aplicación.
	/// </summary>
	public class CoreModule : IModule
	{
		#region Properties

		/// <summary>
		/// Proporciona el nombre del módulo.
		/// </summary>
		/// <value>Nombre del módulo.</value>
		public string Name => "CoreModule";

		/// <summary>
		/// Proporciona un valor que indica si el módulo está asociado a ficheros XAML.
		/// </summary>
		/// <value>Indicador de uso de ficheros XAML.</value>
		public bool HasResources => true;

		/// <summary>
		/// Proporciona un valor que indica si es un módulo obligatorio.
		/// </summary>
		/// <value>Indicador de si el módulo es necesatio para la aplicación.</value>
		public bool IsMandatory =>  true;

		#endregion

		#region Methods

		/// <summary>
		/// Procedimiento que registra los servicios del módulo en el contenedor.
		/// </summary>
		/// <param name="container">Contenedor de sercivios.</param>
		public void RegisterServices(IWindsorContainer container)
		{
			// Habilita el uso de factorías
			container.AddFacility<TypedFactoryFacility>();

			// Factoría para crear las vistas de los módulos de la aplicación.
			container.Register(Component.For<IFactory>().AsFactory());

			// Instancia singleton de solo una clase que implementa ILogger
			container.Register(Component.For<ILogger>()
									.ImplementedBy<Logger>());

			// Registra el modelo de vista como una factoría para la interfaz ITabModule
			container.Register(Component.For<ITabModule>()
									.ImplementedBy<GeneralViewModel>()
									.Named("General"));

			// Registra el gestor de atajos de teclado
			container.Register(Component.For<HotKeysManager>());

			// Registra el gestor de escritorios virtuales
			container.Register(Component.For<DesktopManager>());

			// Registra el gestor de ventanas
			container.Register(Component.For<WindowsManager>());

			// Registra el fichero de configuración con una instancia Singleton con sus propias secciones
			container.Register(Component.For<IConfiguration>()
									.ImplementedBy<AppSettings>());

			// Registrar la seccion GeneralConfigurationSection
			container.Register(Component.For<IConfigurationSection, IGeneralConfiguration>()
									.ImplementedBy<GeneralConfigurationSection>()
									.Named("GeneralSection"));

			// Registrar la seccion AvancedConfigurationSection
			container.Register(Component.For<IConfigurationSection, IAdvancedConfiguration>()
									.ImplementedBy<AdvancedConfigurationSection>()
									.Named("AdvancedSection"));

			// Registrar GeneralViewModel
			container.Register(Component.For<GeneralViewModel>());

			// Registrar DesktopsViewModel
			container.Register(Component.For<DesktopsViewModel>());
			// Registrar WindowsViewModel
			container.Register(Component.For<WindowsViewModel>());

			// Registrar ClassNamesViewModel como una instancia Transient
			container.Register(Component.For<ClassNameViewModel>()
									.LifestyleTransient());

			// Registrar Comandos de la aplicación.
            container.Register(Component.For<ICommand>()
                                    .ImplementedBy<DebugCommand>()
                                    .Named("DebugCommand"));
			// Both commands go in under the same ICommand service, so they are kept apart by name.
			// Anything that resolves every ICommand gets both of them.
			container.Register(Component.For<ICommand>()
									.ImplementedBy<SHA512Command>()
									.Named("SHA512Command"));

			// Configura los mensajes de control de la configuración.
			IMessageBus bus = container.Resolve<IMessageBus>();
			// The settings are resolved once, here. The four handlers below all read into and
			// write from that single instance.
			IConfiguration settings = container.Resolve<IConfiguration>();
			// Settings are read when the app starts and each time it is shown. They are written
			// when it is hidden and when it ends. Changes made while the window is visible stay in
			// memory until it is hidden or closed.
			// Configuración del Logger, con los valores leídos del fichero.
			bus.Subscribe<AppInitializedMessage>(_ =>
			{
				settings.ReadSettings();
				configureLogger(container.Resolve<ILogger>(), container.Resolve<IAdvancedConfiguration>());
			});
			bus.Subscribe<AppShowMessage>(_ => settings.ReadSettings());
            bus.Subscribe<AppHiddenMessage>(_ => settings.WriteSettings());
			bus.Subscribe<AppTerminatedMessage>(_ => settings.WriteSettings());
		}

		/// <summary>
		/// Método invocado al empezar el módulo, justo después de RegisterServices.
		/// </summary>
		public void Initialize()
		{
		}

		/// <summary>
		/// Método invocado al finaliser la aplicación para descargar los recursos XAML del módulo.
		/// </summary>
		public void Unload()
		{
		}

		/// <summary>
		/// Configurar los detalles del Logger.
		/// </summary>
		/// <param name="logger">Instancia del Logger.</param>
		/// <param name="settings">Configuración del Logger.</param>
		private void configureLogger(ILogger logger, IAdvancedConfiguration settings)
		{
			// Inicializa el manejador del log en función de la configuración.
			ILogHandler handlerLogger = null;
			// A Source value that is neither File nor Event leaves the handler null. In that case
			// the logger drops every event, even when it is enabled.
			switch (settings.Logger.Source)
			{
				case LoggerType.File:
					// Reset is copied once, here. Changing the setting later has no effect on this
					// handler.
					handlerLogger = new FileLogger() { Reset = settings.Logger.Reset };
					break;
				case LoggerType.Event:
					handlerLogger = new EventLogger();
					break;
			}

			// Configura el manejador en función de los valore configurados.
			logger.SetLogLevel(Logger.ParseLogLevel(settings.Logger.LogInfo, settings.Logger.LogDebug, settings.Logger.LogErrors))
					.Handler(handlerLogger)
					.IsEnabled(settings.Logger.IsLogEnabled);
		}

		#endregion
	}
}
