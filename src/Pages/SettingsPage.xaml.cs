/*
 * Backs the settings page. On load it copies the saved settings from the owning MainWindow into
 * the controls, and each control's handler writes its value back into MainWindow.Settings and
 * calls SaveSettings. The hotkey box records a combination across KeyDown and KeyUp, which share
 * the ModifierKeys and Key fields, while the global keyboard hook is disposed during recording and
 * rebuilt afterwards. The startup toggle also writes or removes a per-user Run registry entry, and
 * a width handler rearranges the two-column layout.
 */
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;

namespace UI.Pages
{
    public partial class SettingsPage : Page
    {
        /// <summary>
        /// Set on Loaded and again on each hotkey KeyDown; the handlers below dereference it, so
        /// they rely on Loaded having run first.
        /// </summary>
        private MainWindow MainWindow;

        public SettingsPage()
        {
            InitializeComponent();
            Loaded += ApplySettingsToUI;
            // Runs after ApplySettingsToUI, since Loaded handlers fire in subscription order; it
            // hides the header buttons meant for other pages and shows the licenses button while
            // this page is displayed.
            Loaded += delegate
            {
                ((MainWindow)Window.GetWindow(this)).ScaleButton.Visibility = Visibility.Collapsed;
                ((MainWindow)Window.GetWindow(this)).SteamButton.Visibility = Visibility.Collapsed;
                ((MainWindow)Window.GetWindow(this)).DiscordButton.Visibility = Visibility.Collapsed;
                ((MainWindow)Window.GetWindow(this)).LicensesButton.Visibility = Visibility.Visible;
            };
        }

        private void ApplySettingsToUI(object sender, RoutedEventArgs e)
        {
            MainWindow = (MainWindow)Window.GetWindow(this);

            // Builds the same text the KeyDown recorder produces, with modifiers in the same
            // order, e.g. Control|Shift with K gives "Ctrl + Shift + K".
            StringBuilder KeyName = new StringBuilder();
            if (MainWindow.Settings.HotkeyModifierKeys.HasFlag(ModifierKeys.Control))
            {
                KeyName.Append("Ctrl + ");
            }
            if (MainWindow.Settings.HotkeyModifierKeys.HasFlag(ModifierKeys.Alt))
            {
                KeyName.Append("Alt + ");
            }
            if (MainWindow.Settings.HotkeyModifierKeys.HasFlag(ModifierKeys.Shift))
            {
                KeyName.Append("Shift + ");
            }
            if (MainWindow.Settings.HotkeyModifierKeys.HasFlag(ModifierKeys.Windows))
            {
                KeyName.Append("Win + ");
            }
            KeyName.Append(MainWindow.Settings.Hotkey.ToString());
            ScaleHotkey.Text = KeyName.ToString();

            StartAsAdmin.IsChecked = MainWindow.Settings.StartAsAdmin;
            StartAtWindowsStartup.IsChecked = MainWindow.Settings.StartAtWindowsStartup;
            MinimizeToTray.IsChecked = MainWindow.Settings.MinimizeToTray;
            CloseToTray.IsChecked = MainWindow.Settings.CloseToTray;

            // The combo box item order must match the enum ordinal order. Setting SelectedIndex
            // here can raise SelectionChanged, which the handlers below guard against by comparing
            // with the stored value.
            LanguageUI.SelectedIndex = (int)MainWindow.Settings.Language;
            Theme.SelectedIndex = (int)MainWindow.Settings.Theme;
        }

        private void StartAsAdmin_Toggled(object sender, RoutedEventArgs e)
        {
            MainWindow.Settings.StartAsAdmin = StartAsAdmin.IsChecked.Value;
            MainWindow.SaveSettings();
        }

        private void StartAtWindowsStartup_Toggled(object sender, RoutedEventArgs e)
        {
            MainWindow.Settings.StartAtWindowsStartup = StartAtWindowsStartup.IsChecked.Value;
            MainWindow.SaveSettings();
            // The setting is saved before the registry is touched, and any exception from opening
            // or writing the key is caught and dropped, so the saved setting and the Run entry can
            // differ.
            try
            {
                using RegistryKey rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", writable: true);
                Assembly CurrentApplication = Assembly.GetExecutingAssembly();
                if (StartAtWindowsStartup.IsChecked.Value)
                {
                    // The value name is the assembly name, and the data is the quoted executable
                    // path plus -StartMinimized; a location ending in Foo.dll becomes
                    // "...\Foo.exe" -StartMinimized.
                    rk.SetValue(CurrentApplication.GetName().Name, '"' + Path.ChangeExtension(CurrentApplication.Location, "exe") + "\" -StartMinimized");
                }
                else
                {
                    // DeleteValue throws when no such value exists; the empty catch below absorbs
                    // that.
                    rk.DeleteValue(CurrentApplication.GetName().Name);
                }
            }
            catch
            {
            }
        }

