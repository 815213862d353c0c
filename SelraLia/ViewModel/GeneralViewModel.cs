namespace SelraLia.ViewModel
{
	using System;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Input;
	using Common;
	using Core.Commands;
	using Core.Common;
	using Core.Messages;
	using Microsoft.Win32;

	/// <summary>
	/// Pestaña "General": inicio automático y editor por defecto.
	/// </summary>
	public class GeneralViewModel : ITabModule
	{
		#region Attributes

		private const string RUN_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run";

		private readonly IGeneralConfiguration _settings;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor del modelo de vista.
		/// </summary>
		/// <param name="settings">Configuración general.</param>
		/// <param name="messages">Bus de mensajes.</param>
		public GeneralViewModel(IGeneralConfiguration settings, IMessageBus messages)
		{
			_settings = settings ?? throw new ArgumentNullException(nameof(settings));
			if (messages == null) throw new ArgumentNullException(nameof(messages));

			// El inicio automático se aplica cada vez que se guarda la configuración.
			messages.Subscribe<SettingsSavedMessage>(_ => applyAutostart());

			SelectDefaultEditor = new RelayCommand(() =>
			{
				var ofdlg = new OpenFileDialog()
				{
					CheckFileExists = true,
					Title = "Seleccione el archivo ejecutable del editor por defecto...",
					Filter = "Archivos ejecutables|*.exe",
				};

				if (ofdlg.ShowDialog() == true)
				{
					Settings.DefaultEditor = ofdlg.FileName;
				}
			});
		}

		#endregion

		#region Properties

		/// <summary>
		/// Configuración general.
		/// </summary>
		public IGeneralConfiguration Settings => _settings;

		/// <summary>
		/// Selecciona el ejecutable del editor por defecto.
		/// </summary>
		public ICommand SelectDefaultEditor { get; }

		public string Header => "General";

		public int Order => 1;

		public string IconSource => "../Resources/General.png";

		public int IconWidth => 32;

		public int IconHeight => 32;

		public Thickness IconMargin => new Thickness(0);

		#endregion

		#region Methods

		public void Initialize()
		{
		}

		public void Activate()
		{
		}

		/// <summary>
		/// Añade o quita la aplicación del inicio de sesión del usuario actual.
		/// </summary>
		private void applyAutostart()
		{
			using (RegistryKey run = Registry.CurrentUser.CreateSubKey(RUN_KEY))
			{
				if (_settings.Autostart)
				{
					run.SetValue("SelraLia", "\"" + Assembly.GetEntryAssembly().Location + "\"");
				}
				else
				{
					run.DeleteValue("SelraLia", false);
				}
			}
		}

		#endregion
	}
}
