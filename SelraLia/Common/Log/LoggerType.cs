namespace SelraLia.Common.Log
{
	/// <summary>
	/// Destino del log de la aplicación.
	/// </summary>
	public enum LoggerType
	{
		None,
		File,
		Event
	}
}
