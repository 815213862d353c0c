/*
 * Registers the commands, searches and alias sections with the Windsor container, each under the
 * same name as its SectionName. It builds the command-line switches from those same sections. The
 * import switches pass a file path to a section's Import and show its Result. The create switches
 * take an existing path and add an item directly to a section's Items.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using SelraLia.Core.Bootstrap;
using SelraLia.Core.Common.Arguments;
using SelraLia.Core.Common.Settings;
using SelraLia.Core.Model;
using SelraLia.Modules.Commands.Common.Arguments;
using System.IO;

namespace SelraLia.Modules.Commands.Common
{
    /// <summary>
    /// Module with the commands, searches and alias sections, and the command-line switches that
    /// the context menu writes into the registry.
    /// </summary>
    public class CommandsModule : IModule
    {
        public string Name => "Commands Module";

        public bool HasResources => false;

        public bool IsMandatory => false;

        public void RegisterServices(IWindsorContainer container)
        {
            // One component serves both interfaces, and Windsor's default lifestyle is singleton.
            // The switches below therefore resolve the same instance that reads and writes the
            // settings file.
            container.Register(Component.For<IConfigurationSection, ICommandsConfiguration>()
                                    .ImplementedBy<CommandsConfigurationSection>().Named("CommandsSection"));
            container.Register(Component.For<IConfigurationSection, ISearchesConfiguration>()
                                    .ImplementedBy<SearchesConfigurationSection>().Named("SearchesSection"));
            container.Register(Component.For<IConfigurationSection, IAliasConfiguration>()
                                    .ImplementedBy<AliasConfigurationSection>().Named("AliasSection"));

            // Files linked by the context menu: .rslc, .rsls and .rsla.
            container.Register(Component.For<ICommand>().Named("AddCommandsCommand").UsingFactoryMethod(k =>
                new ImportCommand("add-commands", "--add-commands <ruta_fichero>   Importa los comandos de un fichero .rslc",
                    k.Resolve<ICommandsConfiguration>().Import)));
            // The factory runs when the ICommand is resolved, and the Import method group is bound
            // to the section instance resolved at that moment.
            container.Register(Component.For<ICommand>().Named("AddSearchesCommand").UsingFactoryMethod(k =>
                new ImportCommand("add-searches", "--add-searches <ruta_fichero>   Importa las búsquedas de un fichero .rsls",
                    k.Resolve<ISearchesConfiguration>().Import)));
            container.Register(Component.For<ICommand>().Named("AddAliasCommand").UsingFactoryMethod(k =>
                new ImportCommand("add-alias", "--add-alias <ruta_fichero>   Importa los alias de un fichero .rsla",
                    k.Resolve<IAliasConfiguration>().Import)));

            // Explorer menu entries on programs, files and folders.
            container.Register(Component.For<ICommand>().Named("CreateCommandCommand").UsingFactoryMethod(k =>
            {
                ICommandsConfiguration commands = k.Resolve<ICommandsConfiguration>();
                // Only files are accepted here, so a folder path fails the rule. The item name is
                // the file name without its extension: C:\Tools\notepad.exe gives "notepad".
                return new CreateItemCommand("create-command", "--create-command <ruta_fichero>   Crea un comando con el fichero especificado",
                    "comando", File.Exists, (name, path) => commands.Items.Add(new Command { Name = name, Path = path }));
            }));
            container.Register(Component.For<ICommand>().Named("CreateAliasCommand").UsingFactoryMethod(k =>
            {
                IAliasConfiguration aliases = k.Resolve<IAliasConfiguration>();
                // Files and folders both pass the check. Items is read when the alias is added, so
                // the alias goes into whatever list the section holds after its last ReadSection.
                // A folder such as C:\Docs becomes the alias "Docs".
                return new CreateItemCommand("create-alias", "--create-alias <ruta>   Crea un alias con el fichero o la carpeta especificados",
                    "alias", p => File.Exists(p) || Directory.Exists(p), (name, path) => aliases.Items.Add(new Alias { Name = name, Path = path }));
            }));
        }

        /// <summary>
        /// There is nothing to set up or release, since all of the module's work is done in
        /// RegisterServices.
        /// </summary>
        public void Initialize()
        {
        }

        public void Unload()
        {
        }
    }
}
