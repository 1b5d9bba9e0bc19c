/*
 * Reads command-line switches or saved settings, passes every option to the native Lossless.dll
 * through P/Invoke, and toggles scaling from a global hotkey, a delayed button or a program it
 * launches. With more than one argument, the constructor calls Init itself and may start a program
 * on a background thread; that thread scales the program's main window and closes the form when
 * the program exits. Otherwise FormMain_Load restores saved settings into the controls and calls
 * Init last. Each control's change handler forwards its own value through the matching Set*
 * import. Closing uninitialises the core, removes the hook and, outside command-line mode, saves
 * the controls back to settings.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace LosslessScalingApp
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Created in FormMain_Load before the hotkey is first registered; Hotkey_KeyDown checks it
        /// for null because it can run before that.
        /// </summary>
        private GlobalKeyboardHook mGlobalKeyboardHook;
        /// <summary>
        /// Kept in a field so the delegate passed to SetStatusListener stays reachable for the
        /// form's lifetime; a delegate handed out only as a function pointer could otherwise be
        /// collected.
        /// </summary>
        private StatusListenerDelegate OnStatusChangeDelegate;
        /// <summary>
        /// WinForms modifier flags of the current hotkey, as captured by Hotkey_KeyDown and saved
        /// on close.
        /// </summary>
        private Keys HotkeyModifiers;
        /// <summary>
        /// Key of the current hotkey, limited to A–Z or F1–F24; Keys.None means no valid key was
        /// pressed.
        /// </summary>
        private Keys HotkeyKeyCode;
        /// <summary>
        /// Non-null only while a countdown is running; ButtonScaleDelayed_Click, HotKeyPressed and
        /// Tick use it to start, cancel or finish that countdown.
        /// </summary>
        private System.Threading.Timer TimerScaleDelayed;
        /// <summary>
        /// Seconds left on the countdown, counted down on the timer's thread-pool thread.
        /// </summary>
        private int TickCount;
        /// <summary>
        /// Whether the last toggle scaled; it decides whether the next toggle scales or unscales
        /// and keeps the button text in step.
        /// </summary>
        private bool Scaled = false;
        /// <summary>
        /// True when more than one argument was given: Init then runs in the constructor, Load
        /// fills controls from the Arg* fields, and settings are not saved on close.
        /// </summary>
        private bool Args;

        /// <summary>
        /// Takes the whole configuration at once; each Set* import below updates one of these
        /// parameters later. The bool values use the default P/Invoke marshalling as a 4-byte BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern bool Init(bool autoScaleFactor, int autoScaleType, float scaleFactor, int alignment, bool forceResize, bool useSmoothing, bool clipCursor, bool cursorSpeed, bool hideCursor, bool multiDisplay);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void UnInit();

        /// <summary>
        /// Called with IntPtr.Zero by HotKeyPressed and with the launched program's main window
        /// handle by the -path thread.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern bool Activate(IntPtr hwnd);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetAutoScaleFactor(bool autoScaleFactor);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetAutoScaleType(int autoScaleType);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetScaleFactor(float scaleFactor);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetAlignment(int alignment);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetForceResize(bool forceResize);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetUseSmoothing(bool useSmoothing);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetClipCursor(bool clipCursor);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetCursorSpeed(bool cursorSpeed);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetHideCursor(bool hideCursor);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetMultiDisplay(bool multiDisplay);

        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern IntPtr GetStatus();

        /// <summary>
        /// The callback is marshalled as a Cdecl function pointer; OnStatusChange is what the
        /// native side calls back.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Lossless.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetStatusListener([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)] StatusListenerDelegate callback);

        /// <summary>
        /// The status pointer is read as a null-terminated UTF-16 string in OnStatusChange.
        /// </summary>
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate void StatusListenerDelegate(IntPtr status);

        /// <summary>
        /// Starts a second copy of this executable through the shell with the "runas" verb, which
        /// asks Windows for elevation, then closes this one.
        /// </summary>
        private void RestartAsAdmin()
        {
            System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo();
            p.UseShellExecute = true;
            p.WorkingDirectory = Environment.CurrentDirectory;
            p.FileName = Application.ExecutablePath;
            p.Verb = "runas";

            // Process.Start throws when the elevation prompt is declined; the exception is
            // swallowed and this instance keeps running without elevation.
            try
            {
                System.Diagnostics.Process.Start(p);
                Close();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Values used when a switch is absent; scale 2.0, centre alignment, and clip cursor and
        /// cursor speed on match the defaults the designer gives the controls.
        /// </summary>
        private bool ArgAuto;
        private int ArgAutoType;
        private float ArgScaleFactor = 2.0f;
        private int ArgAlignment = 1;
        private bool ArgForceResolution;
        private bool ArgAntiAliasing;
        private bool ArgClipCursor = true;
        private bool ArgCursorSpeed = true;
        private bool ArgHideCursor = false;
        private bool ArgMultiDisplay;
        /// <summary>
        /// Handles -admin first, then, only with more than one argument, parses the switches, calls
        /// Init and optionally starts a program to scale. Without switches, initialisation waits
        /// for FormMain_Load.
        /// </summary>
        public FormMain(string[] args)
        {
            InitializeComponent();
            // Fixes the culture so float parsing and formatting on the UI thread use '.' as the
            // decimal separator; TextScale and the -scaleFactor switch both convert ',' to '.' to
            // rely on this.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            OnStatusChangeDelegate = OnStatusChange;

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].Equals("-admin"))
                {
                    RestartAsAdmin();
                }
            }

            // Once the elevated copy has started, this instance is closed, and it neither
            // initialises the core nor starts the -path program.
            if (IsDisposed)
            {
                return;
            }

            // A lone argument such as "-admin" does not switch to command-line mode; for example
            // "-path game.exe" is two arguments and does.
            if (args.Length > 1)
            {
                Args = true;

                string actionPath = null;
                string actionArgs = null;

                // Each switch takes the next argument as its value, and a later copy of a switch
                // overrides an earlier one. The value itself is also checked against the switch
                // names.
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "-path":
                            {
                                if (args.Length > i + 1)
                                {
                                    actionPath = args[i + 1];
                                }
                                break;
                            }
                        case "-args":
                            {
                                if (args.Length > i + 1)
                                {
                                    actionArgs = args[i + 1];
                                }
                                break;
                            }
                        case "-auto":
                            {
                                if (args.Length > i + 1)
                                {
                                    // bool.TryParse accepts "true" or "false" in any case; on any
                                    // other text it writes false into the field, replacing its
                                    // default.
                                    bool.TryParse(args[i + 1], out ArgAuto);
                                }
                                break;
                            }
                        case "-autoType":
                            {
                                if (args.Length > i + 1)
                                {
                                    string s = args[i + 1];
                                    // Unknown values leave ArgAutoType unchanged; the values map
                                    // to ComboAutoType's indices, 0 "Integer" and 1 "Nearest".
                                    if (s.Equals("integer"))
                                    {
                                        ArgAutoType = 0;
                                    }
                                    else if (s.Equals("nearest_neighbor"))
                                    {
                                        ArgAutoType = 1;
                                    }
                                }
                                break;
                            }
                        case "-scaleFactor":
                            {
                                if (args.Length > i + 1)
                                {
                                    // Commas become dots so "1,5" parses as 1.5 under en-US. On a
                                    // failed parse TryParse writes 0, replacing the 2.0 default.
                                    float.TryParse(args[i + 1].Replace(",", "."), out ArgScaleFactor);
                                }
                                break;
                            }
                        case "-alignment":
                            {
                                if (args.Length > i + 1)
                                {
                                    string s = args[i + 1];
                                    // The values map to ComboAlignment's indices 0 "Top", 1
                                    // "Center" and 2 "Bottom"; unknown text keeps the default 1.
                                    if (s.Equals("top"))
                                    {
                                        ArgAlignment = 0;
                                    }
                                    else if (s.Equals("center"))
                                    {
                                        ArgAlignment = 1;
                                    }
                                    else if (s.Equals("bottom"))
                                    {
                                        ArgAlignment = 2;
                                    }
                                }
                                break;
                            }
                        case "-forceResize":
                            {
                                if (args.Length > i + 1)
                                {
                                    bool.TryParse(args[i + 1], out ArgForceResolution);
                                }
                                break;
                            }
                        case "-antiAliasing":
                            {
                                if (args.Length > i + 1)
                                {
                                    bool.TryParse(args[i + 1], out ArgAntiAliasing);
                                }
                                break;
                            }
                        case "-multiDisplay":
                            {
                                if (args.Length > i + 1)
                                {
                                    bool.TryParse(args[i + 1], out ArgMultiDisplay);
                                }
                                break;
                            }

                        case "-clipCursor":
                            {
                                if (args.Length > i + 1)
                                {
                                    // As with the other bool switches, an unparsable value writes
                                    // false, so "-clipCursor yes" turns clip cursor off.
                                    bool.TryParse(args[i + 1], out ArgClipCursor);
                                }
                                break;
                            }
                        case "-cursorSpeed":
                            {
                                if (args.Length > i + 1)
                                {
                                    bool.TryParse(args[i + 1], out ArgCursorSpeed);
                                }
                                break;
                            }
                        case "-hideCursor":
                            {
                                if (args.Length > i + 1)
                                {
                                    bool.TryParse(args[i + 1], out ArgHideCursor);
                                }
                                break;
                            }
                    }
                }

                // The core is initialised here, before the form loads; FormMain_Load then only
                // copies these values into the controls.
                Init(ArgAuto, ArgAutoType, ArgScaleFactor, ArgAlignment, ArgForceResolution, ArgAntiAliasing, ArgClipCursor, ArgCursorSpeed, ArgHideCursor, ArgMultiDisplay);

                // Starts minimised; when a -path program is given it is the window that gets
                // scaled.
                WindowState = FormWindowState.Minimized;

                if (actionPath != null)
                {
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                    if (actionArgs != null)
                    {
                        startInfo.Arguments = actionArgs;
                    }
                    startInfo.FileName = actionPath;

                    // Runs on its own thread because WaitForInputIdle, the polling loop and
                    // WaitForExit all block; every UI change is marshalled back with Invoke. It is
                    // a background thread, so closing the form ends the process even while the
                    // program still runs.
                    new Thread(() =>
                    {
                        System.Diagnostics.Process p;
                        // A path that cannot be started leaves this instance running, as a
                        // declined elevation prompt does.
                        try
                        {
                            p = System.Diagnostics.Process.Start(startInfo);
                        }
                        catch (Exception)
                        {
                            return;
                        }
                        // Throws for a program without a message loop, or one that has already
                        // exited; the polling below handles both.
                        try
                        {
                            p.WaitForInputIdle();
                        }
                        catch (InvalidOperationException)
                        {

                        }
                        // Read once immediately, since WaitForInputIdle may already have given the
                        // program time to create its window.
                        IntPtr hWnd = p.MainWindowHandle;

                        // Polls every 100 ms until the program shows a main window or exits.
                        // Refresh is needed because Process caches MainWindowHandle.
                        while (hWnd == IntPtr.Zero && !p.HasExited)
                        {
                            Thread.Sleep(100);
                            p.Refresh();
                            hWnd = p.MainWindowHandle;
                        }

                        // A program that exited without a main window is not scaled.
                        if (hWnd != IntPtr.Zero)
                        {
                            // Activate needs the UI thread here like every other call into the
                            // core from this form; Scaled is set so the button and hotkey next
                            // unscale.
                            this.Invoke(new MethodInvoker(delegate ()
                            {
                                ButtonScaleDelayed.Text = "Unscale";
                                ButtonScaleDelayed.Update();
                                Scaled = true;
                                Activate(hWnd);
                            }));
                        }

                        // Blocks until the program ends; closing the form then runs
                        // FormMain_FormClosing, which uninitialises the core and, since Args is
                        // true, saves nothing.
                        p.WaitForExit();
                        this.Invoke(new MethodInvoker(delegate ()
                        {
                            Close();
                        }));
                    }) { IsBackground = true }.Start();
                }
            }
        }

        /// <summary>
        /// Wires up the form once its handle exists: checks the OS, fills the combo boxes,
        /// registers the status listener, restores position and hotkey, then loads either saved
        /// settings or command-line values into the controls.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // Windows versions below 6.2 get an error dialog and the form closes.
            if (Environment.OSVersion.Version.Major < 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor < 2))
            {
                new FormError().ShowDialog();
                // FormClosing is subscribed only after this check, so closing here skips UnInit,
                // unhooking and saving settings.
                Close();
                return;
            }

            FormClosing += FormMain_FormClosing;
            // Assigning DataSource raises SelectedIndexChanged, which is why those handlers guard
            // against index -1 and a null SelectedValue.
            ComboAutoType.DataSource = new string[]
            {
               "Integer",
               "Nearest"
            };
            ComboAutoType.SelectedIndex = 0;
            // Index 0 is the string "Custom" and every other item is a boxed float, so casting
            // SelectedValue to float is only valid for indices 1 and above.
            ComboScale.DataSource = new object[]
            {
                "Custom",
                1f,
                1.5f,
                2f,
                3f,
                4f,
                5f,
                6f,
                7f,
                8f,
                9f,
                10f
            };
            // Index 3 selects 2f as the default preset.
            ComboScale.SelectedIndex = 3;
            ComboAlignment.DataSource = new string[]
            {
                "Top",
                "Center",
                "Bottom"
            };
            ComboAlignment.SelectedIndex = 1;

            // OnStatusChange then receives status text from the core and shows it in LabelStatus.
            SetStatusListener(OnStatusChangeDelegate);

            // Restored only when both coordinates are above zero, so a saved position at zero or
            // with a negative coordinate leaves the form centred.
            if (LosslessScaling.Properties.Settings.Default.WindowLocation.X > 0 && LosslessScaling.Properties.Settings.Default.WindowLocation.Y > 0)
            {
                // Manual, because Mono applies CenterScreen after Load and would move the form.
                StartPosition = FormStartPosition.Manual;
                Location = LosslessScaling.Properties.Settings.Default.WindowLocation;
            }

            mGlobalKeyboardHook = new GlobalKeyboardHook();
            mGlobalKeyboardHook.KeyPressed += new EventHandler<KeyPressedEventArgs>(HotKeyPressed);


            // With no saved hotkey, Ctrl+Alt+S is used; it goes through the same KeyDown/KeyUp
            // pair a user press would, which builds "Ctrl + Alt + S" and registers the hook.
            if (LosslessScaling.Properties.Settings.Default.ScaleHotkeyMods == Keys.None && LosslessScaling.Properties.Settings.Default.ScaleHotkeyKey == Keys.None)
            {
                Hotkey_KeyDown(null, new KeyEventArgs(Keys.S | Keys.Control | Keys.Alt));
                // Hotkey_KeyUp reads neither argument, so null is passed for both.
                Hotkey_KeyUp(null, null);
            }
            else
            {
                Hotkey_KeyDown(null, new KeyEventArgs(LosslessScaling.Properties.Settings.Default.ScaleHotkeyMods | LosslessScaling.Properties.Settings.Default.ScaleHotkeyKey));
                Hotkey_KeyUp(null, null);
            }

            if (!Args)
            {
                CheckAuto.Checked = LosslessScaling.Properties.Settings.Default.AutoScaleFactor;
                ComboAutoType.SelectedIndex = LosslessScaling.Properties.Settings.Default.AutoScaleTypeIndex;
                // Setting Checked or SelectedIndex raises the usual change handlers, so each
                // restored value is also pushed to the core through its Set* import.
                ComboScale.SelectedIndex = LosslessScaling.Properties.Settings.Default.ScaleFactorIndex;

                ComboAlignment.SelectedIndex = LosslessScaling.Properties.Settings.Default.AlignmentIndex;
                CheckForceResolution.Checked = LosslessScaling.Properties.Settings.Default.ForceResolution;
                CheckUseSmoothing.Checked = LosslessScaling.Properties.Settings.Default.AntiAliasing;
                CheckClipCursor.Checked = LosslessScaling.Properties.Settings.Default.ClipCursor;
                CheckCursorSpeed.Checked = LosslessScaling.Properties.Settings.Default.CursorSpeed;
                CheckHideCursor.Checked = LosslessScaling.Properties.Settings.Default.HideCursor;
                CheckMultiDisplay.Checked = LosslessScaling.Properties.Settings.Default.MultiDisplay;
                TextScale.Text = LosslessScaling.Properties.Settings.Default.ScaleFactorCustomValue;

                // For "Custom", Init gets a factor of 1 and the TextChanged call then parses the
                // saved text and sends it with SetScaleFactor; if the text doesn't parse, 1
                // remains.
                if (ComboScale.SelectedIndex == 0)
                {
                    Init(CheckAuto.Checked, ComboAutoType.SelectedIndex, 1, ComboAlignment.SelectedIndex, CheckForceResolution.Checked, CheckUseSmoothing.Checked, CheckClipCursor.Checked, CheckCursorSpeed.Checked, CheckHideCursor.Checked, CheckMultiDisplay.Checked);
                    TextScale_TextChanged(sender, e);
                }
                else
                {
                    Init(CheckAuto.Checked, ComboAutoType.SelectedIndex, (float)ComboScale.SelectedValue, ComboAlignment.SelectedIndex, CheckForceResolution.Checked, CheckUseSmoothing.Checked, CheckClipCursor.Checked, CheckCursorSpeed.Checked, CheckHideCursor.Checked, CheckMultiDisplay.Checked);
                }
            }
            else
            {
                CheckAuto.Checked = ArgAuto;
                ComboAutoType.SelectedIndex = ArgAutoType;
                // Command-line mode always uses the custom box: switching to index 0 shows
                // TextScale, and setting its text, for example "1.5", raises TextChanged, which
                // sends 1.5 with SetScaleFactor.
                ComboScale.SelectedIndex = 0;
                TextScale.Text = ArgScaleFactor.ToString();
                ComboAlignment.SelectedIndex = ArgAlignment;
                CheckForceResolution.Checked = ArgForceResolution;
                CheckUseSmoothing.Checked = ArgAntiAliasing;
                CheckClipCursor.Checked = ArgClipCursor;
                CheckCursorSpeed.Checked = ArgCursorSpeed;
                CheckHideCursor.Checked = ArgHideCursor;
                CheckMultiDisplay.Checked = ArgMultiDisplay;
            }

            ComboScale.Select();
        }

        /// <summary>
        /// Toggles scaling for the hotkey, the button and the countdown. Scaling cancels any
        /// pending countdown so it cannot fire a second toggle; both directions end in
        /// Activate(IntPtr.Zero).
        /// </summary>
        private void HotKeyPressed(object sender, KeyPressedEventArgs e)
        {
            if (Scaled)
            {
                ButtonScaleDelayed.Text = "Scale In 5 sec.";
                Scaled = false;
            }
            else
            {
                if (TimerScaleDelayed != null)
                {
                    TimerScaleDelayed.Dispose();
                    TimerScaleDelayed = null;
                }
                ButtonScaleDelayed.Text = "Unscale";
                ButtonScaleDelayed.Update();
                Scaled = true;
            }

            Activate(IntPtr.Zero);
        }

        /// <summary>
        /// Uninitialises the core and removes the global hook before the process exits.
        /// </summary>
        private void FormMain_FormClosing(object sender, EventArgs e)
        {
            UnInit();
            mGlobalKeyboardHook.Unhook();
            // Mono's NotifyIcon does not join the form's container, so it is disposed here rather
            // than left to a finalizer that fails once the display is closed.
            NotifyIcon.Dispose();

            // Only an interactive session writes settings, so command-line runs never overwrite
            // the user's saved choices.
            if (!Args)
            {
                /* Store values */
                LosslessScaling.Properties.Settings.Default.WindowLocation = Location;
                LosslessScaling.Properties.Settings.Default.ScaleHotkeyKey = HotkeyKeyCode;
                LosslessScaling.Properties.Settings.Default.ScaleHotkeyMods = HotkeyModifiers;
                LosslessScaling.Properties.Settings.Default.AutoScaleFactor = CheckAuto.Checked;
                LosslessScaling.Properties.Settings.Default.AutoScaleTypeIndex = ComboAutoType.SelectedIndex;
                LosslessScaling.Properties.Settings.Default.ScaleFactorIndex = ComboScale.SelectedIndex;
                LosslessScaling.Properties.Settings.Default.AlignmentIndex = ComboAlignment.SelectedIndex;
                LosslessScaling.Properties.Settings.Default.ScaleFactorCustomValue = TextScale.Text;
                LosslessScaling.Properties.Settings.Default.ForceResolution = CheckForceResolution.Checked;
                LosslessScaling.Properties.Settings.Default.AntiAliasing = CheckUseSmoothing.Checked;
                LosslessScaling.Properties.Settings.Default.ClipCursor = CheckClipCursor.Checked;
                LosslessScaling.Properties.Settings.Default.HideCursor = CheckHideCursor.Checked;
                LosslessScaling.Properties.Settings.Default.CursorSpeed = CheckCursorSpeed.Checked;
                LosslessScaling.Properties.Settings.Default.MultiDisplay = CheckMultiDisplay.Checked;
                LosslessScaling.Properties.Settings.Default.Save();
            }
        }

        private void OnStatusChange(IntPtr status)
        {
            // PtrToStringUni reads UTF-16 up to the terminating null and returns null for a zero
            // pointer; the label is left unchanged in that case.
            string v = System.Runtime.InteropServices.Marshal.PtrToStringUni(status);
            if (v != null)
            {
                LabelStatus.Text = v;
                // Update repaints the label at once instead of waiting for the next paint message.
                LabelStatus.Update();
            }
        }

        /// <summary>
        /// With Auto on, the auto type is sent and the manual scale factor, alignment and
        /// force-resize controls are disabled; turning Auto off reverses this. The auto flag is
        /// sent last in both cases.
        /// </summary>
        private void CheckAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (CheckAuto.Checked)
            {
                SetAutoScaleType(ComboAutoType.SelectedIndex);
                ComboAutoType.Enabled = true;
                LabelScaleFactor.Enabled = false;
                ComboScale.Enabled = false;
                TextScale.Enabled = false;
                LabelAlignment.Enabled = false;
                ComboAlignment.Enabled = false;
                CheckForceResolution.Enabled = false;
            }
            else
            {
                ComboAutoType.Enabled = false;
                LabelScaleFactor.Enabled = true;
                ComboScale.Enabled = true;
                TextScale.Enabled = true;
                LabelAlignment.Enabled = true;
                ComboAlignment.Enabled = true;
                CheckForceResolution.Enabled = true;
            }
            SetAutoScaleFactor(CheckAuto.Checked);
        }

        private void ComboAutoType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips index -1, which occurs while the DataSource is being bound.
            if (ComboAutoType.SelectedIndex >= 0)
            {
                SetAutoScaleType(ComboAutoType.SelectedIndex);
            }
        }

        private void ComboScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "Custom" shows the text box and sends its current value; a preset hides the box and
            // sends the preset, after the null check that covers binding.
            if (ComboScale.SelectedIndex == 0)
            {
                TextScale.Visible = true;
                TextScale_TextChanged(sender, e);
            }
            else
            {
                TextScale.Visible = false;
                if (ComboScale.SelectedValue != null)
                {
                    SetScaleFactor((float)ComboScale.SelectedValue);
                }
            }
        }

        private void ComboAlignment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ComboAlignment.SelectedIndex >= 0)
            {
                SetAlignment(ComboAlignment.SelectedIndex);
            }
        }

        /// <summary>
        /// Accepts digits, control characters such as backspace, and at most one decimal separator;
        /// setting Handled drops the keystroke. Pasted text is not filtered here; TextChanged
        /// validates it.
        /// </summary>
        private void TextScale_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != ',' && e.KeyChar != '.')
            {
                e.Handled = true;
            }

            // only allow one decimal point
            if (TextScale.Text.Contains(".") || TextScale.Text.Contains(","))
            {
                if (e.KeyChar == ',' || e.KeyChar == '.')
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Normalises commas to dots, then parses under the en-US culture; a valid value is sent
        /// with SetScaleFactor and an invalid one turns the box red and leaves the core's factor as
        /// it was.
        /// </summary>
        private void TextScale_TextChanged(object sender, EventArgs e)
        {
            if (TextScale.Text.Contains(","))
            {
                // Assigning Text raises this handler again, so the inner call parses the
                // normalised text and this call then parses the same text once more.
                TextScale.Text = TextScale.Text.Replace(",", ".");
                // Assigning Text resets the caret, so it is moved back to the end for continued
                // typing.
                TextScale.SelectionStart = TextScale.Text.Length;
                TextScale.SelectionLength = 0;
            }
            float realValue;
            if (float.TryParse(TextScale.Text, out realValue))
            {
                TextScale.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                TextScale.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
                SetScaleFactor(realValue);
            }
            else
            {
                TextScale.BackColor = System.Drawing.Color.FromArgb(176, 0, 32);
                TextScale.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            }
        }

        private void CheckForceResolution_CheckedChanged(object sender, EventArgs e)
        {
            SetForceResize(CheckForceResolution.Checked);
        }

        private void CheckUseSmoothing_CheckedChanged(object sender, EventArgs e)
        {
            SetUseSmoothing(CheckUseSmoothing.Checked);
        }

        private void CheckClipCursor_CheckedChanged(object sender, EventArgs e)
        {
            SetClipCursor(CheckClipCursor.Checked);
        }

        private void CheckCursorSpeed_CheckedChanged(object sender, EventArgs e)
        {
            SetCursorSpeed(CheckCursorSpeed.Checked);
        }

        private void CheckHideCursor_CheckedChanged(object sender, EventArgs e)
        {
            SetHideCursor(CheckHideCursor.Checked);
        }

        private void CheckMultiDisplay_CheckedChanged(object sender, EventArgs e)
        {
            SetMultiDisplay(CheckMultiDisplay.Checked);
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            new FormHelp().ShowDialog();
        }

        /// <summary>
        /// Captures a new hotkey from the read-only box. The hook is unhooked and both lists
        /// cleared so only one combination is ever registered; Hotkey_KeyUp registers it again if
        /// it is valid.
        /// </summary>
        private void Hotkey_KeyDown(object sender, KeyEventArgs e)
        {
            if (mGlobalKeyboardHook != null)
            {
                mGlobalKeyboardHook.Unhook();
                mGlobalKeyboardHook.HookedKeys.Clear();
                mGlobalKeyboardHook.HookedMods.Clear();
            }


            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            HotkeyModifiers = e.Modifiers;
            HotkeyKeyCode = Keys.None;

            if (e.Control)
            {
                sb.Append("Ctrl + ");
            }

            if (e.Alt)
            {
                sb.Append("Alt + ");
            }

            if (e.Shift)
            {
                sb.Append("Shift + ");
            }

            // Only A–Z and F1–F24 count as the key. Pressing Ctrl alone, or Ctrl+Shift+5, leaves
            // HotkeyKeyCode at None, so the box shows "Ctrl + " or "Ctrl + Shift + " until the key
            // is released.
            if ((e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) ||
                (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F24))
            {
                sb.Append(e.KeyCode.ToString());
                HotkeyKeyCode = e.KeyCode;
            }

            Hotkey.Text = sb.ToString();
        }

        private void Hotkey_KeyUp(object sender, KeyEventArgs e)
        {
            // Needs at least one modifier and a valid key; otherwise the box shows "None" and the
            // hook, unhooked by KeyDown, stays off.
            if (HotkeyModifiers == Keys.None || HotkeyKeyCode == Keys.None)
            {
                Hotkey.Text = "None";
                return;
            }

            // Converts the WinForms modifier flags to the app's own ModifierKeys flags that the
            // hook's HookedMods list holds.
            LosslessScalingApp.ModifierKeys mod = (LosslessScalingApp.ModifierKeys)0;
            if ((HotkeyModifiers & Keys.Control) > 0)
                mod |= LosslessScalingApp.ModifierKeys.Control;
            if ((HotkeyModifiers & Keys.Alt) > 0)
                mod |= LosslessScalingApp.ModifierKeys.Alt;
            if ((HotkeyModifiers & Keys.Shift) > 0)
                mod |= LosslessScalingApp.ModifierKeys.Shift;

            mGlobalKeyboardHook.HookedKeys.Add(HotkeyKeyCode);
            mGlobalKeyboardHook.HookedMods.Add(mod);
            mGlobalKeyboardHook.Hook();
            LabelScaleHotkey.Focus();
        }

        /// <summary>
        /// White marks the box as active while a hotkey is being captured; Leave restores the grey.
        /// </summary>
        private void Hotkey_Enter(object sender, EventArgs e)
        {
            Hotkey.BackColor = System.Drawing.Color.White;
        }

        private void Hotkey_Leave(object sender, EventArgs e)
        {
            Hotkey.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
        }

        /// <summary>
        /// While scaled, unscales at once through the hotkey path; otherwise starts a countdown
        /// unless one is already running, so repeated clicks during the countdown are ignored.
        /// </summary>
        private void ButtonScaleDelayed_Click(object sender, EventArgs e)
        {
            if (Scaled)
            {
                HotKeyPressed(null, null);
            }
            else
            {
                if (TimerScaleDelayed == null)
                {
                    TickCount = 5;
                    // Due time 0 and period 1000 ms: the first tick runs at once on a thread-pool
                    // thread. With TickCount 5, ticks at 0, 1, 2 and 3 s show 4, 3, 2 and 1, and
                    // the tick at 4 s reaches 0 and scales.
                    TimerScaleDelayed = new System.Threading.Timer(Tick, null, 0, 1000);
                }
            }
        }

        private void Tick(Object stateInfo)
        {
            --TickCount;
            if (TickCount > 0)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    // The label is built inside the invoked delegate, so it reads TickCount at the
                    // moment the UI thread runs it.
                    ButtonScaleDelayed.Text = "Scale In " + TickCount + " sec.";
                }));
            }
            else
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    // Disposed before scaling so HotKeyPressed finds no timer to cancel. Done on the
                    // UI thread, where a hotkey press may already have cancelled the countdown and
                    // scaled; then this tick does nothing.
                    if (TimerScaleDelayed != null)
                    {
                        TimerScaleDelayed.Dispose();
                        TimerScaleDelayed = null;
                        HotKeyPressed(null, null);
                    }
                }));
            }
        }

        /// <summary>
        /// Restoring to Normal raises Resize, which hides the tray icon.
        /// </summary>
        private void NotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Show();
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Minimising moves the app to the tray. The balloon tip is shown only once, because the
        /// flag is cleared and saved straight away.
        /// </summary>
        private void FormMain_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == this.WindowState)
            {
                NotifyIcon.Visible = true;
                this.Hide();

                if (LosslessScaling.Properties.Settings.Default.MinimizeTrayNotify)
                {
                    NotifyIcon.ShowBalloonTip(1000);
                    LosslessScaling.Properties.Settings.Default.MinimizeTrayNotify = false;
                    LosslessScaling.Properties.Settings.Default.Save();
                }
            }
            else if (FormWindowState.Normal == this.WindowState && NotifyIcon.Visible)
            {
                NotifyIcon.Visible = false;
                // Back from the tray. Mono hides the form again while showing it minimized, so it
                // is shown once the restore arrives; elsewhere it is visible already.
                Show();
            }
        }
    }

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // With -admin, FormMain closes itself in its constructor once the elevated copy has
            // started; a closed form is disposed and cannot be run.
            FormMain form = new FormMain(args);
            if (!form.IsDisposed)
            {
                Application.Run(form);
            }
        }
    }
}
