/*
 * Shows the level-selection screen. On creation it styles and prepares the button rows, and on
 * each resume it copies the unlocked level from the stored settings into the view model. Each time
 * the window regains focus it replays the row slide-in, unless the view model says the return came
 * from a dialog box. An analytics session is opened in OnStart and closed in OnStop.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Views.Animations;
using Android.Graphics;
using Android.Content;

using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Platform;
using Cirrious.CrossCore;
using CelebGame.Core.ViewModels;
using CelebGame.Core.Services;

using Flurry.Analytics;

namespace CelebGame.Droid
{
	/// <summary>
	/// The screen is fixed to landscape, and the listed configuration changes do not recreate the
	/// activity, so its fields survive them.
	/// </summary>
	[Activity(
		Theme="@android:style/Theme.NoTitleBar",
		ScreenOrientation=ScreenOrientation.Landscape, 
		ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard
		| Android.Content.PM.ConfigChanges.KeyboardHidden
		| Android.Content.PM.ConfigChanges.Orientation)]
	public class LevelsView : MvxActivity
	{
		ViewGroup layout;
		ButtonAnimation buttonsAnimation;
		IGameSettings settings;
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			settings = Mvx.Resolve<IGameSettings>();
			SetContentView (Resource.Layout.LevelsView);
			// This must follow SetContentView because it looks up layoutButtons in the inflated
			// layout. It must also run before the window first gains focus, because
			// OnWindowFocusChanged uses buttonsAnimation.
			customizeInterface();



			FlurryAgent.SetLogEnabled(true);
			FlurryAgent.Init (this, "YOUR_FLURRY_API_KEY");
		}

		protected override void OnStart()
		{
			base.OnStart();

			FlurryAgent.OnStartSession (this, "YOUR_FLURRY_API_KEY");

		}

		protected override void OnStop()
		{
			base.OnStop();

			FlurryAgent.OnEndSession (this);
		}

		protected override void OnResume()
		{
			base.OnResume();

			//update allowed level value for buttons
			ViewModel.IsLevel1Allowed = (1 == settings.AllowedLevelSetting);
			// Only the flag equal to the stored level becomes true. A setting of 3 sets
			// IsLevel3Allowed and clears the other three flags, and a value outside 1–4 clears all
			// four.
			ViewModel.IsLevel2Allowed = (2 == settings.AllowedLevelSetting);
			ViewModel.IsLevel3Allowed = (3 == settings.AllowedLevelSetting);
			ViewModel.IsLevel4Allowed = (4 == settings.AllowedLevelSetting);
		}

		//tracking when app is focus
		public override void OnWindowFocusChanged (bool hasFocus)
		{
			base.OnWindowFocusChanged (hasFocus);

			// The row animation replays on every focus gain except when returning from a dialog
			// box.
			if (hasFocus && !ViewModel.IsFromDialogBox)
			{
				buttonsAnimation.AnimateLayout ();
			}
		}

		private void customizeInterface()
		{
			layout = FindViewById<ViewGroup> (Resource.Id.layoutButtons);
			buttonsAnimation = new ButtonAnimation (this, layout);
			CustomFont customFont = new CustomFont (this);
			customFont.SetFont (layout);
		}

		public new LevelsViewModel ViewModel
		{
			// Hides the base property with a typed cast, so the bound view model must be a
			// LevelsViewModel.
			get { return (LevelsViewModel) base.ViewModel; }
		}
	}
}
