// Stand-in for Xamarin.Essentials (stubs/, see README): the served package's build for this machine
// throws NotImplementedInReferenceAssemblyException, so this assembly of the same name does the
// work the project calls on the host machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message = null) : base(message) { }
    }

    public static class FileSystem
    {
        /// <summary>
        /// Data lives under TRACKME_DATA when it is set and non-empty, else under .trackme in the
        /// user's home folder, instead of the app's private storage.
        /// </summary>
        static string Root => Environment.GetEnvironmentVariable("TRACKME_DATA") is string data && data.Length > 0
            ? data
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".trackme");

        public static string AppDataDirectory => Folder("data");

        public static string CacheDirectory => Folder("cache");

        static string Folder(string name)
        {
            var path = Path.Combine(Root, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }

    /// <summary>Key/value store kept as one JSON file in the app data folder.</summary>
    public static class Preferences
    {
        static readonly object Gate = new object();

        static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        /// <summary>
        /// Each call rereads the whole file, and each Set rewrites it; every value is kept as its
        /// own JSON text inside it.
        /// </summary>
        static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
            : new Dictionary<string, string>();

        public static bool ContainsKey(string key)
        {
            lock (Gate) return Read().ContainsKey(key);
        }

        public static string Get(string key, string defaultValue) => Get<string>(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => Get<bool>(key, defaultValue);

        public static void Set(string key, string value) => Set<string>(key, value);

        public static void Set(string key, bool value) => Set<bool>(key, value);

        static T Get<T>(string key, T defaultValue)
        {
            lock (Gate)
                return Read().TryGetValue(key, out var json) ? JsonConvert.DeserializeObject<T>(json) : defaultValue;
        }

        static void Set<T>(string key, T value)
        {
            lock (Gate)
            {
                var values = Read();
                values[key] = JsonConvert.SerializeObject(value);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
            }
        }
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        /// <summary>
        /// Reports Internet whenever any non-loopback interface is up, without checking that the
        /// Internet can be reached.
        /// </summary>
        public static NetworkAccess NetworkAccess => NetworkInterface.GetAllNetworkInterfaces()
            .Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            ? NetworkAccess.Internet
            : NetworkAccess.None;
    }

    public enum AppTheme { Unspecified, Light, Dark }

    public static class AppInfo
    {
        static Assembly EntryAssembly => Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly;

        static AssemblyName Entry => EntryAssembly.GetName();

        public static string Name => EntryAssembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? Entry.Name;

        public static string PackageName => Entry.Name;

        public static string VersionString => Entry.Version?.ToString(3);

        public static AppTheme RequestedTheme =>
            Enum.TryParse(Environment.GetEnvironmentVariable("TRACKME_THEME"), out AppTheme theme) ? theme : AppTheme.Unspecified;
    }

    public enum DeviceType { Unknown, Physical, Virtual }

    public static class DeviceInfo
    {
        /// <summary>
        /// Model gives the processor architecture and Manufacturer the OS description, not a
        /// phone's model and maker.
        /// </summary>
        public static string Model => RuntimeInformation.OSArchitecture.ToString();

        public static string Manufacturer => RuntimeInformation.OSDescription;

        public static string Name => Environment.MachineName;

        public static string VersionString => Environment.OSVersion.Version.ToString();

        public static DeviceType DeviceType => DeviceType.Physical;
    }

    public static class Vibration
    {
        public static void Vibrate() => Vibrate(500);

        /// <summary>
        /// Only writes a line to standard error; nothing vibrates.
        /// </summary>
        public static void Vibrate(double duration) => Console.Error.WriteLine($"[vibrate {duration} ms]");
    }

    public enum HapticFeedbackType { Click, LongPress }

    public static class HapticFeedback
    {
        public static void Perform(HapticFeedbackType type = HapticFeedbackType.Click) => Console.Error.WriteLine($"[haptic {type}]");
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }


    /// <summary>The camera: copies the picture named by TRACKME_CAMERA_PHOTO, or null (cancelled) when unset.</summary>
    public static class MediaPicker
    {
        public static Task<FileResult> CapturePhotoAsync()
        {
            var source = Environment.GetEnvironmentVariable("TRACKME_CAMERA_PHOTO");
            if (string.IsNullOrEmpty(source))
                return Task.FromResult<FileResult>(null);

            var target = Path.Combine(FileSystem.CacheDirectory, $"{DateTime.Now:yyyyMMddHHmmssfff}{Path.GetExtension(source)}");
            File.Copy(source, target, true);
            return Task.FromResult(new FileResult(target));
        }
    }
}
