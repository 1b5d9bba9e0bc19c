using System.Runtime.InteropServices;
using System.Text;

namespace UI
{
    /// <summary>
    /// The user32 calls the program makes itself.
    /// </summary>
    public static class WinApi
    {
        public const nint HWND_BROADCAST = 0xffff;

        /// <summary>
        /// Registered by name, so every instance in the session gets the same number. A second
        /// start broadcasts it to bring the running instance's window back.
        /// </summary>
        public static readonly int WM_SHOW_LS = (int)RegisterWindowMessage("WM_SHOW_LS");

        [DllImport("user32.dll")]
        public static extern nint GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(nint hWnd, out uint processId);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(nint hWnd, int msg, nint wParam, nint lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern uint RegisterWindowMessage(string message);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(nint hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll")]
        private static extern int GetWindowTextLength(nint hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(nint hWnd, StringBuilder className, int maxCount);

        public static string GetWindowTitle(nint hWnd)
        {
            StringBuilder title = new StringBuilder(GetWindowTextLength(hWnd) + 1);
            GetWindowText(hWnd, title, title.Capacity);
            return title.ToString();
        }

        /// <summary>
        /// Class names are at most 256 characters long.
        /// </summary>
        public static string GetWindowClass(nint hWnd)
        {
            StringBuilder className = new StringBuilder(257);
            GetClassName(hWnd, className, className.Capacity);
            return className.ToString();
        }
    }
}
