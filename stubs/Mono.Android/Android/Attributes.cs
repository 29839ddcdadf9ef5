// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): attributes, enums, namespaces.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Device")]

namespace Android
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class RuntimeVersionAttribute : Attribute
    {
        public RuntimeVersionAttribute(string version) { }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class UsesSdkAttribute : Attribute
    {
        public int MinSdkVersion { get; set; }
    }
}

namespace Android.Content.PM
{
    /// <summary>
    /// Holds only three of Android's configuration-change flags; their values match Android's, but
    /// flags such as Locale or UiMode are missing.
    /// </summary>
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, KeyboardHidden = 0x20, ScreenSize = 0x400 }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

// The app has `using` lines for these namespaces but calls nothing in them.
namespace Android.Database { internal static class NamespaceOnly { } }
namespace Android.Media { internal static class NamespaceOnly { } }
namespace Android.Preferences { internal static class NamespaceOnly { } }
namespace Android.Text.Format { internal static class NamespaceOnly { } }
