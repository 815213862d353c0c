namespace SelraLia.Common
{
	/// <summary>
	/// Configuración general: inicio automático y editor por defecto.
	/// </summary>
	public interface IGeneralConfiguration
	{
		bool Autostart { get; set; }

		string DefaultEditor { get; set; }
	}
}
