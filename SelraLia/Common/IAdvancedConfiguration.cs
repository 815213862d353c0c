namespace SelraLia.Common
{
	using Log;

	/// <summary>
	/// Configuración avanzada: el Logger.
	/// </summary>
	public interface IAdvancedConfiguration
	{
		LoggerSettings Logger { get; }
	}
}
