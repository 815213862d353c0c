namespace SelraLia.Core.Bootstrap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Castle.MicroKernel.Registration;
    using Castle.Windsor;
    using Common;
    using Common.Arguments;
    using Messages;

    /// <summary>
    /// Arranque de la aplicación independiente de la aplicación concreta: contenedor, módulos,
    /// mensajes de inicio y fin, y comandos de la línea de comandos.
    /// </summary>
    public abstract class Bootstrap
    {
        #region Attributes

        private readonly List<IModule> _modules = new List<IModule>();

        #endregion

        #region Properties

        /// <summary>
        /// Contenedor de servicios.
        /// </summary>
        protected IWindsorContainer Container { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Añade un nuevo módulo.
        /// </summary>
        /// <typeparam name="TModule">Definición del módulo a añadir.</typeparam>
        /// <returns>Dirección del bootstrap.</returns>
        public Bootstrap AddModule<TModule>() where TModule : IModule
        {
            _modules.Add(Activator.CreateInstance<TModule>());
            return this;
        }

        /// <summary>
        /// Método que indica que el bootstrap ha empezado.
        /// </summary>
        public abstract void OnStart();

        /// <summary>
        /// Crea el contenedor, carga los módulos, lee la configuración y ejecuta la línea de comandos.
        /// </summary>
        /// <param name="args">Argumentos de la línea de comandos.</param>
        public void Run(string[] args)
        {
            Container = new WindsorContainer();
            Container.Register(Component.For<IMessageBus>().ImplementedBy<MessageBus>());
            IMessageBus bus = Container.Resolve<IMessageBus>();

            Application.Current.DispatcherUnhandledException += (s, e) => sendException(bus, e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => sendException(bus, (Exception)e.ExceptionObject);

            foreach (IModule module in _modules)
            {
                if (module.HasResources)
                {
                    string assembly = module.GetType().Assembly.GetName().Name;
                    Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                    {
                        Source = new Uri("pack://application:,,,/" + assembly + ";component/Resources.xaml")
                    });
                }
                module.RegisterServices(Container);
            }
            _modules.ForEach(m => m.Initialize());

            OnStart();
            bus.Send<AppInitializedMessage>();

            // Después de leer la configuración: una importación no se sobrescribe y --debug se impone.
            runCommands(args, bus);
        }

        /// <summary>
        /// Envía <see cref="AppTerminatedMessage"/>, descarga los módulos y libera el contenedor.
        /// </summary>
        public void Terminate()
        {
            Container.Resolve<IMessageBus>().Send<AppTerminatedMessage>();
            _modules.ForEach(m => m.Unload());
            Container.Dispose();
        }

        private void runCommands(string[] args, IMessageBus bus)
        {
            ICommand[] commands = Container.ResolveAll<ICommand>();
            foreach (NormalizedArguments group in NormalizedArguments.Parse(args))
            {
                ICommand command = commands.FirstOrDefault(c => c.ConfiguredRules.IsValid(group));
                if (command == null)
                {
                    MessageBox.Show(string.Concat(commands.Select(c => c.Help())), " SelraLia", MessageBoxButton.OK, MessageBoxImage.Information);
                    continue;
                }

                command.Execute(group);
                bus.Send(LogEvent.DebugEvent("Comando ejecutado: " + command.Name + " " + string.Join(" ", group.Args)));
            }
        }

        private static void sendException(IMessageBus bus, Exception exception)
        {
            bus.Send(new UnhandledExceptionMessage { Description = exception.GetFullMessage() });
        }

        #endregion
    }
}
