/*
 * Exercises the commands module through a Windsor container that CommandsModule fills in the
 * constructor, so each test resolves its own configuration objects and commands. Import is fed
 * small JSON files written into a fresh temporary folder. The sections are round-tripped through
 * SerializeSection and ReadSection, icon extraction runs on one existing and one missing path, and
 * the switches are checked through accepts.
 */
using System.IO;
using System.Linq;
using Castle.Windsor;
using SelraLia.Core.Common.Arguments;
using SelraLia.Core.Model;
using SelraLia.Modules.Commands.Common;
using Xunit;

namespace SelraLia.Tests
{
    public class CommandsTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own random folder under the
        /// temp path for the files written by file(); nothing in this class deletes it.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly IWindsorContainer _container = new WindsorContainer();

        public CommandsTests()
        {
            new CommandsModule().RegisterServices(_container);
        }

        /// <summary>
        /// Writes content to name inside _folder, overwriting any earlier file of that name, and
        /// returns the full path so it can be handed to Import or to a switch.
        /// </summary>
        private string file(string name, string content)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Builds the argument line as the switch followed by its values, for example
        /// accepts("add-commands", p) parses { "--add-commands", p }, and checks it against that
        /// command's configured rules. Single fails the test if no command or more than one has
        /// that name, or if parsing does not yield exactly one argument.
        /// </summary>
        private bool accepts(string name, params string[] args)
        {
            ICommand command = _container.ResolveAll<ICommand>().Single(c => c.Name == name);
            return command.ConfiguredRules.IsValid(NormalizedArguments.Parse(new[] { "--" + name }.Concat(args).ToArray()).Single());
        }

        [Fact]
        public void Import_AppendsToTheExistingItemsOfEachSection()
        {
            var commands = _container.Resolve<ICommandsConfiguration>();
            var searches = _container.Resolve<ISearchesConfiguration>();
            var aliases = _container.Resolve<IAliasConfiguration>();
            commands.Items.Add(new Command { Name = "primero" });
            searches.Items.Add(new Search { Name = "primera" });
            aliases.Items.Add(new Alias { Name = "primero" });

            // Each import must report success and append after the item added above rather than
            // replace it.
            Assert.True(commands.Import(file("c.rslc", "[{ \"Name\": \"notas\", \"Path\": \"notepad.exe\" }]")).IsSuccess);
            Assert.True(searches.Import(file("s.rsls", "[{ \"Name\": \"web\", \"Url\": \"https://example.org/?q=\" }]")).IsSuccess);
            // The doubled escaping leaves C:\\docs in the file, which JSON reads as C:\docs, the
            // value asserted below.
            Assert.True(aliases.Import(file("a.rsla", "[{ \"Name\": \"docs\", \"Path\": \"C:\\\\docs\" }]")).IsSuccess);

            Assert.Equal(new[] { "primero", "notas" }, commands.Items.Select(c => c.Name));
            Assert.Equal("notepad.exe", commands.Items[1].Path);
            Assert.Equal("https://example.org/?q=", searches.Items[1].Url);
            Assert.Equal(@"C:\docs", aliases.Items[1].Path);
        }

        [Fact]
        public void Import_MissingOrMalformedFile_GivesAFailedResult()
        {
            var searches = _container.Resolve<ISearchesConfiguration>();

            // This path is never written, so it covers the missing file; the two truncated files
            // cover malformed JSON, and the object file covers valid JSON that is not an array.
            var missing = searches.Import(Path.Combine(_folder, "no.rsls"));
            var malformed = _container.Resolve<ICommandsConfiguration>().Import(file("mal.rslc", "[{ \"Name\": "));
            var malformedSearches = searches.Import(file("mal.rsls", "[{ \"Url\": "));
            var notAnArray = _container.Resolve<IAliasConfiguration>().Import(file("obj.rsla", "{ \"Name\": \"x\" }"));

            Assert.False(missing.IsSuccess);
            Assert.Equal("No se ha encontrado el fichero especificado", missing.Message);
            Assert.False(malformed.IsSuccess);
            Assert.Contains("formato JSON", malformed.Message);
            Assert.Contains("formato JSON", malformedSearches.Message);
            Assert.False(notAnArray.IsSuccess);
            // Neither failed import on searches may add anything to its list.
            Assert.Empty(searches.Items);
        }

        [Fact]
        public void Sections_ReadBackWhatTheySerialize()
        {
            var commands = new CommandsConfigurationSection { Autocompletion = true };
            commands.Items.Add(new Command { Name = "notas", Path = "notepad.exe" });
            var aliases = new AliasConfigurationSection { AutocompleteLastWordWithAlias = true };
            aliases.Items.Add(new Alias { Name = "docs", Path = "docs" });

            var readCommands = new CommandsConfigurationSection();
            readCommands.ReadSection(commands.SerializeSection());
            var readAliases = new AliasConfigurationSection();
            readAliases.ReadSection(aliases.SerializeSection());

            Assert.True(readCommands.Autocompletion);
            Assert.Equal("notepad.exe", readCommands.Items.Single().Path);
            Assert.True(readAliases.AutocompleteLastWordWithAlias);
            Assert.Equal("docs", readAliases.Items.Single().Name);
        }

        [Fact]
        public void ExtractAllIcons_OnlyForCommandsWhoseFileExists()
        {
            // The test assembly's location is a file known to exist, while the second path lies in
            // the fresh folder and is never created.
            var items = new CommandCollection
            {
                new Command { Name = "existe", Path = typeof(CommandsTests).Assembly.Location },
                new Command { Name = "falta", Path = Path.Combine(_folder, "falta.exe") }
            };

            items.ExtractAllIcons(false);

            Assert.NotNull(items[0].Icon);
            Assert.Null(items[1].Icon);
        }

        [Fact]
        public void Switches_AcceptTheirPaths()
        {
            string rslc = file("c.rslc", "[]");

            // add-commands needs one path but accepts one that does not exist yet, while
            // create-alias takes an existing file or folder and create-command only an existing
            // file.
            Assert.True(accepts("add-commands", rslc));
            Assert.True(accepts("add-commands", Path.Combine(_folder, "no.rslc")));
            Assert.False(accepts("add-commands"));

            Assert.True(accepts("create-alias", rslc));
            Assert.True(accepts("create-alias", _folder));
            Assert.False(accepts("create-alias", Path.Combine(_folder, "no")));
            Assert.True(accepts("create-command", rslc));
            Assert.False(accepts("create-command", _folder));
        }
    }
}
