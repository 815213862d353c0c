namespace SelraLia.Common
{
	using Core.Messages;

	/// <summary>
	/// Respuesta al mensaje <see cref="HotKeyPressedMessage"/> para el comando.
	/// </summary>
	public class CommandHotKeyPressedMessage : Message
	{
	}
}
