/*
 * Loads an existing profile into the form and writes the user's changes back into that same
 * profile object. The constructor fills the controls. Browse appends chosen files to a
 * semicolon-separated path list. Edit copies the controls back, refreshes the main window's list,
 * returns to the profile page and saves settings.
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
    public partial class ProfileEditPage : Page
    {
        /// <summary>
        /// The profile shown in the main window's list; Edit changes it in place rather than
        /// replacing it.
        /// </summary>
        private readonly Profile Profile;

        public ProfileEditPage(Profile profile)
        {
            InitializeComponent();

            Profile = profile;

            GameTitle.Text = Profile.Title;
            GamePath.Text = Profile.Path;
            AutoScale.IsChecked = Profile.AutoScale;
            Delay.Value = Profile.AutoScaleDelay;

            // Only shown here when auto-scale is on; AutoScale_Toggled keeps it in step after
            // that.
            if (Profile.AutoScale)
                DelayContainer.Visibility = Visibility.Visible;

            ProfileEdit_Title.Text = $"{Strings.EditProfile}: {Profile.Title}";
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
                // A separator is added only when needed: "a.exe" plus b.exe gives "a.exe;b.exe",
                // while "a.exe;" or an empty box gets no extra ';'.
                if (GamePath.Text != string.Empty && !GamePath.Text.EndsWith(';'))
                    GamePath.Text += ";";

                GamePath.Text += openFileDialog.FileName;
            }
        }

        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            // An empty title cancels the edit and returns focus to the title box, so nothing is
            // saved.
            if (GameTitle.Text.Length == 0)
            {
                GameTitle.Focus();
                return;
            }

            Profile.Title = GameTitle.Text;
            Profile.Path = GamePath.Text;
            Profile.AutoScale = AutoScale.IsChecked!.Value;
            // The delay is truncated to a whole number, so 2.7 becomes 2.
            Profile.AutoScaleDelay = (int)Delay.Value!.Value;

            MainWindow mw = (MainWindow)Window.GetWindow(this);

            // Because the profile was changed in place, the list is redrawn to show the new
            // values.
            mw.ProfileList.Items.Refresh();
            mw.ShowProfilePage();
            mw.SaveSettings();
        }

        private void AutoScale_Toggled(object sender, RoutedEventArgs e)
        {
            if (AutoScale.IsChecked!.Value)
                DelayContainer.Visibility = Visibility.Visible;
            else
                DelayContainer.Visibility = Visibility.Collapsed;
        }

        private void BackArrow_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Window.GetWindow(this)).ShowProfilePage();
        }
    }
}
