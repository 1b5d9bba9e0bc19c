using System;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace UI
{
    /// <summary>
    /// A system-wide hotkey through a low-level keyboard hook (WH_KEYBOARD_LL): a key-down of the
    /// key while exactly the given modifiers are held calls the action, on the thread that
    /// created the hook. Dispose removes the hook; disposing again does nothing.
    /// </summary>
    public class GlobalKeyboardHook : IDisposable
    {
        private const int WH_KEYBOARD_LL = 13;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int VK_SHIFT = 0x10;
        private const int VK_CONTROL = 0x11;
        private const int VK_MENU = 0x12;
        private const int VK_LWIN = 0x5B;
        private const int VK_RWIN = 0x5C;

        private delegate nint LowLevelKeyboardProc(int code, nint wParam, nint lParam);

        [DllImport("user32.dll")]
        private static extern nint SetWindowsHookEx(int idHook, LowLevelKeyboardProc callback, nint hInstance, uint threadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(nint hook);

        [DllImport("user32.dll")]
        private static extern nint CallNextHookEx(nint hook, int code, nint wParam, nint lParam);

        [DllImport("user32.dll")]
        private static extern short GetAsyncKeyState(int vKey);

        private readonly ModifierKeys Modifiers;
        private readonly int VirtualKey;
        private readonly Action<GlobalKeyboardHook> OnPressed;
        /// <summary>
        /// Held in a field so the delegate handed to user32 stays reachable while hooked.
        /// </summary>
        private readonly LowLevelKeyboardProc HookProc;
        private nint Hook;

        public GlobalKeyboardHook(ModifierKeys modifiers, Key key, Action<GlobalKeyboardHook> onPressed)
        {
            Modifiers = modifiers;
            VirtualKey = KeyInterop.VirtualKeyFromKey(key);
            OnPressed = onPressed;
            HookProc = Callback;
            Hook = SetWindowsHookEx(WH_KEYBOARD_LL, HookProc, Marshal.GetHINSTANCE(typeof(GlobalKeyboardHook).Module), 0);
        }

        private static bool IsDown(int vKey)
        {
            return (GetAsyncKeyState(vKey) & 0x8000) != 0;
        }

        private nint Callback(int code, nint wParam, nint lParam)
        {
            // With Alt held, Windows reports a key-down as WM_SYSKEYDOWN. vkCode is the first
            // field of KBDLLHOOKSTRUCT.
            if (code >= 0 && (wParam == WM_KEYDOWN || wParam == WM_SYSKEYDOWN) && Marshal.ReadInt32(lParam) == VirtualKey)
            {
                ModifierKeys held = ModifierKeys.None;
                if (IsDown(VK_CONTROL)) held |= ModifierKeys.Control;
                if (IsDown(VK_MENU)) held |= ModifierKeys.Alt;
                if (IsDown(VK_SHIFT)) held |= ModifierKeys.Shift;
                if (IsDown(VK_LWIN) || IsDown(VK_RWIN)) held |= ModifierKeys.Windows;

                if (held == Modifiers) OnPressed(this);
            }
            return CallNextHookEx(Hook, code, wParam, lParam);
        }

        public void Dispose()
        {
            if (Hook != 0)
            {
                UnhookWindowsHookEx(Hook);
                Hook = 0;
            }
        }
    }
}
