using System;
using System.IO;
using System.Linq;
using Android;
using Android.Widget;
using CelebGame.Core.ViewModels;
using Cirrious.MvvmCross.Droid.Views;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CelebGame.Tests
{
    // Each test starts the app as the host does, from its main launcher, on a device with a new data folder.
    public abstract class DeviceTest
    {
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "celebgame-tests", Guid.NewGuid().ToString());

        protected void Launch()
        {
            Device.Out = TextWriter.Null;
            Device.Launch("CelebGame.Droid", DataDir);
        }

        // Writes the device's preferences file before the app starts, as an earlier run would have left it.
        protected void Prefs(string name, params string[] lines)
        {
            Directory.CreateDirectory(Path.Combine(DataDir, "shared_prefs"));
            File.WriteAllLines(Path.Combine(DataDir, "shared_prefs", name + ".txt"), lines);
        }

        // Starts the allowed level (level 1 unless the settings given say otherwise) from the Start screen.
        protected void Play(params string[] settings)
        {
            Prefs("CelebGame", settings);
            Launch();
            Device.Tap("btnPlay");
            Device.Tap("btnLevel" + (settings.FirstOrDefault(s => s.StartsWith("AllowedLevel="))?.Substring(13) ?? "1"));
        }

        protected static GameViewModel Game => ViewModel<GameViewModel>();
        protected static string Text(string id) => Device.Find<TextView>(id).Text;
        protected static T ViewModel<T>() => (T)((MvxActivity)Device.Top).ViewModel;
        protected static int LogCount(string text) => Device.Log.Count(l => l.Contains(text));
    }
}
