namespace SelraLia.Common.Log
{
	/// <summary>
	/// Indica los distintos niveles de log a capturar.
	/// </summary>
	public enum LogLevel
	{
		/// <summary>
		/// These values are bit flags tested with &amp;. Each must use a distinct bit for
		/// ParseLogLevel and ProcessEvent to work.
		/// </summary>
		Undefined = 0,
		Information = 100,
		Debug = 10,
		Error = 1
	}
}
