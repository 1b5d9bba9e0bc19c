/*
 * Shows the manual, and a clicked hyperlink's absolute URI is handed to Process.Start; the event
 * is marked handled so WPF does not navigate itself.
 */
using ModernWpf.Controls;
using System.Diagnostics;
using System.Windows.Navigation;

namespace UI
{
    /// <summary>
    /// Logica di interazione per ManualDialog.xaml
    /// </summary>
    public partial class ManualDialog : ContentDialog
    {
        public ManualDialog()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
