/*
 * Holds the aliases and the autocomplete flag as one JSON section of the settings file, named by
 * SectionName. SerializeSection writes the whole object, and ReadSection parses a fresh instance,
 * copies its values across and then raises SectionRead. Import appends aliases from a separate
 * JSON array file and is bound to the add-alias switch in CommandsModule.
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
    public class AliasConfigurationSection : IConfigurationSection, IAliasConfiguration, INotifyPropertyChanged
    {
        #region Fields

        private bool _autocompleteLastWordWithAlias;
        /// <summary>
        /// The list starts empty, so a section that was never read still exposes a usable Items.
        /// Because Items has no setter, Json.NET fills this existing list when it builds the
        /// temporary instance.
        /// </summary>
        private AliasCollection _items = new AliasCollection();

        #endregion

        #region Properties

        public bool AutocompleteLastWordWithAlias
        {
            get => _autocompleteLastWordWithAlias;
            set
            {
                _autocompleteLastWordWithAlias = value;
                raisePropertyChanged(nameof(AutocompleteLastWordWithAlias));
            }
        }
        /// <summary>
        /// This returns the current field, so a reference taken before ReadSection still points at
        /// the list that ReadSection replaced.
        /// </summary>
        public AliasCollection Items => _items;

        #endregion

        /// <summary>
        /// A missing file returns a failed Result. Imported aliases are appended, and a null or
        /// empty array still reports success.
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
                Alias[] aliases = JsonConvert.DeserializeObject<Alias[]>(fileContent);
                // Aliases are appended without comparing names, so importing the same file twice
                // gives each entry twice.
                if (aliases != null && aliases.Any())
                {
                    Items.AddRange(aliases);
                }

                return Result.CreateSuccess();
            }
            catch (JsonException)
            {
                return Result.CreateFailed("No se han podido cargar los datos del fichero. Revise el contenido y asegúrese que tiene un formato JSON correcto");
            }
        }

        public string SectionName => "AliasSection";
        public string SerializeSection()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// AutocompleteLastWordWithAlias goes through its setter and raises PropertyChanged. Items
        /// replaces the current list as deserialized, with no notification.
        /// </summary>
        public void ReadSection(string data)
        {
            var configuration = JsonConvert.DeserializeObject<AliasConfigurationSection>(data);

            AutocompleteLastWordWithAlias = configuration.AutocompleteLastWordWithAlias;
            _items = configuration.Items;

            // The event is raised only after both values are in place, so handlers see the new
            // list.
            SectionRead?.Invoke(this, EventArgs.Empty);
        }

        public event SectionReadEventHandler SectionRead;

        private void raisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
