namespace SelraLia.Desktops
{
	/// <summary>
	/// Gestor de escritorios virtuales registrado por <see cref="Common.CoreModule"/>; todavía no tiene miembros.
	/// </summary>
	public class DesktopManager
	{
	}
}
