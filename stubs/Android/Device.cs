/*
 * Stand-in for the Android device: the app's thread, the activity stack and its lifecycle, services,
 * broadcasts, the device log, a dialog and toasts on the screen, the app's resources read from the
 * build output (Resources/, Assets/, Properties/AndroidManifest.xml) and its data folder. The host
 * and the tests drive it: launch, tap, set a seek bar, answer a dialog, back, and read the screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class Device
    {
        public static string DataDir { get; private set; }
        public static readonly List<string> Log = new List<string>();
        public static TextWriter Out = Console.Out;
        public static readonly List<Activity> Stack = new List<Activity>();
        public static Activity Top => Stack.LastOrDefault();
        public static AlertDialog Dialog { get; internal set; }
        public static readonly List<string> Toasts = new List<string>();
        internal static Assembly App;
        internal static Application Application;
        internal static XElement Manifest;
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        internal static readonly List<(string Action, BroadcastReceiver Receiver, Context Context)> Receivers = new List<(string, BroadcastReceiver, Context)>();
        internal static readonly List<Service> Services = new List<Service>();
        static readonly List<(DateTime Due, Action Work)> queue = new List<(DateTime, Action)>();
        static Thread thread;
        static bool busy;
        static Exception crash;

        public static string Folder => AppContext.BaseDirectory;

        // Installs the app assembly with the data folder given and starts its main launcher.
        public static void Launch(string appAssembly, string dataDir)
        {
            Settle();
            Services.ForEach(s => s.OnDestroy());
            Stack.Clear(); Receivers.Clear(); Services.Clear(); Toasts.Clear(); Log.Clear();
            Dialog = null;
            DataDir = Path.GetFullPath(dataDir);
            App = Assembly.Load(appAssembly);
            Manifest = XElement.Load(Path.Combine(Folder, "Properties", "AndroidManifest.xml"));
            Application = new Application();
            if (thread == null)
            {
                thread = new Thread(loop) { IsBackground = true, Name = "main" };
                thread.Start();
            }
            var launcher = App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Run(() => Application.StartActivity(new Intent(Application, launcher)));
        }

        public static void WriteLog(string priority, string tag, string message)
        {
            var line = priority + "/" + tag + ": " + message;
            lock (Log) Log.Add(line);
            Out.WriteLine(line);
        }

        // Queues work on the app's thread, after the delay given.
        public static void Post(Action work, long delayMillis = 0)
        {
            lock (queue)
            {
                queue.Add((DateTime.Now.AddMilliseconds(delayMillis), work));
                Monitor.PulseAll(queue);
            }
        }

        // Runs the work on the app's thread, then waits until what it set going is done.
        public static void Run(Action work)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { work(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Throw(error);
            Settle();
        }

        // Waits until the app's thread has nothing due within two seconds; rethrows a crash.
        public static void Settle()
        {
            lock (queue)
            {
                while (busy || queue.Any(q => q.Due <= DateTime.Now.AddSeconds(2)))
                    Monitor.Wait(queue, 50);
            }
            var e = crash;
            crash = null;
            if (e != null) ExceptionDispatchInfo.Throw(e);
        }

        static void loop()
        {
            SynchronizationContext.SetSynchronizationContext(new Looper());
            while (true)
            {
                Action work;
                lock (queue)
                {
                    while (true)
                    {
                        var next = queue.OrderBy(q => q.Due).FirstOrDefault();
                        var wait = next.Work == null ? 1000 : (int)(next.Due - DateTime.Now).TotalMilliseconds;
                        if (next.Work != null && wait <= 0)
                        {
                            queue.Remove(next);
                            work = next.Work;
                            break;
                        }
                        Monitor.Wait(queue, Math.Max(wait, 1));
                    }
                    busy = true;
                }
                // An exception from queued work does not end the app, as an uncaught exception on
                // Android's main thread would. Instead it is logged under the AndroidRuntime tag
                // and kept for Settle to rethrow, and the loop goes on with the next work.
                try { work(); }
                catch (Exception e) { crash = e; WriteLog("E", "AndroidRuntime", e.ToString()); }
                lock (queue) { busy = false; Monitor.PulseAll(queue); }
            }
        }

        class Looper : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Device.Post(() => d(state));
        }

        internal static void Focus(Activity activity, bool hasFocus)
        {
            if (activity.HasFocus == hasFocus) return;
            activity.HasFocus = hasFocus;
            activity.OnWindowFocusChanged(hasFocus);
        }

        // Brings the activity in front: created unless it comes back, then started and resumed.
        internal static void Show(Activity activity, bool comesBack)
        {
            if (!comesBack) activity.OnCreate(null);
            activity.OnStart();
            activity.OnResume();
            if (Dialog == null) Focus(activity, true);
        }

        internal static void Hide(Activity activity)
        {
            Focus(activity, false);
            activity.OnPause();
        }

        internal static void StartActivity(Intent intent)
        {
            var previous = Top;
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            if (previous != null) Hide(previous);
            Stack.Add(activity);
            Show(activity, false);
            if (previous == null) return;
            previous.OnStop();
            if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
            {
                Stack.Remove(previous);
                previous.OnDestroy();
            }
        }

        internal static void Finish(Activity activity)
        {
            if (!Stack.Remove(activity)) return;
            Hide(activity);
            // The activity that comes back gets OnStart and OnResume but no OnRestart, which
            // Android calls first on an activity that was stopped.
            if (Top != null) Show(Top, true);
            activity.OnStop();
            activity.OnDestroy();
        }

        // The ids, names and files of the app's resources (its Resource class and Resources/ folder)

        static Type resourceClass
        {
            get { return App.GetType(App.GetCustomAttribute<Runtime.ResourceDesignerAttribute>().FullName); }
        }

        internal static int ResourceId(string type, string name)
        {
            var field = resourceClass.GetNestedType(char.ToUpper(type[0]) + type.Substring(1))?.GetField(name);
            return field == null ? 0 : (int)field.GetValue(null);
        }

        internal static string ResourceName(int id) => resourceClass.GetNestedTypes().SelectMany(t => t.GetFields()).First(f => (int)f.GetValue(null) == id).Name;

        internal static string ResourceFile(string folder, int id)
        {
            var name = ResourceName(id);
            return Directory.GetFiles(Path.Combine(Folder, "Resources", folder), name + ".*").Single();
        }

        internal static string ResourceString(string name)
        {
            var strings = XElement.Load(Path.Combine(Folder, "Resources", "values", "strings.xml"));
            return strings.Elements("string").First(s => (string)s.Attribute("name") == name).Value;
        }

        // An attribute's text, with @string/ references read from the app's strings.
        internal static string Text(string value) => value != null && value.StartsWith("@string/") ? ResourceString(value.Substring(8)) : value;

        // What the host and the tests do on the screen

        public static T Find<T>(string idName) where T : View
        {
            var id = ResourceId("id", idName);
            return (Top.FindViewById<View>(id) ?? throw new ArgumentException("no view " + idName + " on " + Top.GetType().Name)) as T;
        }

        // Touches and keys reach the activity only while no dialog is in front of it.
        static void touch(Action action)
        {
            if (Dialog != null) throw new InvalidOperationException("a dialog is in front: answer it first");
            Run(action);
        }

        public static void Tap(string idName) => touch(() => Find<View>(idName).PerformClick());
        public static void SetProgress(string idName, int progress) => touch(() => Find<SeekBar>(idName).SetProgressByUser(progress));

        public static void Answer(string button) => Run(() => Dialog.Click(button));

        public static void Back() => touch(() => Top.OnBackPressed());

        public static string Screen()
        {
            var text = new StringBuilder();
            if (Top == null) text.AppendLine("(no activity: the app is closed)");
            else
            {
                text.AppendLine("== " + Top.GetType().Name);
                if (Top.Content != null) describe(Top.Content, "", text);
            }
            if (Dialog != null) text.AppendLine("[dialog] " + Dialog.Describe());
            lock (Toasts)
            {
                foreach (var toast in Toasts) text.AppendLine("[toast] " + toast);
                Toasts.Clear();
            }
            return text.ToString();
        }

        static void describe(View view, string indent, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible) return;
            text.AppendLine(indent + view.Describe());
            if (view is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++) describe(group.GetChildAt(i), indent + "  ", text);
        }
    }
}
