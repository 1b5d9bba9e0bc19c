/*
 * Collects a new profile's title, executable paths and auto-scale settings, and adds the profile
 * to the main window's settings. Browse appends chosen files to a semicolon-separated path list.
 * Add rejects an empty title or any path already used by a stored profile. It then appends the
 * profile, selects it in the list and saves.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using UI.Resources;
using Wpf.Ui.Controls;
using Button = Wpf.Ui.Controls.Button;
using TextBox = Wpf.Ui.Controls.TextBox;
using ToggleSwitch = Wpf.Ui.Controls.ToggleSwitch;

namespace UI.Pages
{
    public partial class ProfileNewPage : Page
    {
        public ProfileNewPage()
        {
            InitializeComponent();
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                DefaultExt = ".exe",
                Filter = $"{Strings.NewProfile_Browse_ExecutableFiles} (*.exe)|*.exe|{Strings.NewProfile_Browse_AllFiles}|*.*"
            };

            if (openFileDialog.ShowDialog() == true)
            {
                // This uses the same joining as the edit page: a ';' is added only between
                // existing path text and the new file.
                if (GamePath.Text != string.Empty && !GamePath.Text.EndsWith(';'))
                    GamePath.Text += ";";

                GamePath.Text += openFileDialog.FileName;
            }
        }

        private void AutoScale_Toggled(object sender, RoutedEventArgs e)
        {
            if (AutoScale.IsChecked!.Value)
                DelayContainer.Visibility = Visibility.Visible;
            else
                DelayContainer.Visibility = Visibility.Collapsed;
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // The window is fetched before validation because the duplicate check reads the stored
            // profiles from it.
            MainWindow mw = (MainWindow)Window.GetWindow(this);

            if (GameTitle.Text.Length == 0)
            {
                GameTitle.Focus();
                return;
            }

            foreach (Profile profile in mw.Settings.GameProfiles)
            {
                // Stored paths are split with empty entries dropped, so an empty entered path
                // never matches and is allowed. Matching is exact and case-sensitive, so
                // "Game.exe" and "game.exe" count as different.
                if (profile.Path is not null)
                    foreach (string path in profile.Path.Split(';', StringSplitOptions.RemoveEmptyEntries))
                    {
                        // The text may hold several paths joined by ';', so each is compared with
                        // each stored path.
                        if (GamePath.Text.Split(';').Contains(path))
                        {
                            GamePath.Focus();
                            return;
                        }
                    }
            }

            // The first stored profile is passed as the last argument, so at least one profile
            // must already exist. The delay is truncated to an int.
            mw.Settings.GameProfiles.Add(new Profile(GameTitle.Text, GamePath.Text, AutoScale.IsChecked!.Value, (int)Delay.Value!.Value, mw.Settings.GameProfiles[0]));

            mw.ProfileList.Items.Refresh();
            // The new profile is appended last, so selecting the last row selects it.
            mw.ProfileList.SelectedIndex = mw.ProfileList.Items.Count - 1;

            mw.SaveSettings();
        }

        private void BackArrow_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Window.GetWindow(this)).ShowProfilePage();
        }
    }
}
