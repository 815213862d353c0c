namespace SelraLia.Model.Windows
{
	/// <summary>
	/// Gestor de ventanas registrado por <see cref="Common.CoreModule"/>; todavía no tiene miembros.
	/// </summary>
	public class WindowsManager
	{
	}
}
