using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LosslessScalingApp;
using Xunit;
using Settings = LosslessScaling.Properties.Settings;

namespace Tests
{
    /// <summary>
    /// One test per job of the WinForms program, through FormMain as Main creates it.
    /// </summary>
    public class FormMainTests : UiTest
    {
        private const string Defaults = "force resize off, anti-aliasing off, clip cursor on, cursor speed on, hide cursor off, multi-display off";

        [Fact]
        public void W1_StartShowsDefaultsAndInitialisesCore()
        {
            FormMain form = Start();

            Assert.Equal("Ctrl + Alt + S", Find<TextBox>(form, "Hotkey").Text);
            Assert.Equal("2", Find<ComboBox>(form, "ComboScale").Text);
            Assert.Equal("Center", Find<ComboBox>(form, "ComboAlignment").Text);
            Assert.True(Find<CheckBox>(form, "CheckClipCursor").Checked);
            Assert.True(Find<CheckBox>(form, "CheckCursorSpeed").Checked);
            Assert.False(Find<CheckBox>(form, "CheckAuto").Checked);
            Assert.Equal("Status: Idle", Status(form));

            FormMain.Activate(IntPtr.Zero);
            Assert.Equal("Status: Scaling 2x, Center, " + Defaults, Status(form));
        }

        [Fact]
        public void W2_CountdownScalesThenUnscaleUnscales()
        {
            FormMain form = Start();
            Button button = Find<Button>(form, "ButtonScaleDelayed");

            button.PerformClick();
            Assert.True(WaitFor(() => button.Text == "Scale In 3 sec.", 3000));
            Assert.Equal("Status: Idle", Status(form));
            Assert.True(WaitFor(() => button.Text == "Unscale", 4000));
            Assert.StartsWith("Status: Scaling", Status(form));

            button.PerformClick();
            Assert.Equal("Scale In 5 sec.", button.Text);
            Assert.Equal("Status: Idle", Status(form));
        }

        [Fact]
        public void W3_HotkeyTogglesAndCancelsCountdown()
        {
            FormMain form = Start();
            Button button = Find<Button>(form, "ButtonScaleDelayed");

            button.PerformClick();
            Assert.True(WaitFor(() => button.Text == "Scale In 4 sec.", 2000));
            Press(Keys.ControlKey, Keys.Menu, Keys.S);
            Assert.Equal("Unscale", button.Text);
            Assert.StartsWith("Status: Scaling", Status(form));

            // The cancelled countdown must not toggle scaling off again.
            Pump(5500);
            Assert.Equal("Unscale", button.Text);
            Assert.StartsWith("Status: Scaling", Status(form));

            Press(Keys.ControlKey, Keys.Menu, Keys.S);
            Assert.Equal("Scale In 5 sec.", button.Text);
            Assert.Equal("Status: Idle", Status(form));
        }

        [Fact]
        public void W4_RecordedHotkeyReplacesTheOldOne()
        {
            FormMain form = Start();
            TextBox hotkey = Find<TextBox>(form, "Hotkey");

            Type(hotkey, Keys.Control | Keys.Shift | Keys.F7);
            Assert.Equal("Ctrl + Shift + F7", hotkey.Text);

            Press(Keys.ControlKey, Keys.Menu, Keys.S);
            Assert.Equal("Status: Idle", Status(form));
            // Exactly the recorded modifiers: Ctrl + Alt + Shift + F7 is another combination.
            Press(Keys.ControlKey, Keys.Menu, Keys.ShiftKey, Keys.F7);
            Assert.Equal("Status: Idle", Status(form));
            Press(Keys.ControlKey, Keys.ShiftKey, Keys.F7);
            Assert.StartsWith("Status: Scaling", Status(form));
        }

        [Fact]
        public void W5_EveryOptionReachesTheCore()
        {
            FormMain form = Start();
            FormMain.Activate(IntPtr.Zero);

            CheckBox auto = Find<CheckBox>(form, "CheckAuto");
            auto.Checked = true;
            Assert.StartsWith("Status: Scaling auto (Integer), ", Status(form));
            Assert.False(Find<ComboBox>(form, "ComboScale").Enabled);
            Assert.False(Find<ComboBox>(form, "ComboAlignment").Enabled);
            Assert.False(Find<CheckBox>(form, "CheckForceResolution").Enabled);
            Find<ComboBox>(form, "ComboAutoType").SelectedIndex = 1;
            Assert.StartsWith("Status: Scaling auto (Nearest), ", Status(form));
            auto.Checked = false;
            Assert.True(Find<ComboBox>(form, "ComboScale").Enabled);

            Find<ComboBox>(form, "ComboScale").SelectedIndex = 2;
            Assert.StartsWith("Status: Scaling 1.5x, Center, ", Status(form));
            Find<ComboBox>(form, "ComboScale").SelectedIndex = 0;
            Find<TextBox>(form, "TextScale").Text = "3.25";
            Assert.StartsWith("Status: Scaling 3.25x, Center, ", Status(form));
            Find<ComboBox>(form, "ComboAlignment").SelectedIndex = 2;
            Assert.StartsWith("Status: Scaling 3.25x, Bottom, ", Status(form));

            foreach (string name in new[] { "CheckForceResolution", "CheckUseSmoothing", "CheckClipCursor", "CheckCursorSpeed", "CheckHideCursor", "CheckMultiDisplay" })
            {
                CheckBox box = Find<CheckBox>(form, name);
                box.Checked = !box.Checked;
            }
            Assert.Equal("Status: Scaling 3.25x, Bottom, force resize on, anti-aliasing on, clip cursor off, cursor speed off, hide cursor on, multi-display on", Status(form));
        }

