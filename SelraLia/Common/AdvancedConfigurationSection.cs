/*
 * Stores the logger settings as the "AdvancedSection" JSON section. It serializes itself, and it
 * reads back through a temporary instance before raising SectionRead.
 */
namespace SelraLia.Common
{
	using System;
	using Core.Common.Settings;
	using Log;
	using Newtonsoft.Json;

	/// <summary>
	/// Sección "AdvancedSection" del fichero de configuración.
	/// </summary>
	public class AdvancedConfigurationSection : IConfigurationSection, IAdvancedConfiguration
	{
		#region Properties

		/// <summary>
		/// Configuración del Logger; nunca es nula.
		/// </summary>
		public LoggerSettings Logger { get; private set; } = new LoggerSettings();

		/// <summary>
		/// Json.NET writes properties that have no order first, so SectionName comes after Logger.
		/// </summary>
		[JsonProperty(Order = 1)]
		public string SectionName => "AdvancedSection";

		#endregion

		#region Methods

		public string SerializeSection()
		{
			return JsonConvert.SerializeObject(this, Formatting.Indented);
		}

		public void ReadSection(string data)
		{
			AdvancedConfigurationSection temp = JsonConvert.DeserializeObject<AdvancedConfigurationSection>(data);

			// A missing Logger key already yields the initializer's defaults, which are file
			// output, all levels and disabled. The fallback also covers an explicit null.
			Logger = temp.Logger ?? new LoggerSettings();

			SectionRead?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Events

		public event SectionReadEventHandler SectionRead;

		#endregion
	}
}
