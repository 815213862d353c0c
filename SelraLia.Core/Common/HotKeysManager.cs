namespace SelraLia.Core.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Input;
    using System.Windows.Interop;
    using Model;

    /// <summary>
    /// Argumentos del evento <see cref="HotKeysManager.HotKeyPressed"/>.
    /// </summary>
    public class HotKeyPressedEventArgs : EventArgs
    {
        public HotKeyPressedEventArgs(HotKeyInfo hotKey)
        {
            HotKey = hotKey;
        }

        /// <summary>
        /// Combinación de teclas pulsada.
        /// </summary>
        public HotKeyInfo HotKey { get; }
    }

    /// <summary>
    /// Delegado del evento de pulsación de una tecla de atajo registrada.
    /// </summary>
    public delegate void OnHotKeyPressedEventHandler(object sender, HotKeyPressedEventArgs e);

    /// <summary>
    /// Gestor de teclas de atajo globales del sistema (user32 RegisterHotKey).
    /// </summary>
    public class HotKeysManager
    {
        #region Attributes

        private const int WM_HOTKEY = 0x0312;
        private const uint MOD_ALT = 0x1;
        private const uint MOD_CONTROL = 0x2;
        private const uint MOD_SHIFT = 0x4;
        private const uint MOD_WIN = 0x8;

        private readonly HwndSource _source;
        private readonly Dictionary<int, HotKeyInfo> _hotKeys = new Dictionary<int, HotKeyInfo>();

        #endregion

        #region Constructors

        /// <summary>
        /// Crea la ventana de solo mensajes que recibe WM_HOTKEY.
        /// </summary>
        public HotKeysManager()
        {
            _source = new HwndSource(new HwndSourceParameters("SelraLiaHotKeys")
            {
                WindowStyle = 0,
                ParentWindow = new IntPtr(-3) // HWND_MESSAGE
            });
            _source.AddHook(wndProc);
        }

        #endregion

        #region Events

        /// <summary>
        /// Se produce al pulsar una combinación de teclas registrada.
        /// </summary>
        public event OnHotKeyPressedEventHandler HotKeyPressed;

        #endregion

        #region Methods

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        /// <summary>
        /// Registra la combinación de teclas en el sistema.
        /// </summary>
        /// <param name="hotKey">Combinación a registrar.</param>
        /// <returns>false si el sistema no la acepta (ver Marshal.GetLastWin32Error).</returns>
        public bool RegisterHotKey(HotKeyInfo hotKey)
        {
            uint modifiers = (hotKey.Alt ? MOD_ALT : 0) | (hotKey.Control ? MOD_CONTROL : 0)
                           | (hotKey.Shift ? MOD_SHIFT : 0) | (hotKey.Windows ? MOD_WIN : 0);
            int id = _hotKeys.Count + 1;
            if (!RegisterHotKey(_source.Handle, id, modifiers, (uint)KeyInterop.VirtualKeyFromKey(hotKey.Key)))
            {
                return false;
            }

            // Se guarda una copia: la configuración puede cambiar la instancia después de registrarla.
            _hotKeys.Add(id, new HotKeyInfo
            {
                Control = hotKey.Control,
                Alt = hotKey.Alt,
                Shift = hotKey.Shift,
                Windows = hotKey.Windows,
                Key = hotKey.Key,
                Name = hotKey.Name
            });
            return true;
        }

        /// <summary>
        /// Indica si la combinación de teclas ya está registrada.
        /// </summary>
        /// <param name="hotKey">Combinación a buscar.</param>
        public bool IsHotKeyRegistered(HotKeyInfo hotKey)
        {
            return _hotKeys.Values.Contains(hotKey);
        }

        private IntPtr wndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_HOTKEY && _hotKeys.TryGetValue(wParam.ToInt32(), out HotKeyInfo hotKey))
            {
                HotKeyPressed?.Invoke(this, new HotKeyPressedEventArgs(hotKey));
                handled = true;
            }
            return IntPtr.Zero;
        }

        #endregion
    }
}
