namespace SelraLia.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Caja de texto de la aplicación.
    /// </summary>
    public class CustomTextBox : TextBox
    {
    }
}
