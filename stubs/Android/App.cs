/*
 * Stand-in for Android's Android.App, Android.OS, Android.Util and Toast classes that the app calls:
 * activities with their lifecycle and layouts, services, dialogs, toasts and the device log.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Views;

namespace Android.App
{
    public class Application : Context
    {
        internal readonly Resources AppResources = new Resources();
        public static Context Context => Device.Application;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
    }

    public class Activity : Context
    {
        public Intent Intent { get; internal set; }
        public Context BaseContext => this;
        internal View Content;
        internal bool HasFocus;

        protected internal virtual void OnCreate(OS.Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnBackPressed() { Finish(); }

        public void Finish() => Device.Post(() => Device.Finish(this));

        // Inflates Resources/layout/(name).axml.
        public virtual void SetContentView(int layoutResId) => Content = inflate(XElement.Load(Device.ResourceFile("layout", layoutResId)));

        View inflate(XElement element)
        {
            var type = typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && t.Namespace.StartsWith("Android."));
            var view = (View)Activator.CreateInstance(type, this);
            view.Inflate(element);
            foreach (var child in element.Elements()) ((ViewGroup)view).AddView(inflate(child));
            return view;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Content?.Find(id);
        }
    }

    public enum StartCommandResult { Sticky }
    public enum StartCommandFlags { None }

    public abstract class Service : Context
    {
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            OnStart(intent, startId);
            return StartCommandResult.Sticky;
        }

        public virtual void OnStart(Intent intent, int startId) { }
        public virtual void OnDestroy() { }
        public abstract OS.IBinder OnBind(Intent intent);

        public void StopSelf() => Device.Post(() => { if (Device.Services.Remove(this)) OnDestroy(); });
    }

    // A dialog with a title, a message and up to three buttons; the host answers it by a button's text. While it shows, the activity under it has no window focus.
    public class AlertDialog
    {
        string title, message;
        readonly (string Text, EventHandler Click)[] buttons = new (string, EventHandler)[3];

        public string Describe() => title + (message == null ? "" : " / " + message) + " / buttons: " + string.Join(" | ", buttons.Where(b => b.Text != null).Select(b => b.Text));

        internal void Click(string button)
        {
            var chosen = buttons.First(b => b.Text == button);
            Device.Dialog = null;
            chosen.Click?.Invoke(this, EventArgs.Empty);
            Device.Post(() => { if (Device.Top != null && Device.Dialog == null) Device.Focus(Device.Top, true); });
        }

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();
            public Builder(Context context) { }
            public Builder SetTitle(string title) { dialog.title = title; return this; }
            public Builder SetMessage(string message) { dialog.message = message; return this; }
            public Builder SetPositiveButton(string text, EventHandler click) { dialog.buttons[0] = (text, click); return this; }
            public Builder SetNeutralButton(string text, EventHandler click) { dialog.buttons[1] = (text, click); return this; }
            public Builder SetNegativeButton(string text, EventHandler click) { dialog.buttons[2] = (text, click); return this; }

            public AlertDialog Show()
            {
                Device.Dialog = dialog;
                if (Device.Top != null) Device.Focus(Device.Top, false);
                return dialog;
            }
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public interface IBinder
    {
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
    }

    public static class Log
    {
        public static void Debug(string tag, string message) => Device.WriteLog("D", tag, message);
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short, Long }

    public class Toast
    {
        readonly string text;
        Toast(string text) { this.text = text; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        /// <summary>
        /// Nothing appears on screen in this stub: the text is only added to the device's toast
        /// list and log, and the duration is ignored, while Android displays the toast for that
        /// long.
        /// </summary>
        public void Show()
        {
            lock (Device.Toasts) Device.Toasts.Add(text);
            Device.WriteLog("I", "Toast", text);
        }
    }
}
