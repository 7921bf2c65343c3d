/*
 * Hands each countdown broadcast to the receiving GameView; the context must be a GameView, and a
 * broadcast without the extra arrives as -1.
 */
using Android.Content;
using Android.Widget;
using Cirrious.CrossCore;
using CelebGame.Core.Services;

using Cirrious.MvvmCross.ViewModels;


namespace CelebGame.Droid.Services
{
	public class FreeCoinReceiver : BroadcastReceiver
	{
		public override void OnReceive (Context context, Intent intent)
		{
			((GameView)context).UpdateTimer (intent.GetIntExtra ("countdown", -1));
		}
	}
}
