/*
 * Provides two view helpers shared by the activities. ButtonAnimation slides each row of a button
 * container in from the left, staggered so the rows land one after another. CustomFont walks a
 * view tree and applies one of two asset fonts to text views, edit texts and buttons. Both keep
 * the Context they are built with, and CustomFont loads its typefaces once so one instance can
 * style many trees.
 */
using Android.App;
using Android.Animation;
using Android.Runtime;
using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Content;

using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.MvvmCross.Platform;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Droid.Views;

namespace CelebGame.Droid
{
	public class ButtonAnimation
	{
		Context context;
		ViewGroup layout;

		public ButtonAnimation(Context context, ViewGroup layout)
		{
			this.context = context;
			this.layout = layout;
		}

		//instead of throwing four buttons in one go, lets slowly throw them one by one
		public void AnimateLayout(bool firstlaunch=false)
		{
			for (var i = 0; i < layout.ChildCount; i++)
			{
				// Each direct child is cast to LinearLayout, so any other child type in the
				// container throws InvalidCastException.
				var row = ((LinearLayout)layout.GetChildAt (i));
				createLayoutAnimation (row, i, firstlaunch);
			}
		}

		private void createLayoutAnimation(LinearLayout layoutLevel, int count, bool firstlaunch = false)
		{
			// Row i starts i+1 container widths to the left and takes (i+1)*250 ms, so every row
			// moves at the same speed but the later ones arrive later. With an 800 px container,
			// row 0 travels 800 px in 250 ms and row 2 travels 2400 px in 750 ms.
			Animation anim = new TranslateAnimation((0 - layout.Width * (count+1)), 0, 0, 0);
			anim.Duration = (count+1) * 250;
			anim.SetInterpolator (context, Android.Resource.Animation.LinearInterpolator);

			//set animation delay according to which view is calling this
			//adjust animation play to time respectively
			if (firstlaunch)
			{
				// The first launch waits 1000 ms before sliding, and later replays wait 250 ms.
				anim.StartOffset = 1000;
			}
			else
			{
				anim.StartOffset = 250;
			}

			// The row is set visible only when its own slide begins, so a row that starts hidden
			// does not appear in its final place during the start offset.
			anim.AnimationStart += (object sender, Animation.AnimationStartEventArgs e) => 
			{
				layoutLevel.Visibility = ViewStates.Visible;
			};

			layoutLevel.StartAnimation (anim);
		}
	}

	public class CustomFont
	{
		Context context;
		Typeface font;
		Typeface fontTextView;
		public CustomFont(Context context)
		{
			this.context = context;
			// Both typefaces are created here once rather than on each SetFont call.
			font = Typeface.CreateFromAsset (context.Assets, "Fonts/KeepCalm-Medium.ttf");
			fontTextView = Typeface.CreateFromAsset (context.Assets, "Fonts/underwood_champion.ttf");
		}

		public void SetFont(ViewGroup parent)
		{
			// Styling happens only when the current locale's language matches one of these
			// strings; under any other locale the tree is left untouched.
			if (context.Resources.Configuration.Locale.Language == "en" || context.Resources.Configuration.Locale.Language == "ms"
				|| context.Resources.Configuration.Locale.Language == "id" 

				|| context.Resources.Configuration.Locale.Language == "en-us"
				|| context.Resources.Configuration.Locale.Language == "en-uk"
				)
			{
				for (var i = 0; i < parent.ChildCount; i++)
				{
					var child = parent.GetChildAt (i);

					// Matching uses the exact Java class name, so a subclass of these widgets
					// falls through to the later branches.
					if (child.Class.Name == "android.widget.TextView" || child.Class.Name == "android.widget.EditText")
					{
						// Inside the activity whose simple class name is GameView, text uses the
						// second font in bold; everywhere else it uses the first font at normal
						// weight.
						if (context.Class.SimpleName == "GameView")
						{
							if (child.Class.Name == "android.widget.TextView")
							{
								((TextView)child).SetTypeface(fontTextView, Android.Graphics.TypefaceStyle.Bold);
							}
							else if (child.Class.Name == "android.widget.EditText")
							{
								((EditText)child).SetTypeface(fontTextView, Android.Graphics.TypefaceStyle.Bold);
							}
						}
						else
						{
							((TextView)child).SetTypeface(font, Android.Graphics.TypefaceStyle.Normal);
						}
					}
					else if (child.Class.Name == "android.widget.Button" || child.Class.Name=="android.widget.TextView")
					{
						((Button)child).SetTypeface (font, Android.Graphics.TypefaceStyle.Normal);
						((Button)child).SetTextColor (Color.White);
					}
					else if (child is ViewGroup)
					{
						// Nested groups are styled recursively, so the whole tree under the
						// container is covered.
						SetFont ((ViewGroup)child);
					}
				}
			}
		}
	}
}
