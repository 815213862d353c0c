using System.Windows;
using System.Windows.Controls;

namespace SelraLia.Modules.Captures.View
{
    /// <summary>
    /// Interaction logic for CapturesView.xaml
    /// </summary>
    public partial class CapturesView : UserControl
    {
        /// <summary>
        /// Settings tab view with modifier checkboxes and the capture key box.
        /// </summary>
        public CapturesView()
        {
            InitializeComponent();
        }
    }
}
