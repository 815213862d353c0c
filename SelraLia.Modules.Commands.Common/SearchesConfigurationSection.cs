/*
 * Holds the searches navigator setting and search list, and moves them to and from JSON in the
 * same way as the command section but without icon handling. ReadSection deserializes a separate
 * instance, copies the navigator through its setter, adopts that instance's list and raises
 * SectionRead. Import adds searches from a JSON array file.
 */
using Newtonsoft.Json;
using SelraLia.Core;
using SelraLia.Core.Common.Settings;
using SelraLia.Core.Extensions;
using SelraLia.Core.Model;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace SelraLia.Modules.Commands.Common
{
    public interface ISearchesConfiguration
    {
        string SearchesNavigator { get; set; }
        SearchesCollection Items { get; }
        Result Import(string filepath);
    }

    public class SearchesConfigurationSection : IConfigurationSection, ISearchesConfiguration, INotifyPropertyChanged
    {
        #region Fields

        private string _searchesNavigator;
        private SearchesCollection _items = new SearchesCollection();

        #endregion

        #region Properties

        public string SearchesNavigator
        {
            get => _searchesNavigator;
            set
            {
                _searchesNavigator = value;
                raisePropertyChanged(nameof(SearchesNavigator));
            }
        }
        public SearchesCollection Items => _items;

        #endregion

        /// <summary>
        /// A missing file or invalid JSON gives a failed Result, and other exceptions reach the
        /// caller. A file holding [] or null succeeds without adding anything, and the list is not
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
                Search[] searches = JsonConvert.DeserializeObject<Search[]>(fileContent);
                if (searches != null && searches.Any())
                {
                    Items.AddRange(searches);
                }

                return Result.CreateSuccess();
            }
            catch (JsonException)
            {
                return Result.CreateFailed("No se han podido cargar los datos del fichero. Revise el contenido y asegúrese que tiene un formato JSON correcto");
            }
        }

        /// <summary>
        /// As a public get-only property, it is written into the JSON output alongside the
        /// settings.
        /// </summary>
        public string SectionName => "SearchesSection";
        public string SerializeSection()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public void ReadSection(string data)
        {
            // A throwaway instance is filled so the navigator copy goes through the setter and
            // notifies listeners.
            var configuration = JsonConvert.DeserializeObject<SearchesConfigurationSection>(data);

            // read all properties with setter
            SearchesNavigator = configuration.SearchesNavigator;
            // Items has no setter, so the field is written directly and no PropertyChanged is
            // raised for the new list.
            _items = configuration.Items;

            SectionRead?.Invoke(this, EventArgs.Empty);
        }

        public event SectionReadEventHandler SectionRead;

        private void raisePropertyChanged(string propertyName)
        {
            // Raised on every assignment, even when the value is unchanged.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