        private void MinimizeToTray_Toggled(object sender, RoutedEventArgs e)
        {
            MainWindow.Settings.MinimizeToTray = MinimizeToTray.IsChecked.Value;
            MainWindow.SaveSettings();
        }

        private void CloseToTray_Toggled(object sender, RoutedEventArgs e)
        {
            MainWindow.Settings.CloseToTray = CloseToTray.IsChecked.Value;
            MainWindow.SaveSettings();
        }

        /// <summary>
        /// Shared with KeyUp: the combination captured on the latest KeyDown. Key stays None until
        /// an accepted key is pressed.
        /// </summary>
        private ModifierKeys ModifierKeys;
        private Key Key;
        private void ScaleHotkey_KeyDown(object sender, KeyEventArgs e)
        {
            MainWindow = (MainWindow)Window.GetWindow(this);
            // The active global hook is disposed before recording, so pressing the current hotkey
            // here types into the box instead of firing it. It is rebuilt when KeyUp accepts a
            // combination, and from the saved hotkey when the box loses focus.
            MainWindow.KeyboardHook.Dispose();

            // Each KeyDown starts over from the keys held at that moment, so pressing Ctrl alone
            // shows "Ctrl + " with Key still None.
            ModifierKeys = ModifierKeys.None;
            Key = Key.None;
            StringBuilder KeyName = new StringBuilder();

            if (e.KeyboardDevice.IsKeyDown(Key.LeftCtrl) || e.KeyboardDevice.IsKeyDown(Key.RightCtrl))
            {
                ModifierKeys |= ModifierKeys.Control;
                KeyName.Append("Ctrl + ");
            }
            if (e.KeyboardDevice.IsKeyDown(Key.LeftAlt) || e.KeyboardDevice.IsKeyDown(Key.RightAlt))
            {
                ModifierKeys |= ModifierKeys.Alt;
                KeyName.Append("Alt + ");
            }
            if (e.KeyboardDevice.IsKeyDown(Key.LeftShift) || e.KeyboardDevice.IsKeyDown(Key.RightShift))
            {
                ModifierKeys |= ModifierKeys.Shift;
                KeyName.Append("Shift + ");
            }
            if (e.KeyboardDevice.IsKeyDown(Key.LWin) || e.KeyboardDevice.IsKeyDown(Key.RWin))
            {
                ModifierKeys |= ModifierKeys.Windows;
                KeyName.Append("Win + ");
            }

            // Letters need a modifier other than Alt alone, while F1 to F24 are accepted with any
            // modifiers or none. Ctrl+K and F5 pass; a plain K does not.
            if ((ModifierKeys != ModifierKeys.None && ModifierKeys != ModifierKeys.Alt && e.Key >= Key.A && e.Key <= Key.Z) || (e.Key >= Key.F1 && e.Key <= Key.F24))
            {
                Key = e.Key;
                KeyName.Append(e.Key.ToString());
            }
            else if ((ModifierKeys == ModifierKeys.Alt && (e.SystemKey >= Key.A && e.SystemKey <= Key.Z || e.SystemKey >= Key.F1 && e.SystemKey <= Key.F24) ))
            {
                // With Alt held, WPF reports e.Key as Key.System and the real key in SystemKey, so
                // Alt-only combinations such as Alt+K are read from SystemKey.
                Key = e.SystemKey;
                KeyName.Append(e.SystemKey.ToString());
            }
            ScaleHotkey.Text = KeyName.ToString();
            // Marking the event handled keeps the pressed keys from also being typed as text into
            // the box.
            e.Handled = true;
        }

