/*
 * Dialog whose close button closes the window hosting it, found through Window.GetWindow and cast
 * to MainWindow, so dismissing it shuts that window.
 */
using ModernWpf.Controls;
using System.Windows;

namespace UI
{
    /// <summary>
    /// Interaction logic for SteamDialog.xaml
    /// </summary>
    public partial class SteamDialog : ContentDialog
    {
        public SteamDialog()
        {
            InitializeComponent();
        }

        private void ContentDialog_CloseButtonClick(ContentDialog sender, ContentDialogButtonClickEventArgs args)
        {
            MainWindow window = (MainWindow)Window.GetWindow(this);
            window.Close();
        }
    }
}
