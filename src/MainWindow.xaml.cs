/*
 * Hosts the main control window of a scaling tool. It loads, repairs and saves the user's
 * Settings, builds the profile list and pages, and drives Core through a four-state scaling
 * status. Scaling is started or stopped from the Scale button, the global hotkey or a
 * foreground-window watcher, and each of these can end in ActivateCore. ActivateCore picks a
 * profile by matching the target window's executable path or title against each profile's wildcard
 * list, then sends its values to Core.ApplySettings before Core.Activate. Core reports back
 * through the status delegate, possibly off the UI thread, so every control update there goes
 * through Dispatcher.Invoke. ScalingStatus is the shared state that every entry point reads to
 * decide whether to start, cancel or stop, and window size, tray behaviour and profile changes are
 * written back to Settings.xml as they happen.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Xml.Serialization;
using UI.Resources;
using Wpf.Ui.Controls;
using static UI.Settings;

namespace UI
{
    public partial class MainWindow : FluentWindow
    {
        /// <summary>
        /// Per-user application data folder. The settings file lives in a subfolder of it named
        /// after the executing assembly's ProductName.
        /// </summary>
        private readonly string LocalApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        /// <summary>
        /// Read once from the running executable. ProductName names the settings folder and
        /// ProductVersion is appended to the title bar.
        /// </summary>
        private readonly FileVersionInfo FileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
        private readonly string SettingsFilename = "Settings.xml";
        /// <summary>
        /// When loading throws InvalidOperationException, the unreadable settings file is copied to
        /// this name before defaults replace it. Any earlier backup is overwritten.
        /// </summary>
        private readonly string SettingsCorruptedFilename = "CorruptedSettingsBackup.xml";
        /// <summary>
        /// Set once in the constructor. It decides whether to relaunch elevated and whether the
        /// title shows the administrator label.
        /// </summary>
        private readonly bool IsAdmin;

        public Settings Settings;
        public GlobalKeyboardHook KeyboardHook;
        private ForegroundWatcher ForegroundWatcher;
        /// <summary>
        /// Only one countdown at a time. It is created by the foreground watcher or the Scale
        /// button, and disposed when it reaches zero, when it is cancelled, or when ActivateCore
        /// starts scaling first.
        /// </summary>
        private System.Threading.Timer CountdownTimer;
        /// <summary>
        /// Disabled means nothing is scaling, and Countdown means a timer is ticking toward
        /// activation. Enabled means Core is scaling, and TempDisabled means Core reported status
        /// 1. ActivateCore treats Disabled and Countdown as start, and Enabled and TempDisabled as
        /// stop.
        /// </summary>
        private enum ScalingStatusEnum { Disabled, TempDisabled, Enabled, Countdown }
        private ScalingStatusEnum ScalingStatus;
        /// <summary>
        /// The profile last sent to Core by ActivateCore. It is cleared when scaling stops or Core
        /// reports an error, and ProfileChanged compares it by reference.
        /// </summary>
        private Profile ActivatedProfile;
        /// <summary>
        /// Kept in a field and handed to Core.Init; Core calls it with each status report.
        /// </summary>
        private Core.StatusListenerDelegate OnStatusChangeDelegate;
        public Action<GlobalKeyboardHook> OnHotkeyPressDelegate;
        private Page CurrentPage;
        /// <summary>
        /// Index of the last real selection in ProfileList. GetSelectedProfile and ShowProfilePage
        /// use it when another page has cleared the list selection to -1.
        /// </summary>
        private int LastSelectedProfile;
        /// <summary>
        /// Set only by the tray Exit item, so that MainWindow_Closing performs a real shutdown
        /// instead of hiding to the tray when CloseToTray is on.
        /// </summary>
        private bool NotifyIconExitRequested;

        /// <summary>
        /// Fresh settings start with exactly one profile, the default, which the rest of the window
        /// expects at index 0. Edit and Remove are disabled for it, and its title is relocalized on
        /// load.
        /// </summary>
        public void CreateSettings()
        {
            Settings = new Settings();
            Settings.GameProfiles.Add(new Profile(Strings.Main_ProfileDefault));
        }

        /// <summary>
        /// Writes the whole Settings object to LocalApplicationData/ProductName/Settings.xml. It is
        /// called after each persisted change, including every SizeChanged event once loaded.
        /// </summary>
        public void SaveSettings()
        {
            Settings.Save(Path.Combine(LocalApplicationData, FileVersionInfo.ProductName, SettingsFilename), Settings);
        }

        /// <summary>
        /// Runs in a fixed order. It loads or recreates settings, may relaunch elevated or for the
        /// GPU preference (returning right after Close), and applies language and theme before
        /// InitializeComponent. It then wires Core, the hotkey and the foreground watcher, and
        /// finally shows the window, minimizing it afterwards when startMinimized is true.
        /// </summary>
        public MainWindow(bool startMinimized)
        {
            // Makes relative paths such as Licenses.txt resolve against the executable's folder,
            // whichever folder the process was launched from.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            
            try
            {
                // Each catch below ends with usable Settings; an exception type not caught here
                // propagates out of the constructor.
                Settings = Settings.Load(Path.Combine(LocalApplicationData, FileVersionInfo.ProductName, SettingsFilename));
            }
            catch (DirectoryNotFoundException)
            {
                // On first run the product folder does not exist yet, so it is created here and
                // later SaveSettings calls can write into it.
                Directory.CreateDirectory(Path.Combine(LocalApplicationData, FileVersionInfo.ProductName));
                CreateSettings();
            }
            catch (FileNotFoundException)
            {
                CreateSettings();
            }
            catch (InvalidOperationException e)
            {
                // InvalidOperationException is treated as unreadable file content. The inner
                // exception's message is shown when there is one, otherwise the outer one,
                // followed by the stack trace.
                StringBuilder message = new StringBuilder();

                if (e.InnerException != null) message.AppendLine(e.InnerException.Message);
                else message.AppendLine(e.Message);

                message.AppendLine(e.StackTrace);
                
                System.Windows.MessageBox.Show(message.ToString(), "The settings file is corrupted");
                // The broken file is preserved under the backup name before CreateSettings. The
                // next SaveSettings then overwrites Settings.xml with defaults.
                File.Copy(Path.Combine(LocalApplicationData, FileVersionInfo.ProductName, SettingsFilename), Path.Combine(LocalApplicationData, FileVersionInfo.ProductName, SettingsCorruptedFilename), overwrite: true);
                CreateSettings();
            }

            //keep default profile first and sort the others by title
            Settings.GameProfiles = Settings.GameProfiles.Take(1).Concat(Settings.GameProfiles.Skip(1).OrderBy(p => p.Title)).ToList();

            //restart as admin
            IsAdmin = IsRunningAsAdministrator();
            // Relaunches through StartAsAdministrator and closes this instance even if the
            // elevated start fails or is declined. The return skips all further setup, so no hook,
            // watcher or Core initialization happens for the closing window.
            if (Settings.StartAsAdmin && !IsAdmin)
            {
                StartAsAdministrator(startMinimized);
                Close();
                return;
            }

            // Cycles the stored preference through 0, 1, 2 and back to 0. For example, a stored 2
            // becomes 3, which wraps to 0.
            int gpuPref = Settings.GpuPreference + 1;
            if (gpuPref > 2) gpuPref = 0;

            // Relaunches at most three times in a row. Each successful Core.SetWindowsSettings
            // call bumps GpuPreferenceChangeCount, saves and restarts. The count resets to 0 once
            // a start reaches the else branch, either because the count hit 3 or because the call
            // returned false. With a count of 3 the call is not made at all, because the &&
            // short-circuits.
            if (Settings.GpuPreferenceChangeCount < 3 && Core.SetWindowsSettings(gpuPref))
            {
                Settings.GpuPreferenceChangeCount++;
                Settings.GpuPreference = gpuPref;
                SaveSettings();
                Close();
                // Starts a new copy of the same executable. Close has already run above, and the
                // return below stops the rest of this constructor.
                Process.Start(new ProcessStartInfo() { UseShellExecute = true, WorkingDirectory = Environment.CurrentDirectory, FileName = Process.GetCurrentProcess().MainModule.FileName });
                return;
            }
            else
            {
                Settings.GpuPreferenceChangeCount = 0;
                SaveSettings();
            }

            // Language and theme are applied before InitializeComponent so the window content is
            // created with them. The Strings lookups that follow resolve against the UI culture
            // set here.
            SetUILanguage();
            SetUITheme();
            InitializeComponent();
            // Appends the product version to the title from XAML, plus the localized administrator
            // label when elevated.
            TitleBar.Title = IsAdmin
                ? $"{TitleBar.Title} {FileVersionInfo.ProductVersion} ({Strings.Main_Administrator})"
                : $"{TitleBar.Title} {FileVersionInfo.ProductVersion}";

            // Called by Core for each status report. A positive errorCode takes precedence over
            // status, and status 0 is handled as stopped. The text is built first and controls are
            // touched only inside Dispatcher.Invoke, so the call can arrive from a thread other
            // than the UI thread.
            OnStatusChangeDelegate = delegate (int status, nint hwnd, int inputWidth, int inputHeight, int outputWidth, int outputHeight, bool resized, float scaleFactor, int errorCode)
            {
                StringBuilder statusString = new StringBuilder();

                // Any positive errorCode resets the window to the not-scaling state and shows the
                // status bar. Codes other than 1 and 2 leave the status text empty.
                if (errorCode > 0)
                {
                    switch (errorCode)
                    {
                        case 1:
                            statusString.Append(string.Format(Strings.Main_Status_Error_1, inputWidth, inputHeight, outputWidth, outputHeight));
                            break;
                        case 2:
                            statusString.Append(string.Format(Strings.Main_Status_Error_2, inputWidth, inputHeight));
                            break;
                    }
                    ActivatedProfile = null;
                    ScalingStatus = ScalingStatusEnum.Disabled;
                    Dispatcher.Invoke(new Action(() =>
                    {
                        StatusContainer.Visibility = System.Windows.Visibility.Visible;
                        StatusString.Text = statusString.ToString();
                        ScaleButton.Content = Strings.Main_Scale;
                        // With the status bar shown, the content occupies one grid row; the status
                        // 0 branch restores a span of 2 when the bar is hidden.
                        Grid.SetRowSpan(ContentContainer, 1);
                        // The core may call from its own thread; the window is brought to the
                        // front on the UI thread.
                        Activate();
                    }));

                    // Returning here skips the shared StatusString update at the end, because this
                    // branch has already set the text inside its own Invoke.
                    return;
                }

                //2 = active, 1 = temporarily inactive
                if (status == 2 || status == 1)
                {
                    // For example, with input 1280x720, output 2560x1440 and factor 2, those
                    // values fill the resolution line, using the Resized text when Core passes
                    // resized as true.
                    string windowTitle = WinApi.GetWindowTitle(hwnd);
                    statusString.AppendLine(string.Format(Strings.Main_Status_Scaling, windowTitle));
                    statusString.AppendLine(string.Format(resized ? Strings.Main_Status_Resolution_Resized : Strings.Main_Status_Resolution,
                        inputWidth, inputHeight, outputWidth, outputHeight, scaleFactor));
                    // Reads ActivatedProfile, so this branch relies on ActivateCore having set it
                    // before Core reports status 1 or 2.
                    statusString.AppendLine(string.Format(Strings.Main_Status_Profile, ActivatedProfile.Title));

                    //window temp unscaled
                    if (status == 1)
                    {
                        // Only status 1 changes ScalingStatus here; status 2 leaves whatever
                        // ActivateCore set.
                        ScalingStatus = ScalingStatusEnum.TempDisabled;
                        string foregroundWindow = WinApi.GetWindowTitle(Core.GetForegroundWindowEx());
                        string foregroundClass = WinApi.GetWindowClass(Core.GetForegroundWindowEx());
                        // current foreground window is shown
                        statusString.Append(string.Format(Strings.Main_Status_Focused, foregroundWindow, foregroundClass));
                    }

                    Dispatcher.Invoke(new Action(() =>
                    {
                        StatusContainer.Visibility = System.Windows.Visibility.Visible;
                        Grid.SetRowSpan(ContentContainer, 1);
                    }));
                }
                else if (status == 0)
                {
                    ActivatedProfile = null;
                    ScalingStatus = ScalingStatusEnum.Disabled;

                    Dispatcher.Invoke(new Action(() =>
                    {
                        ScaleButton.Content = Strings.Main_Scale;
                        StatusContainer.Visibility = Visibility.Hidden;
                        Grid.SetRowSpan(ContentContainer, 2);
                    }));
                }

                // Runs for every non-error report. For status 0, and for any other status without
                // an error, nothing was appended, so the text is cleared.
                Dispatcher.Invoke(new Action(() =>
                {
                    StatusString.Text = statusString.ToString();
                }));
            };
            
            // Called by GlobalKeyboardHook when the configured hotkey is pressed. If ScalingStatus
            // is Disabled and this window is in the foreground, it shows a dialog instead of
            // scaling the control window itself. Otherwise it toggles scaling through ActivateCore
            // with default, a zero handle, so the foreground window is used.
            OnHotkeyPressDelegate = async e =>
            {
                if (ScalingStatus == ScalingStatusEnum.Disabled && WinApi.GetForegroundWindow() == new WindowInteropHelper(this).Handle)
                {
                    //show dialog that you cant scale the control panel
                    ContentDialog dialog = new ContentDialog()
                    {
                        DialogHost = RootContentDialogPresenter,
                        Title = Strings.WrongWindowDialog_Title,
                        Content = Strings.WrongWindowDialog_Notification,
                        CloseButtonText = Strings.Manual_Close,
                        PrimaryButtonText = Strings.Manual,
                        DialogMaxWidth = 400
                    };

                    ScalingStatus = ScalingStatusEnum.Disabled;
                    ScaleButton.Content = Strings.Main_Scale;
                    var result = await dialog.ShowAsync();

                    // The primary button opens the manual. It clears the profile list selection
                    // and marks the bottom menu's first entry, mirroring what
                    // BottomMenuList_SelectionChanged does for index 0.
                    if (result == ContentDialogResult.Primary)
                    {
                        ProfileList.SelectedIndex = -1;
                        BottomMenuList.SelectedIndex = 0;
                        Page page = new Pages.ManualPage();
                        CurrentPage = page;
                        RootFrame.Navigate(page);
                        Frame_ScrollViewer.ScrollToHome();
                    }
                }
                else
                {
                    ActivateCore(default);
                }
            };

            // Core is initialized with the status callback before the hotkey and the watcher that
            // can call ActivateCore are created.
            Core.Init(OnStatusChangeDelegate);
            KeyboardHook = new GlobalKeyboardHook(Settings.HotkeyModifierKeys, Settings.Hotkey, OnHotkeyPressDelegate);

            // Called by ForegroundWatcher with a window handle, and acts only while ScalingStatus
            // is Disabled. If the window's matched profile has AutoScale, scaling starts at once
            // when AutoScaleDelay is 0, or after a countdown of that many seconds when it is
            // positive. A negative delay does nothing.
            ForegroundWatcher = new ForegroundWatcher(delegate (nint hwnd)
            {
                if (ScalingStatus == ScalingStatusEnum.Disabled)
                {
                    Profile profile = FindProfileForWindow(hwnd);
                    if (profile != null && profile.AutoScale)
                    {
                        if (profile.AutoScaleDelay == 0) ActivateCore(hwnd);
                        else if (profile.AutoScaleDelay > 0)
                        {
                            //save button width because "mimicry of the titlebar" breaks when button label changes
                            ScaleButton.MinWidth = ScaleButton.ActualWidth;

                            // The timer fires immediately, then every second, with the button
                            // showing tick. For a delay of 3 it shows 3, 2, 1, 0 and activates on
                            // the fourth callback, about 3 seconds later.
                            int tick = profile.AutoScaleDelay;
                            CountdownTimer = new System.Threading.Timer(delegate (object state)
                            {
                                Dispatcher.Invoke(new Action(() =>
                                {
                                    ScaleButton.Content = tick;
                                }));

                                // At zero the timer disposes itself, and scaling starts for the
                                // handle captured when the watcher fired rather than for whatever
                                // window is now in front.
                                if (tick == 0)
                                {
                                    CountdownTimer.Dispose();
                                    Dispatcher.Invoke(new Action(
                                        () => 
                                        {
                                            ScaleButton.Content = Strings.Main_Unscale;
                                            ActivateCore(hwnd);
                                        }
                                    ));
                                }
                                tick--;
                            }, null, 0, 1000);
                            // Marks the countdown so that ActivateCore disposes this timer if
                            // scaling starts another way, and so that the Scale button cancels it
                            // on click.
                            ScalingStatus = ScalingStatusEnum.Countdown;
                        }
                    }
                }
            });

            // Runs once the window has loaded. It binds the profile list, restores size and layout
            // from Settings, hooks the message loop and checks the Windows build.
            this.Loaded += delegate (object sender, RoutedEventArgs e)
            {
                // Replaces the default profile's stored title with the current language's text, so
                // the title follows language changes whatever was saved.
                Settings.GameProfiles[0].Title = Strings.Main_ProfileDefault;
                ProfileList.ItemsSource = Settings.GameProfiles;
                // Selecting index 0 fires ProfileList_SelectionChanged, which navigates to the
                // default profile's page, since no page is current yet.
                ProfileList.SelectedIndex = 0;

                //size
                if (Settings.WindowMaximized)
                {
                    // Setting the size before maximizing makes it the size the window returns to
                    // when restored.
                    Height = Settings.WindowHeight;
                    Width = Settings.WindowWidth;
                    WindowState = WindowState.Maximized;
                }
                else
                {
                    WindowState = WindowState.Normal;
                    Height = Settings.WindowHeight;
                    Width = Settings.WindowWidth;
                }

                // Subscribed only after the saved size is applied, so restoring it does not
                // trigger a save.
                SizeChanged += MainWindow_SizeChanged;

                // The profile column width is a star value, and MainWindow_Closing saves
                // column.Width.Value back into ProfileListWidth.
                LayoutRoot.ColumnDefinitions.ElementAt(0).Width = new GridLength(Settings.ProfileListWidth, GridUnitType.Star);
                //hook message loop
                ((HwndSource)PresentationSource.FromVisual(this)).AddHook(WndProc);

                //check windows version
                if (!Core.IsWindowsBuildAtLeast(19041))
                {
                    // On builds below 19041 a notice is shown, and dismissing it closes the main
                    // window.
                    ContentDialog dialog = new ContentDialog()
                    {
                        DialogHost = RootContentDialogPresenter,
                        Title = Strings.WindowsVersionDialog_Title,
                        Content = Strings.WindowsVersionDialog_Notification,
                        CloseButtonText = Strings.WindowsVersionDialog_Close,
                        DialogMaxWidth = 800
                    };
                    dialog.Closed += delegate (ContentDialog sender, ContentDialogClosedEventArgs args) { Close(); };
                    // Not awaited; the Closed handler above does the work when the dialog is
                    // dismissed.
                    dialog.ShowAsync();
                }
            };

            // The window is shown even for a minimized start, and is then hidden to the tray or
            // minimized below.
            Show();

            // Start minimized
            if (startMinimized)
            {
                // Either tray option sends a minimized start to the tray; otherwise the window is
                // minimized to the taskbar.
                if (Settings.CloseToTray || Settings.MinimizeToTray)
                {
                    MinimizeToTray();
                }
                else
                {
                    WindowState = WindowState.Minimized;
                }
            }
        }

        /// <summary>
        /// Returns to the profile page from another page. If the list selection was cleared, the
        /// last selected profile is reselected. Index 0, the default profile, gets Edit and Remove
        /// disabled.
        /// </summary>
        public void ShowProfilePage()
        {
            if (ProfileList.SelectedIndex == -1) ProfileList.SelectedIndex = LastSelectedProfile;
            BottomMenuList.SelectedIndex = -1;

            if (ProfileList.SelectedIndex == 0)
            {
                EditButton.IsEnabled = false;
                RemoveButton.IsEnabled = false;
            }
            else
            {
                EditButton.IsEnabled = true;
                RemoveButton.IsEnabled = true;
            }

            Page page = new Pages.ProfilePage(Settings.GameProfiles[ProfileList.SelectedIndex]);
            CurrentPage = page;
            RootFrame.Navigate(CurrentPage);
        }

        /// <summary>
        /// Registered on this window's HwndSource in Loaded. On WM_SHOW_LS it restores and
        /// activates a hidden or minimized window. handled stays false and zero is returned for
        /// every message, so normal processing continues.
        /// </summary>
        private nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            if (msg == WinApi.WM_SHOW_LS)
            {
                Show();
                WindowState = WindowState.Normal;
                Activate();
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Finds the process that owns hwnd and matches its full executable path first, then its
        /// main window title. It returns the first profile found, or null. A process that has
        /// exited, or one whose module cannot be read, yields null.
        /// </summary>
        private Profile FindProfileForWindow(nint hwnd)
        {
            WinApi.GetWindowThreadProcessId(hwnd, out uint pId);

            Process process;
            try
            {
                process = Process.GetProcessById((int)pId);
            }
            catch (ArgumentException)
            {
                // Window has been closed
                return null;
            }

            string processPath = null;
            string processTitle = null;

            try
            {
                // MainModule throws when this process may not inspect the target, for example an
                // elevated process while this one is not elevated. Both strings then stay null.
                processPath = process.MainModule.FileName;
                processTitle = process.MainWindowTitle;
            }
            catch (Exception)
            {
                //AccessDenied
            }
            // Disposed once the two strings have been copied out.
            process.Dispose();

            Profile profile = null;
            if (processPath != null) profile = FindProfileForExeOrWindowName(processPath);
            if (profile == null && processTitle != null) profile = FindProfileForExeOrWindowName(processTitle);
            return profile;
        }

        /// <summary>
        /// Converts a user wildcard into an anchored regex; the caller passes IgnoreCase. Escape
        /// turns * into \* and ? into \?, and those are then replaced, so *game?.exe becomes
        /// ^.*game.\.exe$.
        /// </summary>
        private static string WildcardToRegex(string value)
        {
            return "^" + Regex.Escape(value).Replace("\\?", ".").Replace("\\*", ".*") + "$";
        }

        /// <summary>
        /// Profiles are checked in list order and the first match wins, so the default profile at
        /// index 0 is tested before the title-sorted rest. Path holds patterns separated by
        /// semicolons. Empty entries are dropped and each pattern is trimmed, so "*game*; other.exe
        /// ; " yields the two patterns *game* and other.exe.
        /// </summary>
        private Profile FindProfileForExeOrWindowName(string exeOrWindowName)
        {
            foreach (Profile profile in Settings.GameProfiles)
            {
                // A profile without a Path is never returned by this method; it can only be used
                // as the selected profile.
                if (profile.Path == null) continue;
                foreach (string path in profile.Path.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Each pattern is tried against the whole string and then against its file
                    // name part. For example, game.exe fails against C:\Games\game.exe because of
                    // the anchors, but matches its file name. An exception while matching only
                    // skips that pattern.
                    try
                    {
                        //wildcard match with full path
                        if (Regex.IsMatch(exeOrWindowName, WildcardToRegex(path.Trim()), RegexOptions.IgnoreCase)) return profile;
                        //wildcard match with filename only
                        if (Regex.IsMatch(Path.GetFileName(exeOrWindowName), WildcardToRegex(path.Trim()), RegexOptions.IgnoreCase)) return profile;
                    }
                    catch (Exception)  {}
                }
            }
            return null;
        }

        /// <summary>
        /// Toggles scaling. From Disabled or Countdown it picks a profile (window match, else the
        /// selected one), applies it, records it and sets Enabled. From Enabled or TempDisabled it
        /// clears ActivatedProfile and sets Disabled. Core.Activate is called in both branches with
        /// the same hwnd, and control access goes through Dispatcher.Invoke, so timer threads can
        /// call this.
        /// </summary>
        public void ActivateCore(nint hwnd)
        {
            //make sure the current profile displays updated values if its edited while scaling
            Dispatcher.Invoke(new Action(() =>
            {
                if (CurrentPage.GetType().Equals(typeof(Pages.ProfilePage))) ((Pages.ProfilePage)CurrentPage).TextScaleFactor.Focus();
            }));

            // Try linking profile

            if (ScalingStatus == ScalingStatusEnum.Disabled || ScalingStatus == ScalingStatusEnum.Countdown)
            {
                // A zero handle, from the button or hotkey, matches against the current foreground
                // window instead.
                Profile profile = FindProfileForWindow(hwnd == IntPtr.Zero ? WinApi.GetForegroundWindow() : hwnd);
                if (profile == null)
                {
                    // Window not linked, use currently selected profile instead
                    profile = GetSelectedProfile();
                }

                // Apply profile to Core
                ApplyProfileToCore(profile);
                ActivatedProfile = profile;

                if (ScalingStatus == ScalingStatusEnum.Countdown) CountdownTimer.Dispose(); //timer only exists when status is Countdown
                Dispatcher.Invoke(new Action(() => { ScaleButton.Content = Strings.Main_Unscale; }));
                ScalingStatus = ScalingStatusEnum.Enabled;
            }
            else if (ScalingStatus == ScalingStatusEnum.Enabled || ScalingStatus == ScalingStatusEnum.TempDisabled)
            {
                ActivatedProfile = null;

                Dispatcher.Invoke(new Action(() => { ScaleButton.Content = Strings.Main_Scale; }));
                ScalingStatus = ScalingStatusEnum.Disabled;
            }

            //hwnd = IntPtr.Zero if activated by button or hotkey, else Auto-scaling
            Dispatcher.Invoke(new Action(() => { Core.Activate(hwnd); }));
        }

        /// <summary>
        /// Relaunches the same executable through the shell with the runas verb, forwarding
        /// -StartMinimized when requested. If the elevation prompt is declined or the start fails,
        /// the exception is swallowed and the constructor still closes this instance.
        /// </summary>
        private void StartAsAdministrator(bool startMinimized)
        {
            ProcessStartInfo processStartInfo = new ProcessStartInfo()
            {
                UseShellExecute = true,
                WorkingDirectory = Environment.CurrentDirectory,
                FileName = Process.GetCurrentProcess().MainModule.FileName,
                Verb = "runas"
            };

            if (startMinimized)
                processStartInfo.Arguments = "-StartMinimized";

            try
            {
                Process.Start(processStartInfo);
            }
            catch (Exception)
            {
                //lack of administrator privileges
            }
        }

        /// <summary>
        /// Checks the current Windows identity for membership in the built-in Administrators role;
        /// the constructor stores the result in IsAdmin.
        /// </summary>
        private static bool IsRunningAsAdministrator()
        {
            System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());

            return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        }



        /// <summary>
        /// Falls back to LastSelectedProfile when the list has no selection. That happens while the
        /// manual, settings or new-profile page is shown.
        /// </summary>
        public Profile GetSelectedProfile()
        {
            return ProfileList.SelectedIndex < 0
                ? Settings.GameProfiles[LastSelectedProfile]
                : Settings.GameProfiles[ProfileList.SelectedIndex];
        }

        /// <summary>
        /// Saves settings, then pushes the profile to Core again when scaling is TempDisabled and
        /// the active profile is the selected one. The comparison is by reference, so only that
        /// exact Profile object qualifies.
        /// </summary>
        public void ProfileChanged()
        {
            SaveSettings();

            if (ScalingStatus == ScalingStatusEnum.TempDisabled && ActivatedProfile == GetSelectedProfile())
            {
                ApplyProfileToCore(ActivatedProfile);
            }
        }


        /// <summary>
        /// Flattens a profile into the positional arguments of Core.ApplySettings, so the order
        /// here has to match that signature. scalingTypeSetting carries the sub-type of the chosen
        /// scaler, or 0 for a scaler type not listed in the switch.
        /// </summary>
        private void ApplyProfileToCore(Profile profile)
        {
            int scalingTypeSetting = 0;
            switch (profile.ScalingType)
            {
                case Profile.ScalingTypeEnum.FSR: scalingTypeSetting = (int)profile.FSRType; break;
                case Profile.ScalingTypeEnum.LS1: scalingTypeSetting = (int)profile.LS1Type; break;
                case Profile.ScalingTypeEnum.Anime4K: scalingTypeSetting = (int)profile.Anime4kType; break;
            }

            int sharpness;
            // LS1 has its own sharpness value; every other scaler type sends the shared Sharpness.
            if (profile.ScalingType == Profile.ScalingTypeEnum.LS1) sharpness = profile.LS1Sharpness;
            else sharpness = profile.Sharpness;

            // For LSFG3 frame generation, LSFG3Mode1 is cast through LSFG2ModeEnum into the
            // LSFG2Mode slot, so Core receives its numeric value; otherwise LSFG2Mode is sent. The
            // final argument comes from global Settings rather than from the profile.
            Core.ApplySettings(
                (int)profile.ScalingMode,
                (int)profile.ScalingFitMode,
                (int)profile.ScalingType,
                scalingTypeSetting,
                (float)profile.ScaleFactor,
                profile.ResizeBeforeScaling,
                sharpness,
                profile.VRS,
                (int)profile.FrameGeneration,
                (int)profile.LSFGSize,
                (int)(profile.FrameGeneration == Profile.FrameGenerationEnum.LSFG3
                    ? (Profile.LSFG2ModeEnum)profile.LSFG3Mode1
                    : profile.LSFG2Mode),
                profile.LSFG3Multiplier,
                profile.LSFG3Target,
                profile.LSFGFlowScale,

                profile.ClipCursor,
                profile.AdjustCursorSpeed,
                profile.HideCursor,
                profile.ScaleCursor,
                (int)profile.SyncMode,
                profile.MaxFrameLatency,
                profile.GsyncSupport,
                profile.HdrSupport,
                (int)profile.CaptureApi,
                profile.QueueTarget,
                profile.DrawFps,
                profile.PreferredGpuId,
                profile.OutputDisplayId,

                profile.CropInputLeft,
                profile.CropInputTop,
                profile.CropInputRight,
                profile.CropInputBottom,

                profile.MultiDisplayMode,
                Settings.SetupPhase);
        }

        /// <summary>
        /// Only a ProfilePage shows profile values; for any other current page this does nothing.
        /// </summary>
        private void ApplyProfileToUI(Profile profile)
        {
            if (CurrentPage.GetType().Equals(typeof(Pages.ProfilePage))) ((Pages.ProfilePage)CurrentPage).ApplyProfileToUI(profile);
        }

        /// <summary>
        /// Sets the calling thread's UI culture from the saved language. A value with no matching
        /// case leaves the culture unchanged. The constructor calls this before
        /// InitializeComponent.
        /// </summary>
        public void SetUILanguage()
        {
            switch (Settings.Language)
            {
                // System keeps the UI language equal to the regional culture.
                case LanguageEnum.System: Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture; break;
                case LanguageEnum.Arabic: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("ar"); break;
                case LanguageEnum.Bulgarian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("bg"); break;
                case LanguageEnum.ChineseSimplified: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("zh-CN"); break;
                case LanguageEnum.ChineseTraditional: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("zh-TW"); break;
                case LanguageEnum.Croatian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("hr"); break;
                case LanguageEnum.Czech: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("cs"); break;
                case LanguageEnum.Danish: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("da"); break;
                case LanguageEnum.Dutch: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("nl"); break;
                case LanguageEnum.English: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("en"); break;
                case LanguageEnum.Finnish: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("fi"); break;
                case LanguageEnum.French: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("fr"); break;
                case LanguageEnum.Georgian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("ka"); break;
                case LanguageEnum.German: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("de"); break;
                case LanguageEnum.Greek: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("el"); break;
                case LanguageEnum.Hebrew: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("he"); break;
                case LanguageEnum.Hungarian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("hu"); break;
                case LanguageEnum.Indonesian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("id"); break;
                case LanguageEnum.Italian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("it"); break;
                case LanguageEnum.Japanese: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("ja"); break;
                case LanguageEnum.Korean: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("ko"); break;
                case LanguageEnum.Lithuanian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("lt"); break;
                case LanguageEnum.Macedonian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("mk"); break;
                case LanguageEnum.Norwegian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("nb"); break;
                case LanguageEnum.Persian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("fa"); break;
                case LanguageEnum.Polish: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("pl"); break;
                case LanguageEnum.Portuguese: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("pt-PT"); break;
                case LanguageEnum.PortugueseBrazilian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("pt-BR"); break;
                case LanguageEnum.Romanian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("ro"); break;
                case LanguageEnum.Russian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("ru"); break;
                case LanguageEnum.Serbian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("sr-Latn"); break;
                case LanguageEnum.Slovak: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("sk"); break;
                case LanguageEnum.Spanish: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("es-ES"); break;
                case LanguageEnum.Swedish: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("sv-SE"); break;
                case LanguageEnum.Thai: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("th"); break;
                case LanguageEnum.TokiPona: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("to"); break;
                case LanguageEnum.Turkish: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("tr"); break;
                case LanguageEnum.Ukrainian: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("uk"); break;
                case LanguageEnum.Vietnamese: Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("vi"); break;
            }
        }

        /// <summary>
        /// Applies the saved theme through the Wpf.Ui theme manager; any other ThemeModeEnum value
        /// leaves the current theme untouched.
        /// </summary>
        public void SetUITheme()
        {
            if (Settings.Theme == ThemeModeEnum.System)
            {
                Wpf.Ui.Appearance.ApplicationThemeManager.ApplySystemTheme();
            }
            else if (Settings.Theme == ThemeModeEnum.Light)
            {
                Wpf.Ui.Appearance.ApplicationThemeManager.Apply(Wpf.Ui.Appearance.ApplicationTheme.Light);
            }
            else if (Settings.Theme == ThemeModeEnum.Dark)
            {
                Wpf.Ui.Appearance.ApplicationThemeManager.Apply(Wpf.Ui.Appearance.ApplicationTheme.Dark);
            }
        }

        /// <summary>
        /// Ignored until the window has loaded, so state changes made before then do not hide it.
        /// After that, a minimize goes to the tray when MinimizeToTray is set.
        /// </summary>
        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            if (!IsLoaded) return;
            if (Settings.MinimizeToTray && WindowState == WindowState.Minimized) MinimizeToTray();
        }

        /// <summary>
        /// Hides the window and adds a NotifyIcon left-click handler that shows and activates it
        /// again.
        /// </summary>
        private void MinimizeToTray()
        {
            Hide();
            NotifyIcon.LeftClick += (Wpf.Ui.Tray.Controls.NotifyIcon sender, RoutedEventArgs e) =>
            {
                Show();
                Activate();
            };
        }

        /// <summary>
        /// Records the maximized flag, or the normal size when not maximized, and saves on each
        /// change. A maximized window keeps the last normal size, which the Loaded handler applies
        /// before maximizing.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!IsLoaded) return;
            if (WindowState == WindowState.Maximized)
            {
                Settings.WindowMaximized = true;
            }
            else
            {
                Settings.WindowMaximized = false;
                Settings.WindowHeight = Height;
                Settings.WindowWidth = Width;
            }
            SaveSettings();
        }

        /// <summary>
        /// With CloseToTray on, any close is cancelled and the window hides to the tray; only the
        /// tray Exit item sets NotifyIconExitRequested and gets past this. A real close saves size,
        /// maximized state and profile column width, then disposes the watcher, hook and tray icon
        /// and uninitializes Core.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (Settings.CloseToTray && !NotifyIconExitRequested)
            {
                MinimizeToTray();
                e.Cancel = true;
                return;
            }
            if (WindowState == WindowState.Maximized)
            {
                Settings.WindowMaximized = true;
            }
            else
            {
                Settings.WindowMaximized = false;
                Settings.WindowHeight = Height;
                Settings.WindowWidth = Width;
            }
            var column = LayoutRoot.ColumnDefinitions.ElementAt(0);
            Settings.ProfileListWidth = column.Width.Value;
            SaveSettings();
            ForegroundWatcher?.Dispose();
            KeyboardHook?.Dispose();
            NotifyIcon?.Dispose();
            Core.UnInit();
        }

        /// <summary>
        /// Opens the new-profile page with no profile selected. Clearing the list selection makes
        /// ProfileList_SelectionChanged return early, and Edit and Remove are disabled since
        /// nothing is selected.
        /// </summary>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            Page profileNewPage = new Pages.ProfileNewPage();
            ProfileList.SelectedIndex = -1;
            BottomMenuList.SelectedIndex = -1;
            EditButton.IsEnabled = false;
            RemoveButton.IsEnabled = false;

            RootFrame.Navigate(profileNewPage);
            CurrentPage = profileNewPage;
            Frame_ScrollViewer.ScrollToHome();
        }

        /// <summary>
        /// Edits the profile from GetSelectedProfile, which falls back to LastSelectedProfile if
        /// the list selection is empty.
        /// </summary>
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            Page profileEditPage = new Pages.ProfileEditPage(GetSelectedProfile());
            RootFrame.Navigate(profileEditPage);
            CurrentPage = profileEditPage;
            Frame_ScrollViewer.ScrollToHome();
        }

        /// <summary>
        /// Asks for confirmation before removing the selected profile. The Remove button is
        /// disabled at index 0, so the default profile does not reach here from the list.
        /// </summary>
        private async void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            ContentDialog dialog = new ContentDialog()
            {
                DialogHost = RootContentDialogPresenter,
                Title = Strings.Main_ProfileRemove,
                Content = string.Format(Strings.Main_ProfileConfirm, GetSelectedProfile().Title),
                CloseButtonText = Strings.Main_ProfileCancel,
                PrimaryButtonText = Strings.Main_ProfileRemove,
                DialogMaxWidth = 400
            };
            ScalingStatus = ScalingStatusEnum.Disabled;
            ScaleButton.Content = Strings.Main_Scale;
            var result = await dialog.ShowAsync();

            if (result == ContentDialogResult.Primary)
            {
                // Removes by reference the same object the dialog named.
                Settings.GameProfiles.Remove(GetSelectedProfile());

                //workaround because selecting itself doesnt trigger the Selectionchanged event
                // Moving the selection to the previous row always lands on a valid profile, at
                // index 0 or above.
                ProfileList.SelectedIndex = ProfileList.SelectedIndex - 1;

                // Makes the bound list show the shortened collection.
                ProfileList.Items.Refresh();
            }
        }

        /// <summary>
        /// Ignores changes before load, and the -1 that other handlers set when leaving the profile
        /// list. Otherwise it remembers the index, then updates the existing ProfilePage in place
        /// or navigates to a new one. Edit and Remove are enabled for every profile except the
        /// default at index 0.
        /// </summary>
        private void ProfileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;
            if (ProfileList.SelectedIndex == -1) return;

            LastSelectedProfile = ProfileList.SelectedIndex;

            if (CurrentPage != null && CurrentPage.GetType().Equals(typeof(Pages.ProfilePage)))
            {
                //switch to profile pages without losing focus
                //the focus would persist because rootframe.navigate isnt called again
                ApplyProfileToUI(GetSelectedProfile());
            }
            else
            {
                Page page = new Pages.ProfilePage(Settings.GameProfiles[ProfileList.SelectedIndex]);
                RootFrame.Navigate(page);
                CurrentPage = page;
                Frame_ScrollViewer.ScrollToHome();
                BottomMenuList.SelectedIndex = -1;
            }

            if (ProfileList.SelectedIndex == 0)
            {
                EditButton.IsEnabled = false;
                RemoveButton.IsEnabled = false;
            }
            else
            {
                EditButton.IsEnabled = true;
                RemoveButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// A three-way toggle on ScalingStatus. While scaling, a click stops at once. While
        /// Disabled, it starts a 5-second countdown, because the foreground window is what gets
        /// scaled when the countdown ends. During a countdown, a second click cancels it.
        /// </summary>
        private void ScaleButton_Click(object sender, RoutedEventArgs e)
        {
            if (ScalingStatus == ScalingStatusEnum.Enabled || ScalingStatus == ScalingStatusEnum.TempDisabled)
            {
                ScaleButton.Content = Strings.Main_Scale;
                ActivateCore(IntPtr.Zero);
            }
            else if (ScalingStatus == ScalingStatusEnum.Disabled)
            {
                //save ScaleButton width because "mimicry of the titlebar" breaks when button label changes
                ScaleButton.MinWidth = ScaleButton.ActualWidth;

                // Ticks at once and then every second, so the button shows 5, 4, 3, 2, 1, 0. The
                // sixth callback, about 5 seconds after the click, decides what happens.
                int tick = 5;
                CountdownTimer = new System.Threading.Timer(delegate(object state)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        ScaleButton.Content = tick;
                    }));
                    
                    if (tick == 0)
                    {
                        CountdownTimer.Dispose();
                        // At zero the foreground window is checked on the UI thread. If it is
                        // still this window, the wrong-window dialog is shown instead of scaling
                        // it; otherwise ActivateCore scales the foreground window.
                        Dispatcher.Invoke(async () =>
                        {
                            if (WinApi.GetForegroundWindow() == new WindowInteropHelper(this).Handle)
                            {
                                //show dialog that you cant scale the control panel
                                ContentDialog dialog = new ContentDialog()
                                {
                                    DialogHost = RootContentDialogPresenter,
                                    Title = Strings.WrongWindowDialog_Title,
                                    Content = Strings.WrongWindowDialog_Notification,
                                    PrimaryButtonText = Strings.Manual,
                                    CloseButtonText = Strings.Settings_Close,
                                    DialogMaxWidth = 400
                                };

                                ScalingStatus = ScalingStatusEnum.Disabled;
                                ScaleButton.Content = Strings.Main_Scale;
                                var result = await dialog.ShowAsync();

                                if (result == ContentDialogResult.Primary)
                                {
                                    ProfileList.SelectedIndex = -1;
                                    BottomMenuList.SelectedIndex = 0;
                                    Page page = new Pages.ManualPage();
                                    CurrentPage = page;
                                    RootFrame.Navigate(page);
                                    Frame_ScrollViewer.ScrollToHome();
                                }
                            }
                            else
                            {
                                ScaleButton.Content = Strings.Main_Unscale;
                                ActivateCore(IntPtr.Zero);
                            }
                        });
                    }
                    tick--;
                }, null, 0, 1000);

                ScalingStatus = ScalingStatusEnum.Countdown;
            }
            else if (ScalingStatus == ScalingStatusEnum.Countdown)
            {
                // Cancelling stops the timer before its next tick and restores the button label.
                CountdownTimer.Dispose();
                Dispatcher.Invoke(new Action(() =>
                {
                    ScaleButton.Content = Strings.Main_Scale;
                }));

                ScalingStatus = ScalingStatusEnum.Disabled;
            }
        }

        /// <summary>
        /// Index 0 opens the manual, index 1 the settings page, and any other index a blank page.
        /// The profile list selection is cleared so GetSelectedProfile falls back to
        /// LastSelectedProfile. A -1 set by other handlers is ignored.
        /// </summary>
        private void BottomMenuList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BottomMenuList.SelectedIndex != -1)
            {
                ProfileList.SelectedIndex = -1;

                Page page;
                switch (BottomMenuList.SelectedIndex)
                {
                    default: page = new Page(); break;
                    case 0: page = new Pages.ManualPage(); break;
                    case 1: page = new Pages.SettingsPage(); break;
                }
                RootFrame.Navigate(page);
                CurrentPage = page;
                Frame_ScrollViewer.ScrollToHome();
                EditButton.IsEnabled = false;
                RemoveButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Reads Licenses.txt from the current directory, which the constructor set to the
        /// executable's folder. It shows the file, or a fallback message, in a dialog that is not
        /// awaited.
        /// </summary>
        private void LicensesButton_Click(object sender, RoutedEventArgs e)
        {
            string content = "Licenses file not found.";
            if (File.Exists("Licenses.txt")) content = File.ReadAllText("Licenses.txt");

            ContentDialog dialog = new ContentDialog()
            {
                DialogHost = RootContentDialogPresenter,
                Title = Strings.Settings_Licenses,
                Content = content,
                CloseButtonText = Strings.Manual_Close,
                DialogMaxWidth = 660
            };
            dialog.ShowAsync();
        }

        /// <summary>
        /// Marks the close as a real exit, so MainWindow_Closing does not hide the window to the
        /// tray again.
        /// </summary>
        private void NotifyIcon_ExitItemClicked(object sender, RoutedEventArgs e)
        {
            NotifyIconExitRequested = true;
            Close();
        }
    }
}