        private void ScaleHotkey_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing anything but the recorded key leaves the box as it is. This includes a
            // modifier released while Key is still None.
            if (Key != e.Key && Key != e.SystemKey)
            {
                return;
            }
            // Same acceptance rule as KeyDown, tested against the key being released, so an
            // invalid combination clears the box and the hotkey is not saved. With Alt alone the
            // recorded key is tested, because once Alt is up the key is released without SystemKey.
            if ((ModifierKeys != ModifierKeys.None && ModifierKeys != ModifierKeys.Alt && e.Key >= Key.A && e.Key <= Key.Z) || (e.Key >= Key.F1 && e.Key <= Key.F24) || (ModifierKeys == ModifierKeys.Alt && (Key >= Key.A && Key <= Key.Z || Key >= Key.F1 && Key <= Key.F24)))
            {
                MainWindow.Settings.HotkeyModifierKeys = ModifierKeys;
                MainWindow.Settings.Hotkey = Key;
                MainWindow.SaveSettings();
                MainWindow.KeyboardHook = new GlobalKeyboardHook(ModifierKeys, Key, MainWindow.OnHotkeyPressDelegate);

                // Moving focus away raises LostKeyboardFocus, which disposes this new hook and
                // hooks the just-saved combination again.
                StartAsAdmin.Focus();
                Keyboard.ClearFocus();
            }
            else
            {
                ScaleHotkey.Text = "";
            }
        }

        private void ScaleHotkey_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Recording ends here, so the saved hotkey is hooked again, also after an invalid or
            // unfinished combination left it disposed.
            MainWindow.KeyboardHook.Dispose();
            MainWindow.KeyboardHook = new GlobalKeyboardHook(MainWindow.Settings.HotkeyModifierKeys, MainWindow.Settings.Hotkey, MainWindow.OnHotkeyPressDelegate);
        }

        private void Theme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The comparison skips saving and re-theming when SelectedIndex already matches the
            // setting, as happens when ApplySettingsToUI sets it on load.
            if ((int)MainWindow.Settings.Theme != Theme.SelectedIndex)
            {
                MainWindow.Settings.Theme = (Settings.ThemeModeEnum)Theme.SelectedIndex;
                MainWindow.SaveSettings();
                MainWindow.SetUITheme();
            }
        }

        /// <summary>
        /// Static, so it outlives this page instance: after a language change, any later
        /// SelectionChanged on a new instance, including one from the load-time assignment, shows
        /// the notice again.
        /// </summary>
        private static bool RestartRequired = false;
        private void LanguageUI_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((int)MainWindow.Settings.Language != LanguageUI.SelectedIndex)
            {
                RestartRequired = true;
                MainWindow.Settings.Language = (Settings.LanguageEnum)LanguageUI.SelectedIndex;
                MainWindow.SaveSettings();
                MainWindow.SetUILanguage();
            }
            if (RestartRequired)
            {
                Language_RestartRequired.Visibility = Visibility.Visible;
            }
        }

        private void UniformGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Below 800 px wide the page switches to a single layout capped at 600 and moves the
            // system settings card into the left column. At 800 or more it uses two 450-wide
            // columns with the card appended to the right column.
            if (e.NewSize.Width < 800)
            {
                UniformGrid.Columns = 1;
                UniformGrid.Rows = 1;
                LeftColumn.Margin = new Thickness(0, 0, 0, 0);
                RightColumn.Margin = new Thickness(0, 8, 0, 0);
                LeftColumn.MaxWidth = 600;
                RightColumn.MaxWidth = 600;
                (System.Windows.Media.VisualTreeHelper.GetParent(SystemSettingsCard) as StackPanel).Children.Remove(SystemSettingsCard);
                // The card is detached from its current StackPanel first because a WPF element can
                // have only one parent. Insert at index 1 places it after the left column's first
                // child.
                LeftColumn.Children.Insert(1, SystemSettingsCard);
                SystemSettingsCard.Margin = new Thickness(0, 8, 0, 0);
            }
            else
            {
                UniformGrid.Columns = 2;
                UniformGrid.Rows = 1;
                LeftColumn.Margin = new Thickness(0, 0, 4, 0);
                RightColumn.Margin = new Thickness(4, 0, 0, 0);
                LeftColumn.MaxWidth = 450;
                RightColumn.MaxWidth = 450;
                (System.Windows.Media.VisualTreeHelper.GetParent(SystemSettingsCard) as StackPanel).Children.Remove(SystemSettingsCard);
                // This branch runs on every resize at or above the threshold, so the card is
                // removed and appended again each time, staying last in the right column.
                RightColumn.Children.Add(SystemSettingsCard);
                SystemSettingsCard.Margin = new Thickness(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Returns to the profile page through the owning main window.
        /// </summary>
        private void BackArrow_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Window.GetWindow(this)).ShowProfilePage();
        }
    }
}
