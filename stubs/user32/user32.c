/*
 * Stand-in for the part of user32.dll behind a low-level keyboard hook (Windows only).
 * SetWindowsHookExW installs a WH_KEYBOARD_LL procedure, keybd_event synthesizes a key as
 * Windows does: it records the key state that GetAsyncKeyState reads and calls the installed
 * procedures, newest first, with WM_KEYDOWN/WM_SYSKEYDOWN/WM_KEYUP/WM_SYSKEYUP and a
 * KBDLLHOOKSTRUCT. The procedure runs on the caller's thread, before keybd_event returns.
 */
#include <stdint.h>
#include <stddef.h>

typedef int BOOL;
typedef intptr_t LRESULT;
typedef LRESULT (*HOOKPROC)(int code, uintptr_t wParam, intptr_t lParam);

#define WH_KEYBOARD_LL 13
#define HC_ACTION 0
#define WM_KEYDOWN 0x0100
#define WM_KEYUP 0x0101
#define WM_SYSKEYDOWN 0x0104
#define WM_SYSKEYUP 0x0105
#define KEYEVENTF_KEYUP 0x0002
#define LLKHF_ALTDOWN 0x20
#define LLKHF_UP 0x80
#define VK_SHIFT 0x10
#define VK_CONTROL 0x11
#define VK_MENU 0x12
#define MAX_HOOKS 16

typedef struct
{
    uint32_t vkCode;
    uint32_t scanCode;
    uint32_t flags;
    uint32_t time;
    uintptr_t dwExtraInfo;
} KBDLLHOOKSTRUCT;

/* Installed procedures, oldest first; handles are never reused. */
static HOOKPROC hooks[MAX_HOOKS];
static intptr_t handles[MAX_HOOKS];
static int hookCount;
static intptr_t lastHandle;
static BOOL keyDown[256];
static uint32_t tickCount;

void *SetWindowsHookExW(int idHook, HOOKPROC lpfn, void *hmod, uint32_t dwThreadId)
{
    (void)hmod;
    (void)dwThreadId;
    if (idHook != WH_KEYBOARD_LL || lpfn == NULL || hookCount == MAX_HOOKS)
        return NULL;
    hooks[hookCount] = lpfn;
    handles[hookCount] = ++lastHandle;
    hookCount++;
    return (void *)lastHandle;
}

static int indexOf(void *hhk)
{
    for (int i = 0; i < hookCount; i++)
    {
        if (handles[i] == (intptr_t)hhk)
            return i;
    }
    return -1;
}

BOOL UnhookWindowsHookEx(void *hhk)
{
    int i = indexOf(hhk);
    if (i < 0)
        return 0;
    for (hookCount--; i < hookCount; i++)
    {
        hooks[i] = hooks[i + 1];
        handles[i] = handles[i + 1];
    }
    return 1;
}

/* Calls the next older procedure after hhk; past the oldest the key goes on unhandled. */
LRESULT CallNextHookEx(void *hhk, int code, uintptr_t wParam, intptr_t lParam)
{
    int i = indexOf(hhk);
    if (i <= 0)
        return 0;
    return hooks[i - 1](code, wParam, lParam);
}

/* The generic modifier codes also answer for their left (0xA0..) and right (0xA1..) keys. */
static BOOL isDown(int vKey)
{
    if (vKey == VK_SHIFT)
        return keyDown[VK_SHIFT] || keyDown[0xA0] || keyDown[0xA1];
    if (vKey == VK_CONTROL)
        return keyDown[VK_CONTROL] || keyDown[0xA2] || keyDown[0xA3];
    if (vKey == VK_MENU)
        return keyDown[VK_MENU] || keyDown[0xA4] || keyDown[0xA5];
    return keyDown[vKey & 0xFF];
}

short GetAsyncKeyState(int vKey)
{
    return isDown(vKey) ? (short)0x8000 : 0;
}

void keybd_event(uint8_t bVk, uint8_t bScan, uint32_t dwFlags, uintptr_t dwExtraInfo)
{
    BOOL up = (dwFlags & KEYEVENTF_KEYUP) != 0;
    keyDown[bVk] = !up;

    /* With Alt held (and for Alt itself) Windows reports the system key messages. */
    BOOL alt = isDown(VK_MENU) || bVk == VK_MENU || bVk == 0xA4 || bVk == 0xA5;
    KBDLLHOOKSTRUCT info = { bVk, bScan, (alt ? LLKHF_ALTDOWN : 0) | (up ? LLKHF_UP : 0), ++tickCount, dwExtraInfo };
    uintptr_t message = up ? (alt ? WM_SYSKEYUP : WM_KEYUP) : (alt ? WM_SYSKEYDOWN : WM_KEYDOWN);

    if (hookCount > 0)
        hooks[hookCount - 1](HC_ACTION, message, (intptr_t)&info);
}
