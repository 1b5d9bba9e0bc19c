/*
 * Edits the settings held by the main window, applying each change as soon as its control changes,
 * with no confirm step. On Loaded the dialog finds its host window and fills the controls; toggle
 * and selection handlers then write back, and the startup toggle also adds or removes a per-user
 * Run registry value. The hotkey box captures a combination across KeyDown and KeyUp: KeyDown
 * disposes the global hook and records keys in fields, a matching KeyUp saves a valid combination
 * and hooks it, and losing focus rebuilds the hook from the saved settings.
 */
using Microsoft.Win32;
using ModernWpf.Controls;
using System;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace UI
{
    /// <summary>
    /// Interaction logic for SettingsDialog.xaml
    /// </summary>
    public partial class SettingsDialog : ContentDialog
    {
        /// <summary>
        /// Set on Loaded; the toggle and selection handlers read it and assume Loaded has run.
        /// </summary>
        private MainWindow MainWindow;

        /// <summary>
        /// Combination from the latest KeyDown, read by KeyUp; Key stays None when the pressed key
        /// is not accepted.
        /// </summary>
        private ModifierKeys ModifierKeys;
        private Key Key;

        /// <summary>
        /// Static, so once set it lasts across later instances of this dialog.
        /// </summary>
        private static bool RestartRequired;

        public SettingsDialog()
        {
            InitializeComponent();

            // Filling waits for Loaded because Window.GetWindow finds no window until the dialog
            // is in a window's tree.
            Loaded += new RoutedEventHandler(ApplySettings);
        }

        private void ApplySettings(object sender, RoutedEventArgs e)
        {
            MainWindow = (MainWindow)Window.GetWindow(this);

            StringBuilder hotkeyText = new StringBuilder();
            // Ctrl, Alt, Shift, Win is the same order KeyDown uses, so a saved Ctrl+Shift+F5 reads
            // "Ctrl + Shift + F5" in both places.
            if (MainWindow.Settings.HotkeyModifierKeys.HasFlag(ModifierKeys.Control))
            {
                hotkeyText.Append("Ctrl + ");
            }
            if (MainWindow.Settings.HotkeyModifierKeys.HasFlag(ModifierKeys.Alt))
            {
                hotkeyText.Append("Alt + ");
            }
            if (MainWindow.Settings.HotkeyModifierKeys.HasFlag(ModifierKeys.Shift))
            {
                hotkeyText.Append("Shift + ");
            }
            if (MainWindow.Settings.HotkeyModifierKeys.HasFlag(ModifierKeys.Windows))
            {
                hotkeyText.Append("Win + ");
            }
            hotkeyText.Append(MainWindow.Settings.Hotkey.ToString());

            ScaleHotkey.Text = hotkeyText.ToString();
            StartAsAdmin.IsOn = MainWindow.Settings.StartAsAdmin;
            StartAtWindowsStartup.IsOn = MainWindow.Settings.StartAtWindowsStartup;
            MinimizeToTray.IsOn = MainWindow.Settings.MinimizeToTray;
            // The indices are the enum values, so combo item order must follow
            // Settings.LanguageEnum and Settings.ThemeModeEnum.
            LanguageUI.SelectedIndex = (int)MainWindow.Settings.Language;
            Theme.SelectedIndex = (int)MainWindow.Settings.Theme;
        }

        private void StartAsAdmin_Toggled(object sender, RoutedEventArgs e)
        {
            MainWindow.Settings.StartAsAdmin = StartAsAdmin.IsOn;
        }

        private void StartAtWindowsStartup_Toggled(object sender, RoutedEventArgs e)
        {
            // The flag is stored before the registry call and any registry exception is swallowed,
            // so the two can differ.
            MainWindow.Settings.StartAtWindowsStartup = StartAtWindowsStartup.IsOn;

            try
            {
                using RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                Assembly exe = Assembly.GetExecutingAssembly();
                if (StartAtWindowsStartup.IsOn)
                {
                    // The value is named after the assembly and holds its quoted path plus
                    // -StartMinimized for the logon launch.
                    registryKey.SetValue(exe.GetName().Name, $"\"{exe.Location}\" -StartMinimized");
                }
                else
                {
                    registryKey.DeleteValue(exe.GetName().Name);
                }
            }
            catch { }
        }

        private void MinimizeToTray_Toggled(object sender, RoutedEventArgs e)
        {
            MainWindow.Settings.MinimizeToTray = MinimizeToTray.IsOn;
        }

        private void ScaleHotkey_KeyDown(object sender, KeyEventArgs e)
        {
            MainWindow = (MainWindow)Window.GetWindow(this);
            // The current hook is disposed so pressing keys here does not trigger scaling. A new
            // hook is created on a valid release, and for the saved hotkey when the box loses
            // focus.
            MainWindow.KeyboardHook.Dispose();

            // Both are reset on each KeyDown, so every press rebuilds the combination from the
            // keys held now.
            ModifierKeys = ModifierKeys.None;
            Key = Key.None;

            StringBuilder hotkeyText = new StringBuilder();

            if (e.KeyboardDevice.IsKeyDown(Key.LeftCtrl) || e.KeyboardDevice.IsKeyDown(Key.RightCtrl))
            {
                ModifierKeys |= ModifierKeys.Control;
                hotkeyText.Append("Ctrl + ");
            }
            if (e.KeyboardDevice.IsKeyDown(Key.LeftAlt) || e.KeyboardDevice.IsKeyDown(Key.RightAlt))
            {
                ModifierKeys |= ModifierKeys.Alt;
                hotkeyText.Append("Alt + ");
            }
            if (e.KeyboardDevice.IsKeyDown(Key.LeftShift) || e.KeyboardDevice.IsKeyDown(Key.RightShift))
            {
                ModifierKeys |= ModifierKeys.Shift;
                hotkeyText.Append("Shift + ");
            }
            if (e.KeyboardDevice.IsKeyDown(Key.LWin) || e.KeyboardDevice.IsKeyDown(Key.RWin))
            {
                ModifierKeys |= ModifierKeys.Windows;
                hotkeyText.Append("Win + ");
            }

            // Letters need a modifier other than Alt alone; F1 to F24 are accepted with any
            // modifiers or none. Ctrl+Shift+K shows "Ctrl + Shift + K", while a bare K leaves Key
            // at None.
            if ((ModifierKeys != ModifierKeys.None && ModifierKeys != ModifierKeys.Alt && e.Key >= Key.A && e.Key <= Key.Z) || (e.Key >= Key.F1 && e.Key <= Key.F24))
            {
                Key = e.Key;
                hotkeyText.Append(e.Key.ToString());
            }
            else if (ModifierKeys == ModifierKeys.Alt)
            {
                // With Alt the only modifier, WPF reports the key as Key.System and puts the real
                // key in SystemKey, so Alt+F4 is read here.
                if (e.SystemKey >= Key.A && e.SystemKey <= Key.Z || (e.SystemKey >= Key.F1 && e.SystemKey <= Key.F24))
                {
                    Key = e.SystemKey;
                    hotkeyText.Append(e.SystemKey.ToString());
                }
            }

            ScaleHotkey.Text = hotkeyText.ToString();
            e.Handled = true;
        }

        private void ScaleHotkey_KeyUp(object sender, KeyEventArgs e)
        {
            // Only releasing the captured key ends capture; releasing a modifier returns early and
            // the box keeps its partial text.
            if (Key != e.Key && Key != e.SystemKey)
            {
                return;
            }

            if (ModifierKeys != ModifierKeys.None && ModifierKeys != ModifierKeys.Alt && e.Key >= Key.A && e.Key <= Key.Z)
            {
            }
            else if (e.Key >= Key.F1 && e.Key <= Key.F24)
            {
            }
            else if (ModifierKeys == ModifierKeys.Alt && (Key >= Key.A && Key <= Key.Z || (Key >= Key.F1 && Key <= Key.F24)))
            {
                // With Alt alone the captured key is tested, because once Alt is up the key is
                // released without SystemKey.
            }
            else
            {
                // The old hook stays disposed until a valid combination is entered or the box
                // loses focus.
                ScaleHotkey.Text = "";
                return;
            }

            // The combination is hooked at once, and clearing focus then raises LostKeyboardFocus,
            // which replaces this hook with one built from the same saved values.
            MainWindow.Settings.HotkeyModifierKeys = ModifierKeys;
            MainWindow.Settings.Hotkey = Key;
            MainWindow.KeyboardHook = new GlobalKeyboardHook(ModifierKeys, Key, (GlobalKeyboardHook h) => MainWindow.ActivateCore(IntPtr.Zero));
            Keyboard.ClearFocus();
        }

        private void ScaleHotkey_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Capture ends here, so the saved hotkey is hooked again, also after an invalid or
            // unfinished combination left it disposed.
            MainWindow.KeyboardHook.Dispose();
            MainWindow.KeyboardHook = new GlobalKeyboardHook(MainWindow.Settings.HotkeyModifierKeys, MainWindow.Settings.Hotkey, (GlobalKeyboardHook h) => MainWindow.ActivateCore(IntPtr.Zero));
        }

        private void Theme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MainWindow.Settings.Theme = (Settings.ThemeModeEnum)Theme.SelectedIndex;
            MainWindow.SetUITheme();
        }

        private void LanguageUI_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a real change sets the flag; selecting the stored language, as ApplySettings
            // does on load, leaves it alone.
            if ((int)MainWindow.Settings.Language != LanguageUI.SelectedIndex)
            {
                RestartRequired = true;

                MainWindow.Settings.Language = (Settings.LanguageEnum)LanguageUI.SelectedIndex;
                MainWindow.SetUILanguage();
            }

            if (RestartRequired == true)
            {
                Language_RestartRequired.Visibility = Visibility.Visible;
            }
        }

        private void Licenses_Click(object sender, RoutedEventArgs e)
        {
            // This dialog is hidden before the license dialog opens, and that dialog's ShowAsync
            // task is not awaited.
            Hide();
            new LicenseDialog().ShowAsync();
        }
    }
}
