using System;
using System.Drawing;
using System.Windows.Forms;
using LosslessScalingApp;
using Xunit;
using Settings = LosslessScaling.Properties.Settings;

namespace Tests
{
    /// <summary>
    /// The rules the jobs rest on: argument parsing, the -path program's failed start and exit,
    /// custom factor validation and hotkey recording.
    /// </summary>
    public class RuleTests : UiTest
    {
        [Fact]
        public void UnknownArgumentValuesKeepDefaultsAndBadFactorBecomesZero()
        {
            FormMain form = Start("-alignment", "left", "-autoType", "bogus", "-scaleFactor", "x", "-unknown");

            Assert.Equal("Center", Find<ComboBox>(form, "ComboAlignment").Text);
            Assert.Equal("Integer", Find<ComboBox>(form, "ComboAutoType").Text);
            Assert.Equal("0", Find<TextBox>(form, "TextScale").Text);
            Assert.True(Find<CheckBox>(form, "CheckClipCursor").Checked);
        }

        [Fact]
        public void PathThatCannotStartKeepsRunningAndProgramExitCloses()
        {
            FormMain form = Start("-path", "/nonexistent/program", "-scaleFactor", "3");
            Pump(300);
            Assert.False(form.IsDisposed);
            form.Close();

            form = Start("-path", "/bin/true", "-scaleFactor", "3");
            Assert.True(WaitFor(() => form.IsDisposed, 3000));
        }

        [Fact]
        public void CustomFactorAcceptsCommaAndRejectsInvalidText()
        {
            FormMain form = Start();
            FormMain.Activate(IntPtr.Zero);
            Find<ComboBox>(form, "ComboScale").SelectedIndex = 0;
            TextBox text = Find<TextBox>(form, "TextScale");
            Assert.True(text.Visible);

            text.Text = "1,25";
            Assert.Equal("1.25", text.Text);
            Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), text.BackColor.ToArgb());
            Assert.StartsWith("Status: Scaling 1.25x, ", Status(form));

            foreach (string invalid in new[] { "", "." })
            {
                text.Text = invalid;
                Assert.Equal(Color.FromArgb(176, 0, 32).ToArgb(), text.BackColor.ToArgb());
                Assert.StartsWith("Status: Scaling 1.25x, ", Status(form));
            }

            // Typing lets through digits and one separator only.
            text.Text = "1.5";
            KeyPressEventArgs letter = new KeyPressEventArgs('a');
            KeyPressEventArgs separator = new KeyPressEventArgs(',');
            KeyPressEventArgs digit = new KeyPressEventArgs('7');
            Raise(text, "OnKeyPress", letter);
            Raise(text, "OnKeyPress", separator);
            Raise(text, "OnKeyPress", digit);
            Assert.True(letter.Handled);
            Assert.True(separator.Handled);
            Assert.False(digit.Handled);
        }

        [Fact]
        public void HotkeyNeedsModifierAndLetterOrFunctionKey()
        {
            FormMain form = Start();
            TextBox hotkey = Find<TextBox>(form, "Hotkey");

            foreach (Keys combination in new[] { Keys.K, Keys.Control | Keys.ControlKey, Keys.Control | Keys.D1 })
            {
                Type(hotkey, combination);
                Assert.Equal("None", hotkey.Text);
            }
            Press(Keys.K);
            Press(Keys.ControlKey, Keys.D1);
            Press(Keys.ControlKey, Keys.Menu, Keys.S);
            Assert.Equal("Status: Idle", Status(form));
        }

        [Fact]
        public void SavedModifiersWithoutKeyStartWithNoHotkey()
        {
            Settings.Default.ScaleHotkeyMods = Keys.Control;
            FormMain form = Start();

            Assert.Equal("None", Find<TextBox>(form, "Hotkey").Text);
            Press(Keys.ControlKey, Keys.Menu, Keys.S);
            Assert.Equal("Status: Idle", Status(form));
        }
    }
}
