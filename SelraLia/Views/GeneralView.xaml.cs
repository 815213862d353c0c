/*
 * Code-behind for a WPF user control: it loads its XAML-defined layout, and its link click handler
 * opens a fixed web page.
 */
using SelraLia.Controls;
using System.Diagnostics;
using System.Windows.Controls;

namespace SelraLia.Views
{
    /// <summary>
    /// Logica di interazione per GeneralView.xaml
    /// </summary>
    public partial class GeneralView : UserControl
    {
        public GeneralView()
        {
            // Loads the XAML layout, which must happen before any named element it declares can be
            // used.
            InitializeComponent();
        }

       
        private void lnkSite_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Passes the fixed page address to Process.Start rather than navigating inside the
            // control.
            Process.Start("https://launcher-site.example/?page_id=2");
        }
    }
}
