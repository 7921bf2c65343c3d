/*
 * Android activity for FirstViewModel that runs the base MvvmCross setup first and then inflates
 * the FirstView layout.
 */
using Android.App;
using Cirrious.MvvmCross.Droid.Views;

namespace CelebGame.Droid.Views
{
	[Activity(Label = "View for FirstViewModel")]
	public class FirstView : MvxActivity
	{
		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.FirstView);
		}
	}
}
