/*
 * Stand-ins for the Android-side libraries the app calls: Flurry analytics (FlurryAgent writes its
 * sessions to the device log), the AuditApp rate reminder (AndroidPlaystoreAudit), the store's
 * in-app billing, Xamarin's resource designer attributes, and the namespaces that the app names in
 * a using only.
 */
using System;
using Android.App;
using Android.Content;

namespace Flurry.Analytics
{
    public static class FlurryAgent
    {
        static bool logEnabled;

        public static void SetLogEnabled(bool enabled) { logEnabled = enabled; }
        public static void Init(Context context, string apiKey) { }

        public static void OnStartSession(Context context, string apiKey)
        {
            if (logEnabled) Android.Device.WriteLog("I", "FlurryAgent", "session started for " + context.Class.SimpleName);
        }

        public static void OnEndSession(Context context)
        {
            if (logEnabled) Android.Device.WriteLog("I", "FlurryAgent", "session ended for " + context.Class.SimpleName);
        }
    }
}

namespace AuditApp.Android
{
    // Counts the app's starts in the device's preferences and asks for a review once UsesUntilPrompt starts are reached and TimeUntilPrompt has passed since the first; "remind later" waits RemindLaterTimeToWait, "no thanks" ends the prompts.
    public class AndroidPlaystoreAudit
    {
        public static AndroidPlaystoreAudit Instance { get; } = new AndroidPlaystoreAudit();

        public TimeSpan TimeUntilPrompt { get; set; }
        public int UsesUntilPrompt { get; set; }
        public TimeSpan RemindLaterTimeToWait { get; set; }
        public string PromptTitle { get; set; }
        public string ReviewAppStoreButtonText { get; set; }
        public string DontRemindButtonText { get; set; }
        public string RemindLaterButtonText { get; set; }
        public event EventHandler AppStoreNotFound;

        public void Run(Context context)
        {
            var prefs = context.GetSharedPreferences("playstore_audit", FileCreationMode.Private);
            var now = DateTime.UtcNow.Ticks;
            var first = prefs.GetLong("first_use", now);
            var uses = prefs.GetInt("uses", 0) + 1;
            prefs.Edit().PutLong("first_use", first).PutInt("uses", uses).Commit();
            if (!prefs.GetBoolean("never", false) && uses >= UsesUntilPrompt
                && now - first >= TimeUntilPrompt.Ticks && now >= prefs.GetLong("remind_after", 0))
                ShowPrompt(context);
        }

        public void ShowPrompt(Context context)
        {
            var prefs = context.GetSharedPreferences("playstore_audit", FileCreationMode.Private);
            new AlertDialog.Builder(context).SetTitle(PromptTitle)
                .SetPositiveButton(ReviewAppStoreButtonText, (s, e) =>
                {
                    try
                    {
                        context.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("market://details?id=" + context.PackageName)));
                    }
                    catch (ActivityNotFoundException)
                    {
                        AppStoreNotFound?.Invoke(this, EventArgs.Empty);
                    }
                })
                .SetNeutralButton(RemindLaterButtonText, (s, e) => prefs.Edit().PutLong("remind_after", (DateTime.UtcNow + RemindLaterTimeToWait).Ticks).Commit())
                .SetNegativeButton(DontRemindButtonText, (s, e) => prefs.Edit().PutBoolean("never", true).Commit())
                .Show();
        }
    }
}

namespace Android.Runtime
{
    // Names the app's Resource class, as Xamarin's Resource.designer.cs declares it.
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Animation { class UsingOnly { } }
namespace Android.Hardware { class UsingOnly { } }
namespace Android.Provider { class UsingOnly { } }
namespace Android.Gms.Common { class UsingOnly { } }
namespace Cirrious.CrossCore.Droid { class UsingOnly { } }
namespace Cirrious.MvvmCross.Platform { class UsingOnly { } }

namespace Xamarin.InAppBilling
{
    // Stand-in for the store's in-app billing. The device has no store: a purchase fails, unless a
    // test puts in a Store that charges.
    public class InAppBillingServiceConnection
    {
        public static Func<string, bool> Store = productId => false;

        public InAppBillingServiceConnection(Context context) { }
        public event Action<string> OnProductPurchased;
        public event Action<string> OnPurchaseFailed;

        public void BuyProduct(string productId) => Android.Device.Post(() =>
        {
            if (Store(productId)) OnProductPurchased?.Invoke(productId);
            else OnPurchaseFailed?.Invoke(productId);
        });
    }
}
