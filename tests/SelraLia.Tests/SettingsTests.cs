/*
 * Tests AppSettings writing every registered configuration section into one JSON file and reading
 * it back, plus the JSON handling of single sections and HotKeyInfo equality. createSettings gives
 * AppSettings the kernel before the sections are registered, so the same file path can be read
 * into a second, fresh container to show that values survive the trip.
 */
using System.IO;
using System.Windows.Input;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using SelraLia.Common;
using SelraLia.Common.Log;
using SelraLia.Core.Common.Settings;
using SelraLia.Core.Messages;
using SelraLia.Core.Model;
using SelraLia.Modules.Captures.Common;
using Xunit;

namespace SelraLia.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The random folder is not created here; each test instance gets its own path, so no
        /// settings file exists until a test writes one.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "settings.json");

        /// <summary>
        /// Registers the sections as CoreModule and CapturesModule do, after the AppSettings.
        /// </summary>
        private (AppSettings, IWindsorContainer) createSettings(MessageBus bus)
        {
            var container = new WindsorContainer();
            var settings = new AppSettings(container.Kernel, bus, _file);
            container.Register(Component.For<IConfigurationSection, IGeneralConfiguration>()
                .ImplementedBy<GeneralConfigurationSection>().Named("GeneralSection"));
            container.Register(Component.For<IConfigurationSection, ICapturesConfiguration>()
                .ImplementedBy<CapturesConfigurationSection>().Named("CapturesSection"));
            return (settings, container);
        }

        [Fact]
        public void AppSettings_WritesEverySectionAndReadsThemBackIntoFreshInstances()
        {
            var bus = new MessageBus();
            var (settings, container) = createSettings(bus);
            var general = container.Resolve<IGeneralConfiguration>();
            general.Autostart = true;
            general.DefaultEditor = @"C:\editor.exe";
            container.Resolve<ICapturesConfiguration>().CapturesHotkey = new HotKeyInfo { Control = true, Key = Key.F9 };
            bool savedAfterWrite = false;
            // The handler records whether the file already exists when SettingsSavedMessage
            // arrives, which shows that the message follows the write.
            bus.Subscribe<SettingsSavedMessage>(_ => savedAfterWrite = File.Exists(_file));

            settings.WriteSettings();

            Assert.True(savedAfterWrite);
            // A separate bus and container show that the values come from the file, not from the
            // instances set above.
            var (fresh, freshContainer) = createSettings(new MessageBus());
            fresh.ReadSettings();
            Assert.True(freshContainer.Resolve<IGeneralConfiguration>().Autostart);
            Assert.Equal(@"C:\editor.exe", freshContainer.Resolve<IGeneralConfiguration>().DefaultEditor);
            Assert.Equal(new HotKeyInfo { Control = true, Key = Key.F9 }, freshContainer.Resolve<ICapturesConfiguration>().CapturesHotkey);
        }

        [Fact]
        public void AppSettings_MissingFileOrSection_LeavesTheValues()
        {
            var (settings, container) = createSettings(new MessageBus());
            container.Resolve<IGeneralConfiguration>().DefaultEditor = "editor";

            // There is no file yet, so reading must keep the value set above.
            settings.ReadSettings();
            Assert.Equal("editor", container.Resolve<IGeneralConfiguration>().DefaultEditor);

            // The file names only CapturesSection, the name given at registration, so the general
            // section keeps its value while EditApplicationPath is taken from the file.
            File.WriteAllText(_file, "{ \"CapturesSection\": { \"EditApplicationPath\": \"paint\" } }");
            settings.ReadSettings();
            Assert.Equal("editor", container.Resolve<IGeneralConfiguration>().DefaultEditor);
            Assert.Equal("paint", container.Resolve<ICapturesConfiguration>().EditApplicationPath);
        }

        [Fact]
        public void AdvancedSection_ReadsTheLoggerAndKeepsDefaultsWithoutIt()
        {
            var section = new AdvancedConfigurationSection();
            Assert.Equal(LoggerType.File, section.Logger.Source);
            Assert.False(section.Logger.IsLogEnabled);

            // LogInfo is absent from this JSON yet is expected to stay true; reading a fresh
            // section's serialization afterwards restores Source and LogDebug.
            section.ReadSection("{ \"Logger\": { \"Source\": 2, \"IsLogEnabled\": true, \"LogDebug\": false } }");
            Assert.Equal(LoggerType.Event, section.Logger.Source);
            Assert.True(section.Logger.IsLogEnabled);
            Assert.False(section.Logger.LogDebug);
            Assert.True(section.Logger.LogInfo);

            section.ReadSection(new AdvancedConfigurationSection().SerializeSection());
            Assert.Equal(LoggerType.File, section.Logger.Source);
            Assert.True(section.Logger.LogDebug);
        }

        [Fact]
        public void CapturesSection_ReadsItsOwnJsonAndRaisesSectionReadAfterwards()
        {
            var written = new CapturesConfigurationSection
            {
                CapturesHotkey = new HotKeyInfo { Alt = true, Shift = true, Key = Key.S },
                EditApplicationPath = @"C:\paint.exe"
            };
            var section = new CapturesConfigurationSection();
            HotKeyInfo hotkeyWhenRead = null;
            // The handler copies the hotkey at event time, so a match below means SectionRead
            // fires after the values are assigned.
            section.SectionRead += (s, e) => hotkeyWhenRead = section.CapturesHotkey;

            section.ReadSection(written.SerializeSection());

            Assert.Equal(written.CapturesHotkey, hotkeyWhenRead);
            Assert.Equal(@"C:\paint.exe", section.EditApplicationPath);

            // A null hotkey in JSON still yields an instance, one whose IsDefined is false, since
            // the assertion dereferences it.
            section.ReadSection("{ \"CapturesHotkey\": null }");
            Assert.False(section.CapturesHotkey.IsDefined);
        }

        [Fact]
        public void HotKeyInfo_MatchesByModifiersAndKeyOnly()
        {
            // Name differs from the instances compared below, yet they are equal and have equal
            // hash codes; changing a modifier or the key breaks equality.
            var configured = new HotKeyInfo { Control = true, Windows = true, Key = Key.PrintScreen, Name = "Capturas" };

            Assert.True(configured.IsDefined);
            Assert.Equal(configured, new HotKeyInfo { Control = true, Windows = true, Key = Key.PrintScreen });
            Assert.Equal(configured.GetHashCode(), new HotKeyInfo { Control = true, Windows = true, Key = Key.PrintScreen }.GetHashCode());
            Assert.NotEqual(configured, new HotKeyInfo { Control = true, Key = Key.PrintScreen });
            Assert.NotEqual(configured, new HotKeyInfo { Control = true, Windows = true, Key = Key.F1 });
        }
    }
}
