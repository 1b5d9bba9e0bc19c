using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using LosslessScalingApp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives FormMain as a user would: it starts the form as Main does, finds controls by name,
    /// presses global keys through user32's keybd_event and pumps the message loop. Each test
    /// starts from the default saved settings and closes what it opened.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        private const uint KEYEVENTF_KEYUP = 2;

        protected UiTest()
        {
            LosslessScaling.Properties.Settings.Default.Reset();
        }

        private readonly List<Form> mForms = new List<Form>();

        public void Dispose()
        {
            foreach (Form form in mForms)
            {
                form.Close();
                form.Dispose();
            }
            Pump(50);
        }

        protected FormMain Start(params string[] args)
        {
            FormMain form = new FormMain(args);
            mForms.Add(form);
            form.Show();
            Pump(200);
            return form;
        }

        protected static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        protected static string Status(Form form)
        {
            return Find<Label>(form, "LabelStatus").Text;
        }

        protected static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            while (watch.ElapsedMilliseconds < milliseconds);
        }

        /// <summary>
        /// Pumps until the condition holds or the time is up, and returns the condition.
        /// </summary>
        protected static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Pump(20);
            }
            return condition();
        }

        /// <summary>
        /// Holds the keys down in order, then lets them go in reverse, as a global key press.
        /// </summary>
        protected static void Press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                keybd_event((byte)key, 0, 0, UIntPtr.Zero);
            }
            for (int i = keys.Length - 1; i >= 0; i--)
            {
                keybd_event((byte)keys[i], 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
            }
            Pump(50);
        }

        /// <summary>
        /// Delivers a key-down and key-up to a focused control, as typing into it does.
        /// </summary>
        protected static void Type(Control control, Keys keyData)
        {
            control.Focus();
            Raise(control, "OnKeyDown", new KeyEventArgs(keyData));
            Raise(control, "OnKeyUp", new KeyEventArgs(keyData));
            Pump(50);
        }

        protected static void Raise(object target, string method, EventArgs e)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
            info.Invoke(target, new object[] { e });
        }
    }
}
