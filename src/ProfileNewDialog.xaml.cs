/*
 * Collects a title, one or more ';'-joined executable paths, an auto-scale flag and a delay, and
 * on the primary button appends a new Profile to the main window's settings. The add is refused
 * and the dialog stays open when the title is empty or any entered path already belongs to a
 * stored profile. Browse appends each picked file to the path box instead of replacing it.
 */
using Microsoft.Win32;
using ModernWpf.Controls;
using UI.Resources;
using System;
using System.Windows;
using System.Windows.Controls;

namespace UI
{
    /// <summary>
    /// Logica di interazione per ProfileNewDialog.xaml
    /// </summary>
    public partial class ProfileNewDialog : ContentDialog
    {
        public ProfileNewDialog()
        {
            InitializeComponent();
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog selectGame = new OpenFileDialog
            {
                DefaultExt = ".exe",
                Filter = $"{Strings.NewProfile_Browse_ExecutableFiles} (*.exe)|*.exe|{Strings.NewProfile_Browse_AllFiles}|*.*"
            };
            if (selectGame.ShowDialog() == true)
            {
                if (GamePath.Text != string.Empty && !GamePath.Text.EndsWith(";"))
                {
                    GamePath.Text += ";";
                }
                GamePath.Text += selectGame.FileName;
            }
        }

        private void Add_Click(ContentDialog sender, ContentDialogButtonClickEventArgs args)
        {
            // The host window is fetched first because both the duplicate check and the add read
            // its settings.
            MainWindow window = (MainWindow)Window.GetWindow(this);

            if (GameTitle.Text.Length == 0)
            {
                GameTitle.Focus();
                args.Cancel = true;
                return;
            }

            // Each path in the path box, which joins them with ';', is compared exactly and
            // case-sensitively with each stored path. A match cancels the add and focuses the path
            // box.
            foreach (Profile profile in window.Settings.GameProfiles)
            {
                if (profile.Path != null)
                {
                    // Stored empty pieces are dropped, so "a.exe;" yields only "a.exe" and cannot
                    // match the single empty string an empty path box splits into.
                    string[] profilePaths = profile.Path.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string profilePath in profilePaths)
                    {
                        if (GamePath.Text.Split(';').Contains(profilePath))
                        {
                            GamePath.Focus();
                            args.Cancel = true;
                            return;
                        }
                    }
                }
            }

            // The first stored profile is passed to the new one, so GameProfiles must already hold
            // at least one entry.
            Profile newProfile = new Profile(GameTitle.Text, GamePath.Text, AutoScale.IsOn, (int)Delay.Value, window.Settings.GameProfiles[0]);
            window.Settings.GameProfiles.Add(newProfile);
            window.ProfileList.Items.Refresh();
            // Selects the last list item, matching the append to the end of GameProfiles.
            window.ProfileList.SelectedIndex = window.ProfileList.Items.Count - 1;
        }

        private void AutoScale_Toggled(object sender, RoutedEventArgs e)
        {
            if (AutoScale.IsOn)
            {
                DelayContainer.Visibility = Visibility.Visible;
            }
            else
            {
                DelayContainer.Visibility = Visibility.Collapsed;
            }
        }
    }
}
