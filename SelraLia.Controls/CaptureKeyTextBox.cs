namespace SelraLia.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Caja de texto que captura una tecla: al pulsarla se guarda en <see cref="Key"/> y se muestra su nombre.
    /// </summary>
    public class CaptureKeyTextBox : TextBox
    {
        #region Dependency properties

        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register(
            nameof(Key), typeof(Key), typeof(CaptureKeyTextBox),
            new FrameworkPropertyMetadata(Key.None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((CaptureKeyTextBox)d).Text = e.NewValue.ToString()));

        #endregion

        #region Properties

        /// <summary>
        /// Tecla capturada.
        /// </summary>
        public Key Key
        {
            get => (Key)GetValue(KeyProperty);
            set => SetValue(KeyProperty, value);
        }

        #endregion

        #region Methods

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Con Alt pulsado la tecla llega como Key.System.
            Key = e.Key == Key.System ? e.SystemKey : e.Key;
            e.Handled = true;
        }

        #endregion
    }
}
