/*
 * Runs the captures tab: it exposes the shared captures configuration for binding, starts a screen
 * capture whenever the hotkey manager reports the configured hotkey, and lets the user pick an
 * executable for editing captures. Initialize registers the configured hotkey when it is defined
 * and not yet registered. Each AppHiddenMessage calls it again, so registration is retried every
 * time the application is hidden.
 */
using SelraLia.Core;
using SelraLia.Core.Commands;
using SelraLia.Core.Common;
using SelraLia.Core.Common.Settings;
using SelraLia.Core.Model;
using SelraLia.Core.Messages;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using SelraLia.Modules.Captures.Common;
using SelraLia.Modules.Captures.Properties;
using Microsoft.Win32;

namespace SelraLia.Modules.Captures.ViewModel
{
    public partial class CapturesViewModel : ITabModule, INotifyPropertyChanged
    {
        readonly ICapturesConfiguration _capturesConfiguration;
        readonly HotKeysManager _hotkeysManager;
        readonly CaptureManager _captureManager;

        /// <summary>
        /// The chained constructor gets the same object cast to IConfigurationSection, so a
        /// non-null configuration that does not implement it throws InvalidCastException before any
        /// null check here runs.
        /// </summary>
        public CapturesViewModel(IMessageBus messages, ICapturesConfiguration capturesConfiguration,
            HotKeysManager hotKeysManager, CaptureManager captureManager)
            : this((IConfigurationSection)capturesConfiguration, messages)
        {
            if (messages == null) throw new ArgumentNullException("messages");

            _capturesConfiguration = capturesConfiguration ?? throw new ArgumentNullException("capturesConfiguration");
            _hotkeysManager = hotKeysManager ?? throw new ArgumentNullException("hotKeysManager");
            _captureManager = captureManager ?? throw new ArgumentNullException("captureManager");

            // The configured hotkey is read at each press, so a hotkey changed later is matched
            // without subscribing again; presses of any other registered hotkey are ignored.
            hotKeysManager.HotKeyPressed += new OnHotKeyPressedEventHandler((s, e) =>
            {
                if (e.HotKey.Equals(_capturesConfiguration.CapturesHotkey))
                {
                    captureScreen();
                }
            });

            messages.Subscribe<AppHiddenMessage>((AppHiddenMessage _) =>
            {
                this.Initialize();
            });

            this.SelectEditApplication = new RelayCommand(() =>
            {
                var ofdlg = new OpenFileDialog()
                {
                    CheckFileExists = true,
                    Title = "Seleccione el archivo ejecutable de la aplicación a utilizar editar las capturas de pantalla...",
                    Filter = "Archivos ejecutables|*.exe",
                };

                // ShowDialog returns a nullable bool, so cancelling or closing the dialog leaves
                // the stored path unchanged.
                if (ofdlg.ShowDialog() == true)
                {
                    this.Settings.EditApplicationPath = ofdlg.FileName;
                }
            });
        }

        public ICapturesConfiguration Settings => _capturesConfiguration;

        private void captureScreen()
        {
            _captureManager.CaptureScreen();
        }

        public ICommand SelectEditApplication { get; }

        private void raisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string IconSource { get { return "../Resources/Captures.png"; } }
        public int IconWidth { get { return 32; } }
        public int IconHeight { get { return 32; } }
        public Thickness IconMargin { get { return new Thickness(0, 0, 0, 0); } }

        public string Header { get { return "Capturas"; } }
        public int Order { get { return 4; } }

        public void Initialize()
        {
            try
            {
                // A null or undefined hotkey is skipped, and an already registered one is not
                // registered twice, so the repeated calls from AppHiddenMessage do not stack
                // registrations.
                if (_capturesConfiguration.CapturesHotkey != null &&
                    _capturesConfiguration.CapturesHotkey.IsDefined &&
                    !_hotkeysManager.IsHotKeyRegistered(_capturesConfiguration.CapturesHotkey))
                {
                    if (!_hotkeysManager.RegisterHotKey(_capturesConfiguration.CapturesHotkey))
                    {
                        // The last Win32 error is read right after the failed registration, before
                        // other calls can overwrite it, to give the message box a readable reason.
                        var additionalInfo = new Win32Exception(Marshal.GetLastWin32Error());

                        MessageBox.Show("Se produjo un error inesperado al registrar la combinación de teclas para las capturas " + Environment.NewLine +
                                        "Details: " + additionalInfo.Message, " Módulo de capturas", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Win32Exception)
            {
            }
        }

        /// <summary>
        /// Activating the tab needs no work.
        /// </summary>
        public void Activate() {}
    }
}
