using SelraLia.Core.Common.Settings;

namespace SelraLia.Modules.Captures.ViewModel {
    /// <summary>
    /// Settings view model of the captures tab, over the captures configuration section.
    /// </summary>
    public class CapturesSettingsViewModel {
        private readonly IConfigurationSection _configurationSection;

        public CapturesSettingsViewModel(IConfigurationSection configurationSection) {
            _configurationSection = configurationSection;
        }
    }
}
