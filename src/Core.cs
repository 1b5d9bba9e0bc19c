using System.Runtime.InteropServices;

namespace UI
{
    /// <summary>
    /// The binding to the native scaling core, Lossless.dll. Every export uses Cdecl; bool is
    /// marshalled as the default 4-byte Win32 BOOL.
    /// </summary>
    public static class Core
    {
        /// <summary>
        /// Status 0 is idle, 1 temporarily inactive and 2 active; a positive error code ends
        /// scaling.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void StatusListenerDelegate(int status, nint hwnd, int inputWidth, int inputHeight, int outputWidth, int outputHeight, bool resized, float scaleFactor, int errorCode);

        /// <summary>
        /// The caller keeps the delegate reachable for as long as the core may call it.
        /// </summary>
        [DllImport("Lossless.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Init(StatusListenerDelegate statusListener);

        [DllImport("Lossless.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void UnInit();

        /// <summary>
        /// Toggles scaling of the given window, or of the foreground window when hwnd is zero.
        /// </summary>
        [DllImport("Lossless.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Activate(nint hwnd);

        [DllImport("Lossless.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ApplySettings(int scalingMode, int scalingFitMode, int scalingType, int scalingTypeSetting, float scaleFactor, bool resizeBeforeScaling, int sharpness, bool vrs,
            int frameGeneration, int lsfgSize, int lsfgMode, float lsfg3Multiplier, float lsfg3Target, int lsfgFlowScale,
            bool clipCursor, bool adjustCursorSpeed, bool hideCursor, bool scaleCursor, int syncMode, int maxFrameLatency, bool gsyncSupport, bool hdrSupport,
            int captureApi, int queueTarget, bool drawFps, int preferredGpuId, int outputDisplayId,
            int cropLeft, int cropTop, int cropRight, int cropBottom, bool multiDisplayMode, bool setupPhase);

        /// <summary>
        /// Writes the Windows graphics preference for this program; true when it changed, which
        /// takes a restart to apply.
        /// </summary>
        [DllImport("Lossless.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetWindowsSettings(int gpuPreference);

        [DllImport("Lossless.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsWindowsBuildAtLeast(int build);

        /// <summary>
        /// The foreground window as the core sees it, past its own scaling window.
        /// </summary>
        [DllImport("Lossless.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern nint GetForegroundWindowEx();

        [DllImport("Lossless.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern double GetDwmRefreshRate();

        [DllImport("Lossless.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        public static extern string[] GetAdapters();

        [DllImport("Lossless.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        public static extern string[] GetDisplays();
    }
}
