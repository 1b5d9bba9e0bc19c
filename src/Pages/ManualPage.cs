using System.Windows.Controls;
using System.Windows;

namespace UI.Pages
{
    public partial class ManualPage : Page
    {
        /// <summary>
        /// Looked up on every access through Window.GetWindow, so it yields null before the page is
        /// placed in a window, and the cast throws if the host is not a MainWindow.
        /// </summary>
        private MainWindow mainWindow => (MainWindow)Window.GetWindow(this);

        public ManualPage()
        {
            InitializeComponent();
            ManualText.Text = UI.Resources.Strings.Manual_Text;

            // Waits for Loaded because mainWindow only resolves once the page is hosted.
            Loaded += (_, _) =>
            {
                mainWindow.ScaleButton.Visibility = Visibility.Collapsed;
                mainWindow.LicensesButton.Visibility = Visibility.Collapsed;
                mainWindow.SteamButton.Visibility = Visibility.Visible;
                mainWindow.DiscordButton.Visibility = Visibility.Visible;
            };
        }

        private void BackArrow_Click(object sender, RoutedEventArgs e)
        {
            // Going back always returns to the profile page.
            mainWindow.ShowProfilePage();
        }
    }
}
