/*
 * Provides the captures tab, which CapturesModule registers as an ITabModule. The injected
 * configuration section is cast to ICapturesConfiguration, so the resolved section must implement
 * both interfaces, as CapturesConfigurationSection is registered to. The settings view model is
 * built over that same section, and register runs after every SettingsSavedMessage.
 */
using System;
using SelraLia.Core.Common;
using SelraLia.Core.Common.Settings;
using SelraLia.Core.Messages;
using SelraLia.Modules.Captures.Common;

namespace SelraLia.Modules.Captures.ViewModel {
    public partial class CapturesViewModel : TabModuleViewModel, IDisposable {
        private readonly IMessageBus _messageBus;
        private readonly ICapturesConfiguration _configuration;
        public CapturesViewModel(IConfigurationSection configurationSection, IMessageBus messageBus) {
            // Casting null yields null, so a missing section throws ArgumentNullException. A
            // section lacking the interface throws InvalidCastException instead.
            _configuration = (ICapturesConfiguration)configurationSection ?? throw new ArgumentNullException(nameof(configurationSection));
            _messageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));

            // The Name matches the component name given in CapturesModule.
            Name = "Capturas";

            SettingsViewModel = new CapturesSettingsViewModel(configurationSection);

            _messageBus.Subscribe<SettingsSavedMessage>((msg) => {
                this.register();
            });
        }

        void register() {

        }

        public void Dispose() {
            
        }
    }
}
