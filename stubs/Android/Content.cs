/*
 * Stand-in for Android's Android.Content, Android.Content.PM, Android.Content.Res, Android.Net,
 * Java.Lang and Java.Util classes that the app calls: contexts, intents, broadcasts, preferences
 * kept in a file of the device's data folder, resources, assets and the package manager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public class Context
    {
        public Context ApplicationContext => Device.Application;
        public Java.Lang.Class Class => new Java.Lang.Class(GetType());
        public string PackageName => (string)Device.Manifest.Attribute("package");
        public PackageManager PackageManager => new PackageManager();
        public Resources Resources => Device.Application.AppResources;
        public AssetManager Assets => new AssetManager();

        // The app's own activities start in turn; an outside intent goes to the device's browser or
        // mail app, and to no app store.
        public void StartActivity(Intent intent)
        {
            if (intent.Component != null) Device.Post(() => Device.StartActivity(intent));
            else if (intent.Data?.Scheme == "market") throw new ActivityNotFoundException("No Activity found to handle " + intent);
            else Device.WriteLog("I", "ActivityManager", "START " + intent);
        }

        public void StartService(Intent intent) => Device.Post(() =>
        {
            var service = Device.Services.FirstOrDefault(s => s.GetType() == intent.Component);
            if (service == null) Device.Services.Add(service = (Service)Activator.CreateInstance(intent.Component));
            // startId is always 1 here, while Android gives each start request a new, increasing
            // id.
            service.OnStartCommand(intent, 0, 1);
        });

        // The intent is sent as it is now, and delivered on the app's thread to the receivers registered then.
        public void SendBroadcast(Intent intent)
        {
            var sent = new Intent(intent.Action);
            foreach (var extra in intent.Extras) sent.Extras[extra.Key] = extra.Value;
            Device.Post(() =>
            {
                foreach (var (action, receiver, context) in Device.Receivers.Where(r => r.Action == sent.Action).ToList())
                    receiver.OnReceive(context, sent);
            });
        }

        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => Device.Receivers.Add((filter.Action, receiver, this));
        /// <summary>
        /// Removing a receiver that is not registered does nothing here, unlike Android, which
        /// throws IllegalArgumentException.
        /// </summary>
        public void UnregisterReceiver(BroadcastReceiver receiver) => Device.Receivers.RemoveAll(r => r.Receiver == receiver);

        /// <summary>
        /// Each call reads the file into a new object and ignores the mode, while Android returns
        /// one shared instance per name, so values one instance commits are not seen by another
        /// instance made earlier.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            new SharedPreferences(Path.Combine(Device.DataDir, "shared_prefs", name + ".txt"));
    }

    public enum FileCreationMode { Private }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Intent(string action) => Action = action;
        public Intent(string action, Net.Uri uri) : this(action) => Data = uri;
        public Intent(Context context, Type type) => Component = type;

        public string Action { get; }
        public Net.Uri Data { get; }
        public Type Component { get; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
        // The view model that an activity started for it is to show, with its Init parameter.
        internal (Type ViewModel, object Parameter) Request;

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent PutExtra(string name, object value) { Extras[name] = value; return this; }
        /// <summary>
        /// A value of another type throws InvalidCastException here, while Android returns the
        /// default.
        /// </summary>
        public int GetIntExtra(string name, int defaultValue) => Extras.TryGetValue(name, out var value) ? (int)value : defaultValue;

        public override string ToString() => "act=" + Action + (Data == null ? "" : " dat=" + Data) + (Type == null ? "" : " typ=" + Type)
            + " flg=0x" + ((int)Flags).ToString("x") + string.Concat(Extras.Select(e => " " + e.Key + "=" + (e.Value is string[] a ? string.Join(",", a) : e.Value)));
    }

    public class IntentFilter
    {
        public IntentFilter(string action) => Action = action;
        public string Action { get; }
    }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public interface ISharedPreferences
    {
        int GetInt(string key, int defaultValue);
        long GetLong(string key, long defaultValue);
        float GetFloat(string key, float defaultValue);
        bool GetBoolean(string key, bool defaultValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        bool Commit();
    }

    // Lines "key=value" in a file of the data folder; edits are kept at Commit.
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string file;
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public SharedPreferences(string file)
        {
            this.file = file;
            if (File.Exists(file)) values = File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
        }

        T get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) ? (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
        ISharedPreferencesEditor put(string key, IConvertible value) { values[key] = value.ToString(CultureInfo.InvariantCulture); return this; }

        public int GetInt(string key, int defaultValue) => get(key, defaultValue);
        public long GetLong(string key, long defaultValue) => get(key, defaultValue);
        public float GetFloat(string key, float defaultValue) => get(key, defaultValue);
        public bool GetBoolean(string key, bool defaultValue) => get(key, defaultValue);
        /// <summary>
        /// The editor is the preferences object itself, so a Put is visible to the getters before
        /// Commit, unlike Android, where edits show only after commit or apply.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;
        public ISharedPreferencesEditor PutInt(string key, int value) => put(key, value);
        public ISharedPreferencesEditor PutLong(string key, long value) => put(key, value);
        public ISharedPreferencesEditor PutFloat(string key, float value) => put(key, value);
        public ISharedPreferencesEditor PutBoolean(string key, bool value) => put(key, value);

        public bool Commit()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
            return true;
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait, Landscape }

    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80 }

    public class PackageInfo
    {
        public string PackageName, VersionName;
    }

    public class ApplicationInfo
    {
        public string Label;
    }

    // Reads the app's package from Properties/AndroidManifest.xml.
    public class PackageManager
    {
        public PackageInfo GetPackageInfo(string packageName, int flags) =>
            new PackageInfo { PackageName = packageName, VersionName = (string)Device.Manifest.Attribute(Device.AndroidNs + "versionName") };

        public ApplicationInfo GetApplicationInfo(string packageName, int flags) =>
            new ApplicationInfo { Label = (string)Device.Manifest.Element("application").Attribute(Device.AndroidNs + "label") };

        public string GetApplicationLabel(ApplicationInfo info) => Device.Text(info.Label);
    }
}

namespace Android.Content.Res
{
    public class Configuration
    {
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
    }

    public class Resources
    {
        public Configuration Configuration { get; private set; } = new Configuration();
        public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics();

        public string GetString(int id) => Device.ResourceString(Device.ResourceName(id));
        public int GetIdentifier(string name, string defType, string defPackage) => Device.ResourceId(defType, name);
        public void UpdateConfiguration(Configuration config, Util.DisplayMetrics metrics) => Configuration = config;
    }

    public class AssetManager
    {
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Device.Folder, "Assets", fileName));
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        Uri(string text) => this.text = text;
        public static Uri Parse(string text) => new Uri(text);
        /// <summary>
        /// A text with no colon throws ArgumentOutOfRangeException here, while Android's Uri gives
        /// a null scheme.
        /// </summary>
        public string Scheme => text.Substring(0, text.IndexOf(':'));
        public override string ToString() => text;
    }
}

namespace Java.Lang
{
    // A class's Java name: the namespace in lower case, then the class name.
    public class Class
    {
        readonly Type type;
        public Class(Type type) => this.type = type;
        public string Name => type.Namespace.ToLowerInvariant() + "." + type.Name;
        public string SimpleName => type.Name;
    }
}

namespace Java.Util
{
    public class Locale
    {
        public Locale(string language) => Language = language.ToLowerInvariant();
        public string Language { get; }
        public static Locale Default { get; set; } = new Locale("en");
    }
}
