using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using System.Xml.Serialization;

namespace UI
{
    /// <summary>
    /// The program's settings, kept as XML in Settings.xml. A new Settings holds no profile;
    /// MainWindow.CreateSettings adds the default one.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Follows the order of MainWindow.SetUILanguage's cases and of SettingsPage's language
        /// items.
        /// </summary>
        public enum LanguageEnum
        {
            System, Arabic, Bulgarian, ChineseSimplified, ChineseTraditional, Croatian, Czech, Danish, Dutch, English,
            Finnish, French, Georgian, German, Greek, Hebrew, Hungarian, Indonesian, Italian, Japanese, Korean,
            Lithuanian, Macedonian, Norwegian, Persian, Polish, Portuguese, PortugueseBrazilian, Romanian, Russian,
            Serbian, Slovak, Spanish, Swedish, Thai, TokiPona, Turkish, Ukrainian, Vietnamese
        }

        public enum ThemeModeEnum { System, Light, Dark }

        /// <summary>
        /// Index 0 is the default profile.
        /// </summary>
        public List<Profile> GameProfiles = new List<Profile>();

        public ModifierKeys HotkeyModifierKeys = ModifierKeys.Control | ModifierKeys.Alt;
        public Key Hotkey = Key.S;
        public LanguageEnum Language = LanguageEnum.System;
        public ThemeModeEnum Theme = ThemeModeEnum.System;
        public bool StartAsAdmin;
        public bool StartAtWindowsStartup;
        public bool MinimizeToTray;
        public bool CloseToTray;
        /// <summary>
        /// The GPU preference last handed to Core.SetWindowsSettings, and how many restarts in a
        /// row it has caused.
        /// </summary>
        public int GpuPreference;
        public int GpuPreferenceChangeCount;
        public bool SetupPhase;
        public bool WindowMaximized;
        public double WindowWidth = 1100;
        public double WindowHeight = 700;
        /// <summary>
        /// Star width of the profile list column.
        /// </summary>
        public double ProfileListWidth = 1;

        /// <summary>
        /// Throws FileNotFoundException or DirectoryNotFoundException when the file or its folder
        /// is missing, and InvalidOperationException when its content cannot be read.
        /// </summary>
        public static Settings Load(string path)
        {
            using FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
            return (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
        }

        public static void Save(string path, Settings settings)
        {
            using FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write);
            new XmlSerializer(typeof(Settings)).Serialize(stream, settings);
        }
    }
}
