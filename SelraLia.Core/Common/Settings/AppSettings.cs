namespace SelraLia.Core.Common.Settings
{
    using System;
    using System.IO;
    using Castle.MicroKernel;
    using Messages;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Fichero de configuración JSON con una propiedad por cada <see cref="IConfigurationSection"/> registrada.
    /// </summary>
    public class AppSettings : IConfiguration
    {
        #region Attributes

        private readonly IKernel _kernel;
        private readonly IMessageBus _messageBus;
        private readonly string _filePath;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor por defecto: %APPDATA%\SelraLia\settings.json.
        /// </summary>
        /// <param name="kernel">Contenedor del que se obtienen las secciones.</param>
        /// <param name="messageBus">Bus de mensajes.</param>
        public AppSettings(IKernel kernel, IMessageBus messageBus)
            : this(kernel, messageBus, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SelraLia", "settings.json"))
        {
        }

        /// <summary>
        /// Constructor sobrecargado para indicar la ruta del fichero.
        /// </summary>
        /// <param name="kernel">Contenedor del que se obtienen las secciones.</param>
        /// <param name="messageBus">Bus de mensajes.</param>
        /// <param name="filePath">Ruta del fichero de configuración.</param>
        public AppSettings(IKernel kernel, IMessageBus messageBus, string filePath)
        {
            _kernel = kernel ?? throw new ArgumentNullException(nameof(kernel));
            _messageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));
            _filePath = filePath;

            // La carpeta también guarda el fichero de log.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lee las secciones registradas. Si no hay fichero, o falta una sección, se quedan con sus valores.
        /// </summary>
        public void ReadSettings()
        {
            if (File.Exists(_filePath))
            {
                JObject settings = JObject.Parse(File.ReadAllText(_filePath));
                // Se piden en cada lectura: los módulos registran sus secciones después de crear esta instancia.
                foreach (IConfigurationSection section in _kernel.ResolveAll<IConfigurationSection>())
                {
                    JToken data = settings[section.SectionName];
                    if (data != null)
                    {
                        section.ReadSection(data.ToString());
                    }
                }
            }
            _messageBus.Send(LogEvent.DebugEvent("Configuración leída de " + _filePath));
        }

        /// <summary>
        /// Escribe todas las secciones registradas y envía <see cref="SettingsSavedMessage"/>.
        /// </summary>
        public void WriteSettings()
        {
            JObject settings = new JObject();
            foreach (IConfigurationSection section in _kernel.ResolveAll<IConfigurationSection>())
            {
                settings[section.SectionName] = JToken.Parse(section.SerializeSection());
            }
            File.WriteAllText(_filePath, settings.ToString());

            _messageBus.Send(LogEvent.DebugEvent("Configuración guardada en " + _filePath));
            _messageBus.Send<SettingsSavedMessage>();
        }

        #endregion
    }
}
