/*
 * Counts down once per second from the configured free-coin duration, broadcasting each remaining
 * value and stopping itself at zero; OnDestroy then disposes the timer and resets the count.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Threading;

using Cirrious.CrossCore;
using CelebGame.Core.Services;

namespace CelebGame.Droid.Services
{

    [Service]
	public class FreeCoinService : Service
	{
		static string TAG = "FreeCoinService";
		Timer _timer;
	    public static string INTENTSTRING = "com.weldeno.freecoinservice";
        Intent intent = new Intent(INTENTSTRING);
        /// <summary>
        /// Resolved when the service object is constructed, so the IGameHelper registration must
        /// already exist by the time Android creates the service.
        /// </summary>
        int countdownLength = Mvx.Resolve<IGameHelper>().FreeCoinsDuration;
        int countdown = 0;

		public override void OnStart (Intent intent, int startId)
		{
			base.OnStart (intent, startId);
			Android.Util.Log.Debug (TAG, "FreeCoinService started");
            countdown = countdownLength;
			StartCountdown ();
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();          
			_timer.Dispose();
            countdown = countdownLength;
			Android.Util.Log.Debug (TAG, "FreeCoinService stopped");
		}

		public void StartCountdown ()
		{
			// Due time 0 fires the first tick at once: with a duration of 60 the broadcasts carry
			// 59 down to 0, the last about 59 seconds after start.
			if (_timer != null)
				_timer.Dispose ();
			_timer = new Timer (delegate(object o) {
				countdown--;
				intent.PutExtra ("countdown", countdown);
				this.SendBroadcast (intent);    

				if (countdown <= 0)
				{
					StopSelf ();
				}

			}, null, 0, 1000);
		}

        public override StartCommandResult OnStartCommand(Android.Content.Intent intent, StartCommandFlags flags, int startId)
        {
			return base.OnStartCommand(intent, flags, startId);
		}

		public override IBinder OnBind (Intent intent)
		{
			return null;
		}
	}
}
