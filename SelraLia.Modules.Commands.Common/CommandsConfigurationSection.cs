/*
 * Holds the command launcher settings and command list, and raises PropertyChanged from each
 * setter. SerializeSection writes the whole object as indented JSON. ReadSection deserializes a
 * separate instance, copies its values back through the setters, swaps in its list and raises
 * SectionRead. Import adds commands from a JSON array file to the current list.
 */
using Newtonsoft.Json;
using SelraLia.Core;
using SelraLia.Core.Common.Settings;
using SelraLia.Core.Model;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace SelraLia.Modules.Commands.Common
{
    public interface ICommandsConfiguration
    {
        bool LauncherSingleInstance { get; set; }
        bool CenterCommandWindow { get; set; }
        bool Autocompletion { get; set; }
        bool IconCommands { get; set; }
        HotKeyInfo CommandHotkey { get; set; }
        CommandCollection Items { get; }
        Result Import(string filepath);
    }

    public class CommandsConfigurationSection: IConfigurationSection, ICommandsConfiguration, INotifyPropertyChanged
    {
        #region Fields

        private bool _launcherSingleInstance;
        private bool _centerCommandWindow;
        private bool _autocompletion;
        private bool _iconCommands;
        private HotKeyInfo _commandHotkey = new HotKeyInfo();
        /// <summary>
        /// Both fields start non-null, and ReadSection keeps them so by falling back to new
        /// instances.
        /// </summary>
        private CommandCollection _items = new CommandCollection();

        #endregion

        #region Properties

        public bool LauncherSingleInstance
        {
            get => _launcherSingleInstance;
            set
            {
                _launcherSingleInstance = value;
                raisePropertyChanged(nameof(LauncherSingleInstance));
            }
        }
        public bool CenterCommandWindow
        {
            get => _centerCommandWindow;
            set
            {
                _centerCommandWindow = value;
                raisePropertyChanged(nameof(CenterCommandWindow));
            }
        }
        public bool Autocompletion
        {
            get => _autocompletion;
            set
            {
                _autocompletion = value;
                raisePropertyChanged(nameof(Autocompletion));
            }
        }
        public bool IconCommands
        {
            get => _iconCommands;
            set
            {
                _iconCommands = value;
                raisePropertyChanged(nameof(IconCommands));

                // Extraction runs only when the value set is true and the list has items; setting
                // false does nothing more here.
                if (Items != null && Items.Count > 0 && _iconCommands)
                {
                    Items.ExtractAllIcons(true);
                }
            }
        }
        public HotKeyInfo CommandHotkey
        {
            get => _commandHotkey;
            set
            {
                _commandHotkey = value;
                raisePropertyChanged(nameof(CommandHotkey));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void raisePropertyChanged(string propertyName)
        {
            // Every setter calls this even when the value is unchanged, so listeners can see
            // repeated notifications.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public CommandCollection Items => _items;

        #endregion

        /// <summary>
        /// Fails for a missing file or invalid JSON, while other exceptions, such as read errors,
        /// reach the caller. A file holding [] or null succeeds and adds nothing, and Items is not
        /// cleared first.
        /// </summary>
        public Result Import(string filepath)
        {
            try
            {
                if (!File.Exists(filepath))
                {
                    return Result.CreateFailed("No se ha encontrado el fichero especificado");
                }

                var fileContent = File.ReadAllText(filepath);
                // A single JSON object instead of an array fails here and lands in the catch.
                Command[] commands = JsonConvert.DeserializeObject<Command[]>(fileContent);

                if (commands != null && commands.Any())
                {
                    Items.AddRange(commands);
                }

                return Result.CreateSuccess();
            }
            catch (JsonException)
            {
                return Result.CreateFailed("No se han podido cargar los datos del fichero. Revise el contenido y asegúrese que tiene un formato JSON correcto");
            }
        }

        [JsonProperty(Order = 1)]
        public string SectionName => "CommandsSection";
        public string SerializeSection()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public void ReadSection(string data)
        {
            // A throwaway instance is filled so the copies below go through this object's setters
            // and raise PropertyChanged.
            var configuration = JsonConvert.DeserializeObject<CommandsConfigurationSection>(data);

            // read all properties with setter
            LauncherSingleInstance = configuration.LauncherSingleInstance;
            CenterCommandWindow = configuration.CenterCommandWindow;
            Autocompletion = configuration.Autocompletion;
            // Set before _items is replaced, so extraction started by the setter uses the old
            // list; the pass below covers the loaded one.
            IconCommands = configuration.IconCommands;
            CommandHotkey = configuration.CommandHotkey ?? new HotKeyInfo();
            // Written to the field since Items has no setter, so no PropertyChanged is raised for
            // the new list.
            _items = configuration.Items ?? new CommandCollection();

            // initialize lists after settings were load
            if (IconCommands)
            {
                Items.ExtractAllIcons(false); // only when enabled
            }

            // Raised last, so handlers see every loaded value and the finished icon pass.
            SectionRead?.Invoke(this, EventArgs.Empty);
        }
        public event SectionReadEventHandler SectionRead;
    }
}
