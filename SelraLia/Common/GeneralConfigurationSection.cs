/*
 * Stores the autostart flag and the default editor path as the "GeneralSection" JSON section.
 * ReadSection copies a parsed instance through the setters and then raises SectionRead.
 */
namespace SelraLia.Common
{
	using System;
	using System.ComponentModel;
	using Core.Common.Settings;
	using Newtonsoft.Json;

	/// <summary>
	/// Sección "GeneralSection" del fichero de configuración.
	/// </summary>
	public class GeneralConfigurationSection : IConfigurationSection, IGeneralConfiguration, INotifyPropertyChanged
	{
		#region Attributes

		private bool _autostart;
		private string _defaultEditor;

		#endregion

		#region Properties

		public bool Autostart
		{
			get { return _autostart; }
			// PropertyChanged is raised on every assignment, even when the value is unchanged.
			set { _autostart = value; raisePropertyChanged(nameof(Autostart)); }
		}

		public string DefaultEditor
		{
			get { return _defaultEditor; }
			set { _defaultEditor = value; raisePropertyChanged(nameof(DefaultEditor)); }
		}

		[JsonProperty(Order = 1)]
		public string SectionName => "GeneralSection";

		#endregion

		#region Methods

		public string SerializeSection()
		{
			return JsonConvert.SerializeObject(this, Formatting.Indented);
		}

		public void ReadSection(string data)
		{
			GeneralConfigurationSection temp = JsonConvert.DeserializeObject<GeneralConfigurationSection>(data);

			// Going through the setters refreshes bound views. The registry Run entry changes only
			// later, when GeneralViewModel receives SettingsSavedMessage.
			Autostart = temp.Autostart;
			// A missing key sets DefaultEditor to null.
			DefaultEditor = temp.DefaultEditor;

			SectionRead?.Invoke(this, EventArgs.Empty);
		}

		private void raisePropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region Events

		public event SectionReadEventHandler SectionRead;

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
	}
}
