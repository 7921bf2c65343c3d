using Android.App;
using Android.Content.PM;
using Cirrious.MvvmCross.Droid.Views;

namespace CelebGame.Droid
{
	[Activity(
		Theme="@android:style/Theme.NoTitleBar",
		ScreenOrientation=ScreenOrientation.Landscape,
		ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard
		| Android.Content.PM.ConfigChanges.KeyboardHidden
		| Android.Content.PM.ConfigChanges.Orientation)]
	public class GameView : MvxActivity
	{
		public void UpdateTimer(int seconds)
		{
		}
	}
}
