/*
 * Edits an existing profile passed in by the caller. The constructor copies its title, path,
 * auto-scale flag and delay into the form, and the primary button writes them back to that same
 * object. Nothing changes while the user types, only on a confirmed click, after which the main
 * window's profile list is refreshed to show the new values. The auto-scale toggle shows or hides
 * the delay box.
 */
using Microsoft.Win32;
using ModernWpf.Controls;
using UI.Resources;
using System.Windows;
using System.Windows.Controls;

namespace UI
{
    /// <summary>
    /// Interaction logic for ProfileEditDialog.xaml
    /// </summary>
    public partial class ProfileEditDialog : ContentDialog
    {
        private readonly Profile Profile;

        public ProfileEditDialog(Profile profile)
        {
            InitializeComponent();

            Profile = profile;
            GameTitle.Text = Profile.Title;
            GamePath.Text = Profile.Path;
            AutoScale.IsOn = Profile.AutoScale;
            Delay.Value = Profile.AutoScaleDelay;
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
                // Paths are kept as one ';'-joined string, so a separator is added only when the
                // box already holds text not ending in ';'; "a.exe" plus a picked b.exe gives
                // "a.exe;b.exe".
                if (GamePath.Text != string.Empty && !GamePath.Text.EndsWith(";"))
                {
                    GamePath.Text += ";";
                }
                GamePath.Text += selectGame.FileName;
            }
        }

        private void Edit_Click(ContentDialog sender, ContentDialogButtonClickEventArgs args)
        {
            // An empty title keeps the dialog open with the title box focused, and the profile is
            // left unchanged.
            if (GameTitle.Text.Length == 0)
            {
                GameTitle.Focus();
                args.Cancel = true;
                return;
            }

            Profile.Title = GameTitle.Text;
            Profile.Path = GamePath.Text;
            Profile.AutoScale = AutoScale.IsOn;
            Profile.AutoScaleDelay = (int)Delay.Value;

            // Items.Refresh is needed because the fields were changed in place, not by replacing
            // the list entry.
            MainWindow window = (MainWindow)Window.GetWindow(this);
            window.ProfileList.Items.Refresh();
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
