namespace SelraLia.Core.Model
{
    using System.Windows.Input;

    /// <summary>
    /// Combinación de teclas de atajo: modificadores, tecla y nombre.
    /// </summary>
    public class HotKeyInfo
    {
        #region Properties

        public bool Control { get; set; }

        public bool Alt { get; set; }

        public bool Shift { get; set; }

        public bool Windows { get; set; }

        public Key Key { get; set; }

        /// <summary>
        /// Nombre con el que se registra la combinación.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Indica si hay una tecla asignada.
        /// </summary>
        public bool IsDefined => Key != Key.None;

        #endregion

        #region Methods

        /// <summary>
        /// Dos combinaciones son iguales si tienen los mismos modificadores y la misma tecla.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is HotKeyInfo other
                && Control == other.Control && Alt == other.Alt && Shift == other.Shift
                && Windows == other.Windows && Key == other.Key;
        }

        public override int GetHashCode()
        {
            return (int)Key << 4 | (Control ? 1 : 0) | (Alt ? 2 : 0) | (Shift ? 4 : 0) | (Windows ? 8 : 0);
        }

        #endregion
    }
}
