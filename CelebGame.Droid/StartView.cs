/*
 * Runs the start screen. It loads sounds, configures and starts the app-store rating prompt,
 * switches the app locale from the stored language setting, then styles the button rows. The rows
 * animate in whenever the window gains focus, and the first animation uses a longer delay tracked
 * by firstLaunch. The rating library's not-found handler is kept in a field so that OnDestroy can
 * detach it.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Views.Animations;
using Android.Content;
using Android.Media;
using Android.Content.Res;
using Java.Util;

using Cirrious.MvvmCross.Droid.Views;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Platform;
using CelebGame.Core.ViewModels;
using Cirrious.CrossCore.Droid;
using Cirrious.CrossCore.Droid.Platform;
using CelebGame.Core.Services;

using Android.Gms.Common;

using AuditApp.Android;
using Flurry.Analytics;

namespace CelebGame.Droid
{
	[Activity (
		Theme = "@android:style/Theme.Light.NoTitleBar",
		ScreenOrientation=ScreenOrientation.Landscape, 
		ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard
		| Android.Content.PM.ConfigChanges.KeyboardHidden
		| Android.Content.PM.ConfigChanges.Orientation)]
	public class StartView : MvxActivity
	{
		/// <summary>
		/// Starts true so that only the first focus gain gets the longer 1000 ms animation delay.
		/// </summary>
		bool firstLaunch = true;
		/// <summary>
		/// The same count serves as the library's use threshold and as the value rateReminderCheck
		/// compares with.
		/// </summary>
		const int showReminderOn = 6;
		ISoundManager soundManager;
		IGameSettings settings;
		MiscHelpers helpers = new MiscHelpers();
		ViewGroup layout;
		ButtonAnimation buttonsAnimation;
		/// <summary>
		/// Keeping the exact delegate lets OnDestroy unsubscribe it from the singleton, which would
		/// otherwise keep a reference to this activity.
		/// </summary>
		EventHandler appStoreNotFound;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.StartView);
			soundManager = Mvx.Resolve<ISoundManager>();
			settings = Mvx.Resolve<IGameSettings>();
			helpers.LoadAllSounds();
			rateReminder();
			// checkLanguage inflates the layout again, so customizeInterface must run afterwards
			// to find the views that are actually shown.
			checkLanguage();

			FlurryAgent.SetLogEnabled(true);
			FlurryAgent.Init (this, "YOUR_FLURRY_API_KEY");

			customizeInterface();
		}

		protected override void OnStart()
		{
			base.OnStart();

			FlurryAgent.OnStartSession (this, "YOUR_FLURRY_API_KEY");
		}


		protected override void OnResume()
		{
			base.OnResume();
		}

		protected override void OnStop()
		{
			base.OnStop();

			FlurryAgent.OnEndSession (this);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// Detaches the handler that was attached in rateReminder.
			AndroidPlaystoreAudit.Instance.AppStoreNotFound -= appStoreNotFound;
		}

		private void checkLanguage()
		{
			//check language settings
			var langSetting = ((settings.IsDefaultLanguageSetting) ? "en-US" : "ms");

			//change language according to settings
			Java.Util.Locale locale = new Java.Util.Locale(langSetting);
			// Changes the process-wide default locale as well as this activity's resources.
			Java.Util.Locale.Default = locale;
			Configuration config = new Configuration ();
			config.Locale = locale;
			BaseContext.Resources.UpdateConfiguration (config, BaseContext.Resources.DisplayMetrics);
			// Inflates the layout again so its strings resolve under the new locale.
			SetContentView(Resource.Layout.StartView);
		}

		public override void OnWindowFocusChanged(bool hasFocus)
		{
			base.OnWindowFocusChanged(hasFocus);

			if (hasFocus)
			{
				//load all the buttons and do animation
				buttonsAnimation.AnimateLayout (firstLaunch);

				//if buttonsAnimation is launch first, after animate done will set firstLaunch to false
				if (firstLaunch)
				{
					// After the first focus gain, every later replay uses the 250 ms delay.
					firstLaunch = false;
				}
			}
		}

		private void rateReminder()
		{
			// The prompt is allowed 10 seconds after install, after 6 uses, and again 24 hours
			// after the user picks remind-later.
			AndroidPlaystoreAudit.Instance.TimeUntilPrompt = new TimeSpan (0, 0, 10);
			AndroidPlaystoreAudit.Instance.UsesUntilPrompt = showReminderOn;
			AndroidPlaystoreAudit.Instance.RemindLaterTimeToWait = new TimeSpan(24, 0, 0);

			//string 
			AndroidPlaystoreAudit.Instance.PromptTitle = Resources.GetString (Resource.String.reminder);
			AndroidPlaystoreAudit.Instance.ReviewAppStoreButtonText = Resources.GetString (Resource.String.reminder_confirm);
			AndroidPlaystoreAudit.Instance.DontRemindButtonText = Resources.GetString (Resource.String.reminder_noThanks);
			AndroidPlaystoreAudit.Instance.RemindLaterButtonText = Resources.GetString (Resource.String.reminder_remindLater);


			appStoreNotFound = (sender, e) => 
			{
				Toast.MakeText(this, "Cannot find appstore", ToastLength.Short).Show();
			};
			AndroidPlaystoreAudit.Instance.AppStoreNotFound += appStoreNotFound;

			AndroidPlaystoreAudit.Instance.Run (this);
		}

		private void rateReminderCheck()
		{
			// The prompt shows only when the count equals 6 exactly. A count of 5 shows nothing
			// and becomes 6, the next call prompts and moves it to 7, and later counts past 6
			// never match.
			if (settings.UsageCountSetting == showReminderOn)
			{
				AndroidPlaystoreAudit.Instance.ShowPrompt (this);
			}

			settings.UsageCountSetting++;
		}

		private void customizeInterface()
		{
			layout = FindViewById<ViewGroup> (Resource.Id.layoutButtons);
			buttonsAnimation = new ButtonAnimation (this, layout);
			CustomFont customFont = new CustomFont (this);
			customFont.SetFont (layout);
		}
	}
}
