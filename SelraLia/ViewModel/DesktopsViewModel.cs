namespace SelraLia.ViewModel
{
	/// <summary>
	/// Modelo de vista registrado por <see cref="Common.CoreModule"/>; todavía no tiene miembros.
	/// </summary>
	public class DesktopsViewModel
	{
	}
}
