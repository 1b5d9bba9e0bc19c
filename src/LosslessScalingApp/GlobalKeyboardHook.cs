using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LosslessScalingApp
{
    /// <summary>
    /// Modifier flags of a hotkey, matched exactly against the modifiers held at key-down.
    /// </summary>
    [Flags]
    public enum ModifierKeys
    {
        Alt = 1,
        Control = 2,
        Shift = 4
    }

    public class KeyPressedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A system-wide hotkey through a low-level keyboard hook (WH_KEYBOARD_LL). HookedKeys[i]
    /// goes with HookedMods[i]; a key-down of a hooked key while exactly those modifiers are
    /// held raises KeyPressed. The hook procedure runs on the thread that called Hook.
    /// </summary>
    public class GlobalKeyboardHook
    {
        private const int WH_KEYBOARD_LL = 13;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int VK_SHIFT = 0x10;
        private const int VK_CONTROL = 0x11;
        private const int VK_MENU = 0x12;

        private delegate IntPtr KeyboardHookProc(int code, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookExW(int idHook, KeyboardHookProc callback, IntPtr hInstance, uint threadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hInstance);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern short GetAsyncKeyState(int vKey);

        public List<Keys> HookedKeys = new List<Keys>();
        public List<ModifierKeys> HookedMods = new List<ModifierKeys>();
        public event EventHandler<KeyPressedEventArgs> KeyPressed;

        private IntPtr mHook = IntPtr.Zero;
        /// <summary>
        /// Held in a field so the delegate handed to user32 stays reachable while hooked.
        /// </summary>
        private readonly KeyboardHookProc mHookProc;

        public GlobalKeyboardHook()
        {
            mHookProc = HookProc;
        }

        public void Hook()
        {
            if (mHook == IntPtr.Zero)
            {
                mHook = SetWindowsHookExW(WH_KEYBOARD_LL, mHookProc, Marshal.GetHINSTANCE(typeof(GlobalKeyboardHook).Module), 0);
            }
        }

        public void Unhook()
        {
            if (mHook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(mHook);
                mHook = IntPtr.Zero;
            }
        }

        private static bool IsDown(int vKey)
        {
            return (GetAsyncKeyState(vKey) & 0x8000) != 0;
        }

        private IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam)
        {
            // With Alt held, Windows reports a key-down as WM_SYSKEYDOWN.
            if (code >= 0 && (wParam.ToInt32() == WM_KEYDOWN || wParam.ToInt32() == WM_SYSKEYDOWN))
            {
                // vkCode is the first field of KBDLLHOOKSTRUCT.
                Keys key = (Keys)Marshal.ReadInt32(lParam);

                ModifierKeys mods = 0;
                if (IsDown(VK_CONTROL))
                    mods |= ModifierKeys.Control;
                if (IsDown(VK_MENU))
                    mods |= ModifierKeys.Alt;
                if (IsDown(VK_SHIFT))
                    mods |= ModifierKeys.Shift;

                for (int i = 0; i < HookedKeys.Count; i++)
                {
                    if (HookedKeys[i] == key && HookedMods[i] == mods)
                    {
                        KeyPressed?.Invoke(this, new KeyPressedEventArgs());
                    }
                }
            }
            return CallNextHookEx(mHook, code, wParam, lParam);
        }
    }
}
