namespace SelraLia
{
	using System.Drawing;
	using System.Windows;
	using Common;
	using Core.Common;
	using Core.Messages;
	using Modules.Captures;
	using Modules.Commands.Common;
	using Views;
	using Forms = System.Windows.Forms;

	/// <summary>
	/// Lógica de interacción para App.xaml: arranque, ventana principal e icono de la bandeja.
	/// </summary>
	public partial class App : Application
	{
		#region Attributes

		private SelraLiaBootstrap _bootstrap;
		private IMessageBus _messageBus;
		private MainWindow _mainWindow;
		private Forms.NotifyIcon _notifyIcon;

		#endregion

		#region Methods

		private void Application_Startup(object sender, StartupEventArgs e)
		{
			_bootstrap = new SelraLiaBootstrap()
				.AddModule<CoreModule>()
				.AddModule<CapturesModule>()
				.AddModule<CommandsModule>();
			_bootstrap.Run(e.Args);

			_messageBus = _bootstrap.Container.Resolve<IMessageBus>();
			_mainWindow = new MainWindow(_messageBus, _bootstrap.Container.ResolveAll<ITabModule>());

			_notifyIcon = new Forms.NotifyIcon
			{
				Icon = SystemIcons.Application,
				Text = "SelraLia",
				ContextMenuStrip = new Forms.ContextMenuStrip(),
				Visible = true
			};
			_notifyIcon.ContextMenuStrip.Items.Add("Salir", null, (s, a) => exit());
			_notifyIcon.MouseClick += (s, a) =>
			{
				if (a.Button == Forms.MouseButtons.Left)
				{
					showMainWindow();
				}
			};

			_mainWindow.Show();
		}

		/// <summary>
		/// Muestra la ventana principal después de leer la configuración.
		/// </summary>
		private void showMainWindow()
		{
			if (!_mainWindow.IsVisible)
			{
				_messageBus.Send<AppShowMessage>();
				_mainWindow.Show();
			}
			_mainWindow.Activate();
		}

		/// <summary>
		/// "Salir": quita el icono de la bandeja y cierra la aplicación.
		/// </summary>
		private void exit()
		{
			_notifyIcon.Dispose();
			Shutdown();
		}

		/// <summary>
		/// Al terminar, después de cerrar las ventanas, guarda la configuración y descarga los módulos.
		/// </summary>
		protected override void OnExit(ExitEventArgs e)
		{
			_bootstrap.Terminate();
			base.OnExit(e);
		}

		#endregion
	}
}
