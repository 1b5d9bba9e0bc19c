using System;
using System.Linq;
using System.Threading;
using System.Windows;

namespace UI
{
    public partial class App : Application
    {
        /// <summary>
        /// Held for the life of the process, so a second start finds it taken.
        /// </summary>
        private Mutex SingleInstance;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            SingleInstance = new Mutex(true, "LosslessScaling", out bool createdNew);
            if (!createdNew && !WaitForExitingInstance())
            {
                // Another instance runs: its MainWindow shows itself on WM_SHOW_LS, and this one
                // exits.
                WinApi.PostMessage(WinApi.HWND_BROADCAST, WinApi.WM_SHOW_LS, 0, 0);
                Shutdown();
                return;
            }

            // The window shows itself, unless it restarts the program first.
            new MainWindow(e.Args.Contains("-StartMinimized"));
        }

        /// <summary>
        /// A restart (as administrator, or for a new GPU preference) starts this process while
        /// the old one is still closing, so the mutex is waited for briefly.
        /// </summary>
        private bool WaitForExitingInstance()
        {
            try
            {
                return SingleInstance.WaitOne(TimeSpan.FromSeconds(2));
            }
            catch (AbandonedMutexException)
            {
                return true;
            }
        }
    }
}
