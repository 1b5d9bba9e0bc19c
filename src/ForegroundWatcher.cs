using System;
using System.Runtime.InteropServices;

namespace UI
{
    /// <summary>
    /// Calls the action with the new foreground window each time it changes, through a WinEvent
    /// hook (EVENT_SYSTEM_FOREGROUND). The action runs on the thread that created the watcher,
    /// from its message loop. Dispose removes the hook.
    /// </summary>
    public class ForegroundWatcher : IDisposable
    {
        private const uint EVENT_SYSTEM_FOREGROUND = 0x0003;
        private const uint WINEVENT_OUTOFCONTEXT = 0x0000;

        private delegate void WinEventProc(nint hWinEventHook, uint eventType, nint hwnd, int idObject, int idChild, uint eventThread, uint eventTime);

        [DllImport("user32.dll")]
        private static extern nint SetWinEventHook(uint eventMin, uint eventMax, nint hmodWinEventProc, WinEventProc callback, uint idProcess, uint idThread, uint flags);

        [DllImport("user32.dll")]
        private static extern bool UnhookWinEvent(nint hWinEventHook);

        private readonly Action<nint> OnForegroundChanged;
        /// <summary>
        /// Held in a field so the delegate handed to user32 stays reachable while hooked.
        /// </summary>
        private readonly WinEventProc HookProc;
        private nint Hook;

        public ForegroundWatcher(Action<nint> onForegroundChanged)
        {
            OnForegroundChanged = onForegroundChanged;
            HookProc = Callback;
            Hook = SetWinEventHook(EVENT_SYSTEM_FOREGROUND, EVENT_SYSTEM_FOREGROUND, 0, HookProc, 0, 0, WINEVENT_OUTOFCONTEXT);
        }

        private void Callback(nint hWinEventHook, uint eventType, nint hwnd, int idObject, int idChild, uint eventThread, uint eventTime)
        {
            OnForegroundChanged(hwnd);
        }

        public void Dispose()
        {
            if (Hook != 0)
            {
                UnhookWinEvent(Hook);
                Hook = 0;
            }
        }
    }
}