        [Fact]
        public void W6_StatusLabelFollowsTheCore()
        {
            FormMain form = Start();

            FormMain.Activate(IntPtr.Zero);
            Assert.StartsWith("Status: Scaling", Status(form));
            FormMain.Activate(IntPtr.Zero);
            Assert.Equal("Status: Idle", Status(form));
        }

        [Fact]
        public void W7_ArgumentModeUsesArgumentsAndLeavesSavedSettings()
        {
            Settings.Default.AlignmentIndex = 2;
            Settings.Default.HideCursor = true;
            Settings.Default.Save();

            FormMain form = Start("-scaleFactor", "1,5", "-alignment", "top", "-antiAliasing", "true", "-clipCursor", "false");

            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            Assert.Equal("Custom", Find<ComboBox>(form, "ComboScale").Text);
            Assert.Equal("1.5", Find<TextBox>(form, "TextScale").Text);
            Assert.Equal("Top", Find<ComboBox>(form, "ComboAlignment").Text);
            Assert.False(Find<CheckBox>(form, "CheckHideCursor").Checked);
            FormMain.Activate(IntPtr.Zero);
            Assert.Equal("Status: Scaling 1.5x, Top, force resize off, anti-aliasing on, clip cursor off, cursor speed on, hide cursor off, multi-display off", Status(form));

            form.Close();
            Settings.Default.Reload();
            Assert.Equal(2, Settings.Default.AlignmentIndex);
            Assert.Equal(3, Settings.Default.ScaleFactorIndex);
            Assert.True(Settings.Default.ClipCursor);
        }

        [Fact]
        public void W9_MinimizeHidesToTrayAndNotifiesOnce()
        {
            FormMain form = Start();
            NotifyIcon icon = (NotifyIcon)typeof(FormMain).GetField("NotifyIcon", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            int balloons = 0;
            icon.BalloonTipShown += delegate { balloons++; };

            for (int i = 0; i < 2; i++)
            {
                form.WindowState = FormWindowState.Minimized;
                Assert.True(WaitFor(() => !form.Visible, 2000));
                Assert.True(icon.Visible);

                Raise(icon, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.True(WaitFor(() => form.Visible && form.WindowState == FormWindowState.Normal, 2000));
            }
            Assert.Equal(1, balloons);
            Settings.Default.Reload();
            Assert.False(Settings.Default.MinimizeTrayNotify);
        }

        [Fact]
        public void W10_ReadMeOpensHelp()
        {
            FormMain form = Start();
            string opened = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form help = Application.OpenForms["FormHelp"];
                if (help != null)
                {
                    timer.Stop();
                    opened = help.Text;
                    help.Close();
                }
            };
            timer.Start();

            Find<Button>(form, "ButtonHelp").PerformClick();
            timer.Dispose();
            Assert.Equal("Read me", opened);
        }

        [Fact]
        public void W11_CloseSavesAndNextStartRestores()
        {
            FormMain form = Start();
            Type(Find<TextBox>(form, "Hotkey"), Keys.Alt | Keys.Q);
            Find<CheckBox>(form, "CheckAuto").Checked = true;
            Find<ComboBox>(form, "ComboAutoType").SelectedIndex = 1;
            Find<ComboBox>(form, "ComboScale").SelectedIndex = 0;
            Find<TextBox>(form, "TextScale").Text = "2.5";
            Find<ComboBox>(form, "ComboAlignment").SelectedIndex = 0;
            Find<CheckBox>(form, "CheckHideCursor").Checked = true;
            Find<CheckBox>(form, "CheckClipCursor").Checked = false;
            form.Location = new Point(123, 45);
            form.Close();

            Settings.Default.Reload();
            form = Start();
            Assert.Equal("Alt + Q", Find<TextBox>(form, "Hotkey").Text);
            Assert.True(Find<CheckBox>(form, "CheckAuto").Checked);
            Assert.Equal("Nearest", Find<ComboBox>(form, "ComboAutoType").Text);
            Assert.Equal("Custom", Find<ComboBox>(form, "ComboScale").Text);
            Assert.Equal("2.5", Find<TextBox>(form, "TextScale").Text);
            Assert.Equal("Top", Find<ComboBox>(form, "ComboAlignment").Text);
            Assert.True(Find<CheckBox>(form, "CheckHideCursor").Checked);
            Assert.False(Find<CheckBox>(form, "CheckClipCursor").Checked);
            Assert.Equal(new Point(123, 45), form.Location);

            Press(Keys.Menu, Keys.Q);
            Assert.Equal("Status: Scaling auto (Nearest), force resize off, anti-aliasing off, clip cursor off, cursor speed on, hide cursor on, multi-display off", Status(form));
        }
    }
}
