namespace SelraLia.Common
{
	using Core.Messages;
	using Core.Model;

	/// <summary>
	/// Mensaje de control de pulsado de teclas de atajo (Hot Keys)
	/// </summary>
	public class HotKeyPressedMessage : Message
	{
		#region Properties

		/// <summary>
		/// Información de la tecla de atajo pulsada: modificador, tecla y nombre con el que registró.
		/// </summary>
		public HotKeyInfo HotKeyInfo
		{
			// Null unless the sender sets it. Handlers should check it before use.
			get;
			set;
		}

		#endregion
	}
}
