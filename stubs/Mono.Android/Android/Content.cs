// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): Android.Content, Android.Net.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.Res;
using Android.Views.InputMethods;
using StandIn;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        public string PackageName { get { return StandIn.Res.PackageName; } }

        public Resources Resources { get; } = new Resources();

        public AssetManager Assets { get; } = new AssetManager();

        // An activity type is queued and started after the running handler; anything else leaves the app.
        public void StartActivity(Intent intent) { Host.StartActivity(intent); }

        /// <summary>
        /// This stub gives null for every name except input_method, while Android returns a manager
        /// for each system service it knows.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name)
        {
            return name == InputMethodService ? new InputMethodManager() : null;
        }
    }

    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        internal Type Component;
        internal string Action, MimeType, ChooserTitle;
        internal Android.Net.Uri Data;
        internal Intent Target;
        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();

        public Intent() { }

        public Intent(Context packageContext, Type type) { Component = type; }

        public Intent(string action) { Action = action; }

        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent("android.intent.action.CHOOSER") { Target = target, ChooserTitle = title };
        }

        public Intent PutExtra(string name, int value) { Extras[name] = value; return this; }

        public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }

        public Intent PutExtra(string name, string[] value) { Extras[name] = value; return this; }

        public int GetIntExtra(string name, int defaultValue)
        {
            return Extras.TryGetValue(name, out object v) && v is int i ? i : defaultValue;
        }

        public string GetStringExtra(string name)
        {
            return Extras.TryGetValue(name, out object v) ? v as string : null;
        }

        /// <summary>
        /// The flags are dropped in this stub and never reach the started activity, unlike Android,
        /// which stores them on the intent.
        /// </summary>
        public Intent SetFlags(ActivityFlags flags) { return this; }

        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }

        public Intent SetType(string type) { MimeType = type; return this; }
    }

    public class ClipData : Java.Lang.Object
    {
        /// <summary>
        /// The label and text are ignored and the clip is empty, unlike Android's, which holds the
        /// text.
        /// </summary>
        public static ClipData NewPlainText(string label, string text) { return new ClipData(); }
    }

    public class ActivityNotFoundException : Exception { }

    public class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs(int which) { Which = which; }

        public int Which { get; }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        // <integer name="..."> from Resources/values/*.xml, found by the constant's name.
        public int GetInteger(int id)
        {
            string name = StandIn.Res.NameOf("Integer", id);
            return int.Parse(StandIn.Res.Value("integer", name).Trim());
        }

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            string kind = char.ToUpperInvariant(defType[0]) + defType.Substring(1);
            return StandIn.Res.Constant(kind, name) ?? 0;
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(StandIn.Res.Dir, "Assets", fileName));
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) { return new Uri(uriString); }

        public override string ToString() { return text; }
    }
}
