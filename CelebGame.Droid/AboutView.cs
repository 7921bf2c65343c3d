/*
 * About screen that applies the custom font to its whole layout and reports each visible period to
 * Flurry as one analytics session, initialised once at creation and opened and closed in OnStart
 * and OnStop.
 */
using Cirrious.MvvmCross.Droid.Views;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Android.Util;
using Android.Content.PM;
using Android.Content;
using Android.Graphics;
using Flurry.Analytics;
using CelebGame.Core.Services;

namespace CelebGame.Droid
{
	/// <summary>
	/// Fixed to portrait and handling keyboard and orientation changes itself, so those changes
	/// neither recreate the activity nor rerun OnCreate.
	/// </summary>
	[Activity(Theme="@android:style/Theme.Light.NoTitleBar", ConfigurationChanges=Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation, ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]
	public class AboutView : MvxActivity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.AboutView);
			customizeInterface ();

            FlurryAgent.SetLogEnabled(true);
            FlurryAgent.Init(this, "YOUR_FLURRY_API_KEY");
        }

	    protected override void OnStart()
	    {
	        base.OnStart();
            FlurryAgent.OnStartSession(this, "YOUR_FLURRY_API_KEY");
        }

	    protected override void OnStop()
	    {
	        base.OnStop();
            FlurryAgent.OnEndSession(this);
        }

		private void customizeInterface()
		{
			ViewGroup viewGroup = FindViewById<ViewGroup>(Resource.Id.AboutViewGroup);
			CustomFont customFont = new CustomFont (this);
			customFont.SetFont (viewGroup);
		}
	}
}
