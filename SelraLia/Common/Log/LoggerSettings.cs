namespace SelraLia.Common.Log
{
	/// <summary>
	/// Configuración del Logger. Por defecto escribe en fichero todos los niveles, pero está deshabilitado.
	/// </summary>
	public class LoggerSettings
	{
		#region Properties

		/// <summary>
		/// Destino del log.
		/// </summary>
		public LoggerType Source { get; set; } = LoggerType.File;

		/// <summary>
		/// Indica si el fichero de log se reinicia al empezar la aplicación.
		/// </summary>
		public bool Reset { get; set; }

		public bool LogInfo { get; set; } = true;

		public bool LogDebug { get; set; } = true;

		public bool LogErrors { get; set; } = true;

		/// <summary>
		/// Indica si el log está habilitado.
		/// </summary>
		public bool IsLogEnabled { get; set; }

		#endregion
	}
}
