using SelraLia.Core.Common;
using SelraLia.Core.Messages;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelraLia.Views
{
    /// <summary>
    /// Ventana principal: una pestaña por cada <see cref="ITabModule"/>, ordenadas por Order.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly IMessageBus _messageBus;

        public MainWindow(IMessageBus messageBus, IEnumerable<ITabModule> modules)
        {
            _messageBus = messageBus;

            InitializeComponent();

            List<ITabModule> tabs = modules.OrderBy(t => t.Order).ToList();
            tabs.ForEach(t => t.Initialize());
            tabModules.ItemsSource = tabs;
        }

        /// <summary>
        /// Cerrar la ventana solo la oculta; la aplicación termina desde el icono de la bandeja.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
            _messageBus.Send<AppHiddenMessage>();
        }

        private void tabModules_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Los selectores del contenido de las pestañas también envían este evento.
            if (e.OriginalSource == tabModules && tabModules.SelectedItem is ITabModule tab)
            {
                tab.Activate();
            }
        }
    }
}
