using System.Reflection;

namespace UI
{
    /// <summary>
    /// A game profile: which windows it matches and the scaling settings handed to the core. The
    /// enum orders follow the items of ProfilePage's combo boxes, whose indices are cast to them.
    /// </summary>
    public class Profile
    {
        public enum ScalingModeEnum { AUTO, CUSTOM }
        public enum ScalingFitModeEnum { ASPECT_RATIO, FULLSCREEN }
        public enum ScalingTypeEnum { Off, LS1, FSR, NIS, SGSR, BCAS, Anime4K, XBR, SharpBilinear, Integer, NearestNeighbor }
        public enum Anime4kTypeEnum { SMALL, MEDIUM, LARGE }
        public enum FSRTypeEnum { ORIGINAL, OPTIMIZED }
        public enum LS1TypeEnum { BALANCED, PERFORMANCE }
        /// <summary>
        /// LSFI1 and LSFI come from older settings files; ApplyProfileToUI maps them to LSFG1
        /// and LSFG2.
        /// </summary>
        public enum FrameGenerationEnum { Off, LSFG3, LSFG2, LSFG1, LSFI1, LSFI }
        public enum LSFG2ModeEnum { X2, X3, X4 }
        public enum LSFG3ModeEnum { FIXED, ADAPTIVE }
        public enum LSFGSizeEnum { BALANCED, PERFORMANCE }
        public enum SyncModeEnum { DEFAULT, OFF }
        public enum CaptureApiEnum { DXGI, WGC, GDI }

        /// <summary>
        /// A property, because the profile list binds to it.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Executable paths or window titles, separated by ';', with * and ? as wildcards.
        /// </summary>
        public string Path;
        public bool AutoScale;
        /// <summary>
        /// Seconds before auto-scaling; 0 scales at once.
        /// </summary>
        public int AutoScaleDelay;

        public ScalingModeEnum ScalingMode;
        public ScalingFitModeEnum ScalingFitMode;
        public double ScaleFactor = 1;
        public bool ResizeBeforeScaling;
        public ScalingTypeEnum ScalingType;
        public Anime4kTypeEnum Anime4kType;
        public int Sharpness = 5;
        public int LS1Sharpness = 2;
        public FSRTypeEnum FSRType;
        public LS1TypeEnum LS1Type;
        public bool VRS;

        public FrameGenerationEnum FrameGeneration;
        public LSFG2ModeEnum LSFG2Mode;
        public LSFG3ModeEnum LSFG3Mode1;
        public float LSFG3Multiplier = 2;
        /// <summary>
        /// 0 stands for the display's refresh rate, which ProfilePage fills in.
        /// </summary>
        public float LSFG3Target;
        public LSFGSizeEnum LSFGSize;
        public int LSFGFlowScale = 100;

        public bool ClipCursor = true;
        public bool AdjustCursorSpeed = true;
        public bool HideCursor;
        public bool ScaleCursor;

        public SyncModeEnum SyncMode;
        public int MaxFrameLatency = 3;
        public bool GsyncSupport;
        public bool HdrSupport;
        public bool DrawFps;
        public CaptureApiEnum CaptureApi;
        public int QueueTarget = 1;
        /// <summary>
        /// List positions in ProfilePage; 0 is "Auto".
        /// </summary>
        public int PreferredGpuId;
        public int OutputDisplayId;
        public int CropInputLeft;
        public int CropInputTop;
        public int CropInputRight;
        public int CropInputBottom;
        public bool MultiDisplayMode;

        /// <summary>
        /// For the XML serializer.
        /// </summary>
        public Profile()
        {
        }

        public Profile(string title)
        {
            Title = title;
        }

        /// <summary>
        /// A new profile with the template's settings, usually the default profile's.
        /// </summary>
        public Profile(string title, string path, bool autoScale, int autoScaleDelay, Profile template)
        {
            foreach (FieldInfo field in typeof(Profile).GetFields())
            {
                field.SetValue(this, field.GetValue(template));
            }
            Title = title;
            Path = path;
            AutoScale = autoScale;
            AutoScaleDelay = autoScaleDelay;
        }
    }
}
